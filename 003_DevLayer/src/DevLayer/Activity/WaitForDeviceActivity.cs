/*
 * Blocks the activity until the root device of the configured communication type no longer needs
 * user action to initialize, or until the activity is terminated or cancelled, then reads and logs
 * that device's unique chip ID. Cancellation arrives through the content's StorageChangedEvent:
 * OnUserAction sets Canceling, and the polling loop checks it every 50 ms. ResetActivity has to
 * run before RunActivity because it creates the initialization proxy that DevicePresent uses and
 * clears Canceling. The base RunActivity turns the terminate and cancel flags into the Done event.
 */
using System;
using System.Threading;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using DevLayer.Activity.Content;

namespace DevLayer.Activity;

public class WaitForDeviceActivity : WaitForDeviceActivityBase
{
    #region Constructors

    public WaitForDeviceActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput,
        bool ignoreWarnings)
        : base(activityContent, waitForUserInput, ignoreWarnings)
    {
        // The subscription is made per instance and is never removed, so it stays active for the
        // object's lifetime.
        activityContent.StorageChangedEvent += OnUserAction;
    }

    public WaitForDeviceActivity(IWaitForDeviceActivityBaseContent activityContent, bool waitForUserInput)
        : base(activityContent, waitForUserInput)
    {
        activityContent.StorageChangedEvent += OnUserAction;
    }

    #endregion

    #region Properties

    public override string Name => Strings.LocalizedMessage21;

    #endregion

    #region Methods

    protected override void ResetActivity()
    {
        // Puts the current step back to ExtractNetworkNode, then the loop sets each step's result
        // to null so a rerun starts clean.
        ActivityContent.SetCurrentStep(Enum.GetName(typeof(WaitForDeviceActionActivityStep),
            WaitForDeviceActionActivityStep.ExtractNetworkNode));

        foreach (WaitForDeviceActionActivityStep activityStep in (WaitForDeviceActionActivityStep[])
                 Enum.GetValues(typeof(WaitForDeviceActionActivityStep)))
        {
            ActivityContent.SetStepResult(Enum.GetName(typeof(WaitForDeviceActionActivityStep), activityStep), null);
        }

        #region Step execution

        InitializeCommProxy();

        Canceling = false;

        #endregion
    }

    protected override void RunActivity()
    {
        IWaitForDeviceActivityBaseContent activityContent = ActivityContent;

        // Skips the wait entirely; the base method still raises Done based on the current flags.
        if (activityContent.EarlierActivityFailed)
        {
            base.RunActivity();
            return;
        }

        NodePropertiesProxy nodeProperties = default;
        NetworkLayout.NetworkNode networkNode = default;
        string uniqueChipId = default;

        #region Step execution

        networkNode = GetNetworkNode();

        // There is no timeout: the loop ends only when the device is present or when the
        // Terminating or Canceling flag is set.
        while (DevicePresent(networkNode) == false && !Terminating && !Canceling)
        {
            Thread.Sleep(50);
        }

        if (!Terminating && !Canceling)
        {
            nodeProperties = new NodePropertiesProxy(ActivityContent.CommunicationManager);
            uniqueChipId = nodeProperties.GetUniqueChipId(networkNode);
            // A null or empty chip ID is simply not logged, and the activity still completes
            // normally.
            if (!string.IsNullOrEmpty(uniqueChipId))
            {
                InvokeLoggableEvent(string.Format(Strings.LocalizedMessage18, uniqueChipId),
                    ActivitiesInterface.LoggableEventArgs.Levels.Info, ActivitiesInterface.LoggableEventArgs.Type.Event);
            }
        }

        #endregion

        // Also called on the early return after an earlier activity failed, so exactly one Done
        // event is raised.
        base.RunActivity();
    }

    #endregion

    #region Private methods

    private void OnUserAction(object sender, EventArgs eventArgs)
    {
        // Other user actions are ignored; the flag set here is read by the polling loop in
        // RunActivity.
        if (ActivityContent.UserAction == UserAction.CancelActivity)
        {
            Canceling = true;
        }
    }

    #endregion
}
