/*
 * Wraps the commissioning handler of the communication manager's current communication type. It
 * starts commissioning and device initialization through Threading.ThreadedExecution and re-raises
 * the handler's events with this proxy as sender. Each start method subscribes to the handler's
 * events before launching the work, and the matching done handler unsubscribes again. If the
 * current handler does not implement ICommissioning, the start methods return false and
 * InitAndIdentifyDevices raises DeviceInitDone at once.
 */
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;
using Utility;

// ReSharper disable once CheckNamespace
namespace CommLayer.InterfaceProxy
{
    public class CommissionProxy
    {
        /// <summary>
        /// Null when the current communication handler does not implement ICommissioning, so every
        /// public method checks it before use.
        /// </summary>
        private readonly CommLayerInterface.ICommissioning _commissioning;

        #region Events

        /// <summary>
        /// Raised when the commissioning has been done.
        /// </summary>
        public event EventHandler<CommissioningResultEventArgs> CommissioningDone;

        /// <summary>
        /// Raised when the commissioning changed the status.
        /// </summary>
        public event EventHandler<DiscoverStatusEventArgs> CommissioningStatusEvent;

        /// <summary>
        /// Raised when the device initialization has been done.
        /// </summary>
        public event EventHandler DeviceInitDone;

        #endregion

        public CommissionProxy(ICommunicationManager commManager)
        {
            // The handler is looked up once, for the type that is current at construction, and a
            // later change of CurrentCommType is not followed.
            ICommHandler interfaceObject = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            _commissioning = interfaceObject as ICommissioning;
        }

        #region Public Methods

        public bool CommissionSingleDevice()
        {
            if (_commissioning == null)
            {
                return false;
            }

            // Subscribing before the work is started means a completion that comes quickly is not
            // missed. A second call before CommissioningDone fires adds the handlers a second
            // time, because only one pair is removed per completion.
            _commissioning.CommissioningStatusEvent += OnMyCommissioningStatusEvent;
            _commissioning.CommissioningDone += OnMyCommissioningDone;
            // Returns true once the work is handed off, and the outcome arrives through
            // CommissioningDone rather than this return value.
            Threading.ThreadedExecution(CommissionSingleDevice_);
            return true;
        }

        public bool CommissionAllDevices()
        {
            if (_commissioning == null)
            {
                return false;
            }
            _commissioning.CommissioningStatusEvent += OnMyCommissioningStatusEvent;
            _commissioning.CommissioningDone += OnMyCommissioningDone;
            Threading.ThreadedExecution(CommissionAllDevices_);
            return true;
        }

        public bool CommissionUncommissionedDevices()
        {
            if (_commissioning == null)
            {
                return false;
            }
            _commissioning.CommissioningStatusEvent += OnMyCommissioningStatusEvent;
            _commissioning.CommissioningDone += OnMyCommissioningDone;
            Threading.ThreadedExecution(CommissionUncommissionedDevices_);
            return true;
        }

        public bool CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> shortAddresses)
        {
            if (_commissioning == null)
            {
                return false;
            }
            _commissioning.CommissioningStatusEvent += OnMyCommissioningStatusEvent;
            _commissioning.CommissioningDone += OnMyCommissioningDone;
            // The short addresses are passed through to the handler unchanged, with the same
            // subscribe-then-launch order as the other commissioning methods.
            Threading.ThreadedExecution(() => _commissioning.CommissionUncommissionedDevicesAndDevicesOnShortAddress(shortAddresses));
            return true;
        }

        public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
        {
            if (_commissioning == null)
            {
                // Without a commissioning handler DeviceInitDone is still raised, on the caller's
                // thread, so listeners waiting for it are released.
                OnMyDeviceInitDone();
                return;
            }

            _commissioning.DeviceInitDone += OnMyDeviceInitDone;
            Threading.ThreadedExecution(() => _commissioning.InitAndIdentifyDevices(devices,node));
        }

        public bool AbortCommissioning()
        {
            if (_commissioning == null)
            {
                return false;
            }

            _commissioning.AbortCommissioning();
            return true;
        }

        public bool AbortCommissioningSupported()
        {
            if (_commissioning != null)
            {
                return _commissioning.AbortCommissioningSupported();
            }
            return false;
        }

        /// <summary>
        /// Returns true whether or not a commissioning handler exists.
        /// </summary>
        public bool AbortDeviceIdentificationSupported()
        {
            return true;
        }
        #endregion

        #region Event Handlers

        private void OnMyCommissioningDone(object sender, CommissioningResultEventArgs e)
        {
            // Detaching here ends forwarding after one run, and the next commissioning call
            // subscribes again.
            _commissioning.CommissioningDone -= OnMyCommissioningDone;
            _commissioning.CommissioningStatusEvent -= OnMyCommissioningStatusEvent;
            // Copying the delegate to a local stops a subscriber removed between the null check
            // and the call from causing a null invocation.
            var handler = CommissioningDone;
            handler?.Invoke(this, e);
        }

        private void OnMyCommissioningStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            var handler = CommissioningStatusEvent;
            handler?.Invoke(this, e);
        }

        private void OnMyDeviceInitDone(object sender, EventArgs e)
        {
            // Detaches before raising, which keeps the subscription made in InitAndIdentifyDevices
            // to a single use.
            _commissioning.DeviceInitDone -= OnMyDeviceInitDone;
            OnMyDeviceInitDone();
        }

        #endregion

        private void OnMyDeviceInitDone()
        {
            var handler = DeviceInitDone;
            handler?.Invoke(this, new System.EventArgs());
        }

        /// <summary>
        /// These targets for ThreadedExecution rely on the calling method having already checked
        /// _commissioning for null.
        /// </summary>
        private void CommissionSingleDevice_()
        {
            _commissioning.CommissionSingleDevice();
        }

        private void CommissionAllDevices_()
        {
            _commissioning.CommissionAllDevices();
        }

        private void CommissionUncommissionedDevices_()
        {
            _commissioning.CommissionUncommissionedDevices();
        }
    }
}
