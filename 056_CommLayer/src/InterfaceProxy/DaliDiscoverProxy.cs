/*
 * Gives callers access to the DALI discovery features of whichever communication handler is
 * current, running bus scans, commissioning and device initialisation on a background thread and
 * reporting results as events raised by this proxy. Each start method subscribes the proxy's
 * handlers to the underlying interface before launching the work, and the matching completion
 * handler unsubscribes them before re-raising the result with this proxy as sender. When the
 * handler does not support discovery, the start methods raise their completion event at once with
 * an empty, null or failed result instead of doing any work. Progress events are forwarded only
 * while a scan is subscribed.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;


namespace CommLayer.InterfaceProxy
{
    public class DaliDiscoverProxy
    {
        /// <summary>
        /// Default target for ScanByRandomAddressAndCommission when the caller gives no custom
        /// address.
        /// </summary>
        private const byte BROADCAST_ADDRESS = 0xFF;

        /// <summary>
        /// Null when the current handler does not implement IDaliDiscover, and every public method
        /// checks for that case. It is resolved once here, so a later change of CurrentCommType is
        /// not picked up by this instance.
        /// </summary>
        private readonly IDaliDiscover _daliDiscover;

        public DaliDiscoverProxy(ICommunicationManager commManager)
        {
            ICommHandler comm = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            // The as cast yields null instead of throwing when the handler lacks discovery
            // support.
            _daliDiscover = comm as IDaliDiscover;
        }

        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;
        public event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone;
        public event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone;
        public event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone;
        public event EventHandler<BooleanResultEventArgs> CompleteResetDone;
        public event EventHandler DeviceInitDone;

        public void ScanByRandomAddressAndCommission(byte customAddress = BROADCAST_ADDRESS)
        {
            if (_daliDiscover == null)
            {
                // Raised synchronously on the caller's thread with an empty map and success false,
                // so callers waiting on the event still get an answer.
                OnScanByRandomAddressAndCommissionDone(new Dictionary<byte, bool>(), false);
                return;
            }

            // Handlers are attached before the thread starts so a quick completion cannot be
            // missed; the completion handler detaches both.
            _daliDiscover.DiscoverStatusEvent += OnDiscoverStatusEvent;
            _daliDiscover.ScanByRandomAddressAndCommissionDone += OnScanByRandomAddressAndCommissionDone;
            Utility.Threading.ThreadedExecution(() => _daliDiscover.ScanByRandomAddressAndCommission(customAddress), xxEventIdStrings.XX_THREADED__DALI_DISCOVER_SCAN_BY_RANDOM_ADDRESS_COMM);
        }

        public void ScanByShortAddress()
        {
            if (_daliDiscover == null)
            {
                // Reports an empty device map with FOUND_NONE and success false.
                OnScanByShortAddressDone(new DiscoveredDevices(new Dictionary<byte, NumberOfDevices>(), NumberOfDevices.FOUND_NONE), false);
                return;
            }

            _daliDiscover.DiscoverStatusEvent += OnDiscoverStatusEvent;
            _daliDiscover.ScanByShortAddressDone += OnScanByShortAddressDone;
            Utility.Threading.ThreadedExecution(() => _daliDiscover.ScanByShortAddress(), xxEventIdStrings.XX_THREADED__DALI_DISCOVER_SCAN_BY_SHORT_ADDRESS);
        }

        public void ScanSingleDeviceAndCommission()
        {
            if (_daliDiscover == null)
            {
                // No short address is reported: null with success false.
                OnScanSingleDeviceAndCommissionDone(null, false);
                return;
            }

            _daliDiscover.DiscoverStatusEvent += OnDiscoverStatusEvent;
            _daliDiscover.ScanSingleDeviceAndCommissionDone += OnScanSingleDeviceAndCommissionDone;
            Utility.Threading.ThreadedExecution(() => _daliDiscover.ScanSingleDeviceAndCommission(), xxEventIdStrings.XX_THREADED__DALI_DISCOVER_SCAN_SINGLE_DEVICE_AND_COMM);
        }

        /// <summary>
        /// Only the completion event is subscribed here; device initialisation forwards no progress
        /// events.
        /// </summary>
        public void InitAndIdentifyDevices(Dictionary<byte, bool> devices, NetworkNode node)
        {
            if (_daliDiscover == null)
            {
                OnDeviceInitDone();
                return;
            }

            _daliDiscover.DeviceInitDone += OnDeviceInitDone;
            Utility.Threading.ThreadedExecution(() => _daliDiscover.InitAndIdentifyDevices(devices, node), xxEventIdStrings.XX_THREADED__DALI_DISCOVER_DEVICE_INIT);
        }

        /// <summary>
        /// Signal to keep ongoing bus scan activity from continuing.
        /// </summary>
        public bool AbortScan()
        {
            // Returns false only when there is no discovery interface to abort.
            if (_daliDiscover == null)
                return false;

            // Progress forwarding is detached before aborting, so callers receive no more progress
            // after this returns, while the completion subscription stays in place.
            _daliDiscover.DiscoverStatusEvent -= OnDiscoverStatusEvent;
            _daliDiscover.AbortScan();
            return true;
        }

        public bool AbortScanSupported()
        {
            if (_daliDiscover != null)
                return _daliDiscover.AbortScanSupported();
            return false;
        }

        /// <summary>
        /// Returns true whether or not a discovery interface is present.
        /// </summary>
        public bool AbortDeviceIdentificationSupported()
        {
            return true;
        }

        /// <summary>
        /// Re-raises progress with this proxy as sender and does nothing when no one listens.
        /// </summary>
        private void OnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            if (DiscoverStatusEvent == null)
                return;
            DiscoverStatusEvent(this, e);
        }

        /// <summary>
        /// Detaches both handlers first so the next scan starts with fresh subscriptions, then
        /// passes the result to the overload that raises the public event.
        /// </summary>
        private void OnScanByRandomAddressAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
        {
            _daliDiscover.DiscoverStatusEvent -= OnDiscoverStatusEvent;
            _daliDiscover.ScanByRandomAddressAndCommissionDone -= OnScanByRandomAddressAndCommissionDone;
            OnScanByRandomAddressAndCommissionDone(e.ShortAddresses, e.Success);
        }

        private void OnScanByShortAddressDone(object sender, ScanByShortAddressEventArgs e)
        {
            _daliDiscover.DiscoverStatusEvent -= OnDiscoverStatusEvent;
            _daliDiscover.ScanByShortAddressDone -= OnScanByShortAddressDone;
            OnScanByShortAddressDone(e.DiscoveredDevices, e.Success);
        }

        private void OnScanSingleDeviceAndCommissionDone(object sender, ScanSingleDeviceAndCommissionEventArgs e)
        {
            _daliDiscover.DiscoverStatusEvent -= OnDiscoverStatusEvent;
            _daliDiscover.ScanSingleDeviceAndCommissionDone -= OnScanSingleDeviceAndCommissionDone;
            OnScanSingleDeviceAndCommissionDone(e.ShortAddress, e.Success);
        }
       
        private void OnCompleteResetDone(object sender, BooleanResultEventArgs e)
        {
            _daliDiscover.CompleteResetDone -= OnCompleteResetDone;
            OnCompleteResetDone(e.Success);
        }

        /// <summary>
        /// Detaches itself before forwarding, so each InitAndIdentifyDevices call leads to one
        /// public notification.
        /// </summary>
        private void OnDeviceInitDone(object sender, EventArgs eventArgs)
        {
            _daliDiscover.DeviceInitDone -= OnDeviceInitDone;
            OnDeviceInitDone();
        }

        /// <summary>
        /// Also used directly for the no-interface case, so it is the single place that raises
        /// ScanByShortAddressDone.
        /// </summary>
        private void OnScanByShortAddressDone(DiscoveredDevices discoveredDevices, bool success)
        {
            if (ScanByShortAddressDone == null)
                return;
            ScanByShortAddressDone(this, new ScanByShortAddressEventArgs(discoveredDevices, success));
        }

        private void OnScanByRandomAddressAndCommissionDone(Dictionary<byte, bool> shortAddresses, bool success)
        {
            if (ScanByRandomAddressAndCommissionDone == null)
                return;
            ScanByRandomAddressAndCommissionDone(this, new ScanByRandomAddressAndCommissionEventArgs(shortAddresses, success));
        }

        /// <summary>
        /// A null shortAddress is passed through unchanged, as in the no-interface case.
        /// </summary>
        private void OnScanSingleDeviceAndCommissionDone( byte? shortAddress, bool success)
        {
            if (ScanSingleDeviceAndCommissionDone == null)
                return;
            ScanSingleDeviceAndCommissionDone(this, new ScanSingleDeviceAndCommissionEventArgs(shortAddress, success));
        }

        private void OnCompleteResetDone(bool success)
        {
            if (CompleteResetDone == null)
                return;
            CompleteResetDone(this, new BooleanResultEventArgs(success));
        }

        /// <summary>
        /// Unlike the other raisers, this one uses the null-conditional call, with the same effect
        /// when there are no subscribers.
        /// </summary>
        private void OnDeviceInitDone()
        {
            DeviceInitDone?.Invoke(this, new EventArgs());
        }
    }
}
