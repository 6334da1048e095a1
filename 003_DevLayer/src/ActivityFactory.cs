/*
 * Picks the activity for an identify-device request from the content's two flags and its
 * communication type. Multiple-device configuring without CommissionAll goes to the multiple
 * helper. Every other flag combination goes to the single helper. In both helpers, only the type
 * equal to ValueSource.rn(0) gets special handling.
 */
using System;
using CommLayerInterface;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using DevLayer.Activity;
using DevLayer.Activity.Content;

internal static class ActivityFactory
{
    internal static ActivityBase Create(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode, byte? communicationAddress)
    {
        // Example: with MultipleDeviceConfiguring and CommissionAll both true, this branch is
        // skipped. The single helper then returns CommissionDevicesActivity for the matching type.
        if (activityContent.MultipleDeviceConfiguring && !activityContent.CommissionAll)
        {
            return GetMultipleInitDeviceHelper(activityContent, networkNode);
        }

        return GetSingleInitDeviceHelper(activityContent, networkNode, communicationAddress);
    }

    private static ActivityBase GetMultipleInitDeviceHelper(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode)
    {
        if ((int)activityContent.CommunicationType == ValueSource.rn(0))
        {
            return new DaliCommissionActivity(activityContent.CommunicationManager, networkNode);
        }

        // Other types have no multi-device activity, so the call throws instead of falling back.
        throw new NotSupportedException(ResourceStrings.LookupString(39422));
    }

    private static ActivityBase GetSingleInitDeviceHelper(IIdentifyDeviceActivityContent activityContent, NetworkNode networkNode, byte? communicationAddress)
    {
        var communicationType = activityContent.CommunicationType;
        if ((int)communicationType == ValueSource.rn(0))
        {
            if (activityContent.CommissionAll)
            {
                return new CommissionDevicesActivity(activityContent.CommunicationManager, networkNode);
            }

            return new DaliDiscoverActivity(activityContent.CommunicationManager, networkNode, communicationAddress);
        }

        // Any type other than the one matched above uses generic discovery, and
        // communicationAddress is not used on this path.
        return new DiscoverActivity(activityContent.CommunicationManager, networkNode);
    }
}
