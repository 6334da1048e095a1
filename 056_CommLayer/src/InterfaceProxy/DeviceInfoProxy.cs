/*
 * Looks up the communication handler for a node's type on each request and, if it implements
 * IDeviceInfo, asks it for the software version or device info. Answers arrive through the
 * handler's events, which are forwarded as this proxy's SwVersionReturned and DeviceInfoReturned.
 * If the node's handler lacks IDeviceInfo, a failed result is raised at once, before the Get
 * method returns.
 */
using System;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    public class DeviceInfoProxy
    {
        #region Members

        private readonly ICommunicationManager _commManager;
        /// <summary>
        /// Holds the handler from the latest Get call and is replaced on every request.
        /// </summary>
        private IDeviceInfo _deviceInfo;

        #endregion

        #region Ctor

        public DeviceInfoProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        #endregion

        #region Events
        public event EventHandler<StringEventArgs> SwVersionReturned;
        public event EventHandler<DeviceInfoEventArgs> DeviceInfoReturned;

        #endregion

        #region Methods

        public void GetSoftwareVersion(NetworkNode node)
        {
            // The handler is chosen by the node's own type, not by the manager's current comm
            // type.
            _deviceInfo = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as IDeviceInfo;
            if (_deviceInfo == null)
            {
                // Reports failure right away with an empty version, so callers always receive an
                // answer event.
                OnReceivedVersion(string.Empty, false);                
            }
            else{
                // Subscribed before the request so a reply raised during GetSoftwareVersion is
                // still caught.
                _deviceInfo.SwVersionReturned += OnSwVersionReturned;
                _deviceInfo.GetSoftwareVersion(node);
            }
        }

        public void GetDeviceInfo(NetworkNode node)
        {
            _deviceInfo = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as IDeviceInfo;
            if (_deviceInfo == null)
            {
                // Failure is reported as DeviceInfo.Unspecified with an empty model identifier.
                OnDeviceInfoReturned(DeviceInfo.Unspecified, false, string.Empty);
            }
            else{
                _deviceInfo.DeviceInfoReturned += OnDeviceInfoReturned;
                _deviceInfo.GetDeviceInfo(node);
            }
        }

        #endregion

        #region CallBacks

        private void OnDeviceInfoReturned(object sender, DeviceInfoEventArgs args)
        {
            // Unsubscribes from the sender, not from _deviceInfo, because the field may already
            // point to another handler.
            var deviceInfo = sender as IDeviceInfo;
            if (deviceInfo != null)
            {
                // After this, each subscription forwards only one reply.
                deviceInfo.DeviceInfoReturned -= OnDeviceInfoReturned;
                OnDeviceInfoReturned(args.Type, args.Result, args.ModelIdentifier);
            }
        }

        private void OnSwVersionReturned(object sender, StringEventArgs args)
        {
            var deviceInfo = sender as IDeviceInfo;
            if (deviceInfo != null)
            {
                deviceInfo.SwVersionReturned -= OnSwVersionReturned;
                OnReceivedVersion(args.Value, args.Result);
            }
        }

        #endregion

        #region Event handlers
        private void OnDeviceInfoReturned(DeviceInfo deviceInfo, bool result, string modelIdentifier)
        {
            // Copying to a local keeps the null check and the invocation on the same delegate.
            EventHandler<DeviceInfoEventArgs> temp = DeviceInfoReturned;
            if (temp == null)
            {
                return;
            }
            temp(this, new DeviceInfoEventArgs(deviceInfo, result, modelIdentifier));
        }

        private void OnReceivedVersion(string version, bool result)
        {
            EventHandler<StringEventArgs> temp = SwVersionReturned;
            if (temp == null)
            {
                return;
            }
            temp(this, new StringEventArgs(version, result));
        }

        #endregion
    }
}
