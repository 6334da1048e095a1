/*
 * Runs DALI device discovery, commissioning and reset through _comm, and reports each outcome by
 * raising an event rather than by returning a value. Each public operation first calls
 * ResetCancellationToken, then runs synchronously on the caller's thread, then raises its
 * completion event through one of the invoker methods. A random-address scan that finds more than
 * one device falls back to a short-address scan and then commissions any uncommissioned devices.
 * AbortScan cancels the shared token source, which only the short-address scans are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;

sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
    #region Events

    /// <summary>
    /// Custom accessors replace the compiler's field-like event so that subscribers are added and
    /// removed through a lock-free compare-and-swap loop on scanSingleDeviceEvent.
    /// </summary>
    public event EventHandler<ScanSingleDeviceAndCommissionEventArgs> ScanSingleDeviceAndCommissionDone
    {
        add
        {
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> current = scanSingleDeviceEvent;
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<ScanSingleDeviceAndCommissionEventArgs>)Delegate.Combine(previous, value);
                // CompareExchange stores the new delegate only if the field still holds the value
                // read earlier. If another thread changed it in between, the loop retries with the
                // fresher value, so concurrent subscriptions are not lost.
                current = System.Threading.Interlocked.CompareExchange(ref scanSingleDeviceEvent, combined, previous);
            } while (current != previous);
        }
        remove
        {
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> current = scanSingleDeviceEvent;
            EventHandler<ScanSingleDeviceAndCommissionEventArgs> previous;
            do
            {
                previous = current;
                // Removing a handler that was never added returns the same delegate, so the swap
                // succeeds and nothing changes.
                var reduced = (EventHandler<ScanSingleDeviceAndCommissionEventArgs>)Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref scanSingleDeviceEvent, reduced, previous);
            } while (current != previous);
        }
    }

    /// <summary>
    /// Uses the same compare-and-swap pattern as above, applied to completeResetDoneHandler.
    /// </summary>
    public event EventHandler<BooleanResultEventArgs> CompleteResetDone
    {
        add
        {
            EventHandler<BooleanResultEventArgs> current = completeResetDoneHandler;
            EventHandler<BooleanResultEventArgs> previous;
            do
            {
                previous = current;
                var combined = (EventHandler<BooleanResultEventArgs>)Delegate.Combine(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref completeResetDoneHandler, combined, previous);
            } while (current != previous);
        }
        remove
        {
            EventHandler<BooleanResultEventArgs> current = completeResetDoneHandler;
            EventHandler<BooleanResultEventArgs> previous;
            do
            {
                previous = current;
                var reduced = (EventHandler<BooleanResultEventArgs>)Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref completeResetDoneHandler, reduced, previous);
            } while (current != previous);
        }
    }
    
    #endregion

    #region Method
      

    public void ScanByRandomAddressAndCommission(byte customAddress = 255)
    {
        ResetCancellationToken();

        // Devices that answer here are not counted in the result: with None or One found, the
        // method reports straight away and never scans by short address.
        NumberOfDevices devicesAndAddressesFound = _comm.ScanByRandomAddress(customAddress);

        if (devicesAndAddressesFound == NumberOfDevices.None)
        {
            OnScanByRandomAddressAndCommissionDone(new Dictionary<byte, bool>(), true);
            return;
        }
        else if (devicesAndAddressesFound == NumberOfDevices.One)
        {
            // The key is customAddress exactly as passed, including the default of 255, and it is
            // not checked against the bus.
            OnScanByRandomAddressAndCommissionDone(new Dictionary<byte, bool>() { { customAddress, true } }, true);

            return;
        }

        var result = _comm.ScanByShortAddress(_cancellationToken);
        // Only addresses holding exactly one commissioned device go into the result, each mapped
        // to true.
        var runResult = result.DevicesByShortAddress.Where(i => i.Value == NumberOfDevices.One).ToDictionary(i => i.Key, i => true);

        List<byte> uncommissionedShortAddresses = result.DevicesByShortAddress.Where(i => i.Value == NumberOfDevices.UncommissionedAndOne).Select(i => i.Key).ToList();
         

        // Commissioning runs if a short address held an uncommissioned device, or if the scan
        // reported uncommissioned devices anywhere.
        if (uncommissionedShortAddresses.Any() || result.UncommissionedDevices != NumberOfDevices.None)
        {
            //there is a device with a different random address on the short address, commision it!
            foreach (var commissionedDeviceAddresses in   _comm.CommissionUncommissionedDevicesAndDevicesOnShortAddress(uncommissionedShortAddresses))
            {
                // Dictionary.Add throws if a returned address is already a key from the
                // short-address scan.
                runResult.Add(commissionedDeviceAddresses, true);
            }
             
        }

        // Success is always true on every return path of this method.
        OnScanByRandomAddressAndCommissionDone(runResult, true);
    }

    public void ScanByShortAddress()
    {
        ResetCancellationToken();

        DiscoveredDevices result = null;

        // A cancelled scan is swallowed, leaving result null, and the event below still reports
        // success true. Handlers must therefore check the device list for null.
        try
        {
            result = _comm.ScanByShortAddress(_cancellationToken);
        }
        catch (OperationCanceledException)
        {

        }

        OnScanByShortAddressDone(result, true);
    }

    public void ScanSingleDeviceAndCommission()
    {
        ResetCancellationToken();
        byte? shortAddress = null;
        try
        {
            // A cancelled scan reports failure and ends without commissioning a device.
            shortAddress = _comm.ScanSingleDeviceByShortAddress(_cancellationToken);
        }
        catch (OperationCanceledException)
        {
            OnScanSingleDeviceAndCommissionDone(null, false);
            return;
        }

        if (shortAddress.HasValue)
        {
            OnScanSingleDeviceAndCommissionDone(shortAddress, true);
            return;
        }


        // This step is reached only when the scan finished without finding an address. No
        // cancellation token is passed here.
        byte? shortAddressAfterCommission = _comm.CommissionSingleDevice();

        if (shortAddressAfterCommission.HasValue)
        {
            OnScanSingleDeviceAndCommissionDone(shortAddressAfterCommission, true);
            return;
        }

        // Success is false when the scan was cancelled or neither the scan nor commissioning
        // produced an address.
        OnScanSingleDeviceAndCommissionDone(null, false);
         
    }

    public void CompleteReset()
    {
        ResetCancellationToken();
        bool resetSuccess = false;

        resetSuccess = _comm.CompleteReset();

        OnCompleteResetDone(resetSuccess);
    }

    /// <summary>
    /// Nothing is awaited here. Only operations that were handed _cancellationToken observe the
    /// cancel, and of those shown, only the short-address scans are.
    /// </summary>
    public void AbortScan()
    {
        _cancellationSource.Cancel();
    }
          

    #endregion

    #region Invokers

    void OnScanByShortAddressDone(DiscoveredDevices discoveredDevices, bool success)
    {
        scanByShortAddressEvent?.Invoke(this,
            new ScanByShortAddressEventArgs(discoveredDevices, success));
    }

    void OnScanByRandomAddressAndCommissionDone(Dictionary<byte, bool> shortAddresses, bool success)
    {
        randomAddressScanHandler?.Invoke(this,
          new ScanByRandomAddressAndCommissionEventArgs(shortAddresses, success));
    }

    void OnScanSingleDeviceAndCommissionDone(byte? shortAddress, bool success)
    {
        scanSingleDeviceEvent?.Invoke(this,
            new ScanSingleDeviceAndCommissionEventArgs(shortAddress, success));
    }

    void OnDiscoverStatus(object sender, DaliCommunicationModule.DiscoverEventArgs e)
    {
        // Adapts a status event from DaliCommunicationModule into this class's own event, with
        // this instance as the sender.
        discoverStatusHandler?.Invoke(this, new DiscoverStatusEventArgs(e.StatusMessage, e.NumberOfDevicesFound));
    }

    void OnResetCompleted()
    {
        deviceInitDoneHandler?.Invoke(this, new EventArgs());
        // The token is reset only after all init-done handlers have returned.
        ResetCancellationToken();
    }

    void OnCompleteResetDone(bool success)
    {
        completeResetDoneHandler?.Invoke(this, new BooleanResultEventArgs(success));
    }

    #endregion

    #region Cancelation

    public bool AbortScanSupported()
    {
        // Returns true unconditionally, matching AbortScan's unconditional cancel.
        return true;
    }
    #endregion
}
