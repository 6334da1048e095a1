using System;

namespace FeatureDeviceInfo
{
    internal static class DeviceInfoExtensions
    {
        /// <summary>
        /// Runs the action on the item and hands the item back, so it can be set up inside an expression.
        /// </summary>
        internal static T Void<T>(this T item, Action<T> action)
        {
            action(item);
            return item;
        }
    }
}
