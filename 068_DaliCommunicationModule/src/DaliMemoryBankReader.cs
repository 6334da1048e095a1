/*
 * Finds and commissions DALI control gear through whichever handler in the shared list is
 * currently active, looking that handler up again before every bus call. Each public entry point
 * first checks that the handler is connected. It then sends DALI writes and reads such as
 * RANDOMISE, QUERY_CONTROL_GEAR, QUERY_RANDOM_ADDRESS H/M/L, DTR0 with SET_SHORT_ADDRESS, and
 * RESET, and maps their result codes onto NumberOfDevices values. Progress is reported through
 * Discover. The handler's commissioning events are relayed through Commissioning, but only while a
 * CommissionDevices call is running. A broadcast memory-bank read through the separate device
 * module serves as a fallback check that a single device answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DaliCommunicationModule;
using IOLab.Dali;

internal class DaliMemoryBankReader {
    /// <summary>
    /// Default target of ProbeDeviceCount when the caller passes no address.
    /// </summary>
    private const byte BROADCAST_ADDRESS = 255;
    private const byte NO_SHORT_ADDRESS = 255;

    /// <summary>
    /// Every bus step uses First(x =&gt; x.IsActive), which throws InvalidOperationException when
    /// no handler is active, so one must be active before any public method is called.
    /// </summary>
    private readonly List<DaliCommLayerBase> _daliIoHandlers;
    /// <summary>
    /// Used only by IsBroadcastMemoryBankReadable.
    /// </summary>
    private readonly DaliDeviceBase _memoryBankModule;
    public event EventHandler<DiscoverEventArgs> Discover;
    public event EventHandler<DiscoverEventArgs> Commissioning;

    internal DaliMemoryBankReader(List<DaliCommLayerBase> handlers, DaliDeviceBase memoryBankModule) {
        _daliIoHandlers = handlers;
        _memoryBankModule = memoryBankModule;
    }

    /// <summary>
    /// Always runs both ResetDevice and ResetShortAddress, in that order, against the same target,
    /// even when the reset result will make the method return early.
    /// </summary>
    public bool IsReady() {
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected) return NumericConstants.td(2) != 0;

        var result = ResetDevice((byte)NumericConstants.td(16));
        var comparePerformed = ResetShortAddress((byte)NumericConstants.td(16));

        if (result != 0) return NumericConstants.td(2) != 0;
        return (int)comparePerformed == NumericConstants.td(2);
    }

    /// <summary>
    /// Raises Discover with the starting count, then sends one RANDOMISE to customAddress and
    /// classifies its verification result.
    /// </summary>
    public CommLayerInterface.NumberOfDevices ProbeDeviceCount(byte customAddress = BROADCAST_ADDRESS) {
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected) return (CommLayerInterface.NumberOfDevices)NumericConstants.td(2);

        RaiseDiscoverEvent(NumericConstants.td(2));

        // Subtracting td(71) turns the three adjacent result codes starting at td(71) into cases
        // 0, 1 and 2; every other code, including lower ones, falls to default.
        switch ((int)RandomiseAndVerify(customAddress) - NumericConstants.td(71)) {
            case 0:
                return (CommLayerInterface.NumberOfDevices)NumericConstants.td(3);

            case 1:
                // For this code, the broadcast memory-bank read decides whether exactly one device
                // is reported.
                if (!IsBroadcastMemoryBankReadable()) return (CommLayerInterface.NumberOfDevices)NumericConstants.td(2);
                RaiseDiscoverEvent(NumericConstants.td(1));
                return (CommLayerInterface.NumberOfDevices)NumericConstants.td(1);

            case 2:
                // Runs a fresh RANDOMISE round; only a zero result reports a single device, and
                // anything else yields the td(3) value.
                var randomizeResult = RandomiseAndVerify(customAddress);

                if (randomizeResult == 0) {
                    RaiseDiscoverEvent(NumericConstants.td(1));
                    return (CommLayerInterface.NumberOfDevices)NumericConstants.td(1);
                }

                return (CommLayerInterface.NumberOfDevices)NumericConstants.td(3);

            default:
                return (CommLayerInterface.NumberOfDevices)NumericConstants.td(2);
        }
    }

    public CommLayerInterface.DiscoveredDevices DiscoverDevices(CancellationToken cancellationToken) {
        return DiscoverDevices(cancellationToken, NumericConstants.td(2) != 0);
    }

    /// <summary>
    /// Scans in stop-after-one mode and returns the first key, in dictionary enumeration order,
    /// whose value equals td(1); returns null when there is none.
    /// </summary>
    public byte? FindFirstShortAddress(CancellationToken cancellationToken) {
        var discoveredDevices = DiscoverDevices(cancellationToken, NumericConstants.td(1) != 0);
        foreach (var device in discoveredDevices.DevicesByShortAddress)
            if ((int)device.Value == NumericConstants.td(1))
                return device.Key;
        return default;
    }

    public byte? GetFirstDiscoveredAddress() {
        // Commissions in single-device mode and indexes the returned list at td(2); an empty list
        // gives null.
        var moveCompleteDevicesToEndOfList = CommissionDevices(NumericConstants.td(1) != 0, NumericConstants.td(2) != 0);

        if (!moveCompleteDevicesToEndOfList.Any()) {
            return default;
        }

        return moveCompleteDevicesToEndOfList[NumericConstants.td(2)];
    }

    /// <summary>
    /// Differs from DiscoverShortAddresses only in the keepExistingShortAddresses flag passed to
    /// the handler.
    /// </summary>
    public List<byte> DiscoverAllShortAddresses() {
        return CommissionDevices(NumericConstants.td(2) != 0, NumericConstants.td(2) != 0);
    }

    public List<byte> DiscoverShortAddresses() {
        return CommissionDevices(NumericConstants.td(2) != 0, NumericConstants.td(1) != 0);
    }

    public List<byte> ReassignShortAddresses(List<byte> shortAddresses) {
        // The result of each DTR0/SET_SHORT_ADDRESS pair is ignored, and the rediscovery runs
        // regardless.
        foreach (var shortAddress in shortAddresses) ResetShortAddress(shortAddress);
        return DiscoverShortAddresses();
    }

    /// <summary>
    /// Queries each candidate short address with QUERY_CONTROL_GEAR and records a NumberOfDevices
    /// value per address. Cancellation only breaks the loop, so the end-of-scan logic below still
    /// runs on partial results.
    /// </summary>
    private CommLayerInterface.DiscoveredDevices DiscoverDevices(CancellationToken cancellationToken, bool stopAfterOneDevice) {
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected)
            return CommLayerInterface.DiscoveredDevices.None;

        RaiseDiscoverEvent(NumericConstants.td(2));

        // Counter starts at td(2) and grows by td(1) for every address that answers with td(71) or
        // zero, and each step raises Discover with the new count.
        var numberOfDevicesFound = NumericConstants.td(2);
        var devicesByShortAddress = new Dictionary<byte, CommLayerInterface.NumberOfDevices>();
        var availableShortAddresses = GetPossibleShortAddresses();

        foreach (var possibleShortAddress in availableShortAddresses) {
            if (cancellationToken.IsCancellationRequested)
                break;

            var shortAddressByte = (byte)NumericConstants.td(2);

            var queryResult = _daliIoHandlers.First(x => x.IsActive)
                .Read(possibleShortAddress, new IOLab.Dali.Dali_QUERY_CONTROL_GEAR(), ref shortAddressByte);

            if ((int)queryResult == NumericConstants.td(71) || queryResult == 0) {
                numberOfDevicesFound += NumericConstants.td(1);
                RaiseDiscoverEvent(numberOfDevicesFound);
            }

            // A td(71) answer is recorded as td(3) without checking the random address.
            if ((int)queryResult == NumericConstants.td(71)) {
                devicesByShortAddress[possibleShortAddress] = (CommLayerInterface.NumberOfDevices)NumericConstants.td(3);
                continue;
            }

            if (queryResult != 0)
                continue;

            // A zero answer counts as one device only if all three random-address bytes can also
            // be read; otherwise the address is marked td(3).
            var result = QueryRandomAddress(possibleShortAddress);

            if (result != 0) {
                devicesByShortAddress[possibleShortAddress] = (CommLayerInterface.NumberOfDevices)NumericConstants.td(3);
                continue;
            }
            devicesByShortAddress[possibleShortAddress] = (CommLayerInterface.NumberOfDevices)NumericConstants.td(1);

            // In stop mode the first confirmed device returns the partial dictionary at once, and
            // the missing-short-address query is skipped.
            if (stopAfterOneDevice) {
                return new CommLayerInterface.DiscoveredDevices(devicesByShortAddress, (CommLayerInterface.NumberOfDevices)NumericConstants.td(2));
            }
        }

        // Reached in stop mode when no device was confirmed or the scan was cancelled; any td(3)
        // entries already recorded are dropped.
        if (stopAfterOneDevice) {
            return new CommLayerInterface.DiscoveredDevices(new Dictionary<byte, CommLayerInterface.NumberOfDevices>(), (CommLayerInterface.NumberOfDevices)NumericConstants.td(2));
        }

        var missingShortAddressByte = (byte)NumericConstants.td(2);
        CommLayerInterface.NumberOfDevices devicesWithoutShortAddress;

        // Result codes map the same way as in the scan: td(71) gives td(3), zero gives td(1),
        // anything else gives td(2).
        var missingShortAddressResult = _daliIoHandlers.First(x => x.IsActive)
            .Read((byte)NumericConstants.td(16), new IOLab.Dali.Dali_QUERY_MISSING_SHORT_ADDRESS(), ref missingShortAddressByte);

        if ((int)missingShortAddressResult == NumericConstants.td(71))
            devicesWithoutShortAddress = (CommLayerInterface.NumberOfDevices)NumericConstants.td(3);
        else if (missingShortAddressResult == 0)
            devicesWithoutShortAddress = (CommLayerInterface.NumberOfDevices)NumericConstants.td(1);
        else
            devicesWithoutShortAddress = (CommLayerInterface.NumberOfDevices)NumericConstants.td(2);

        // The memory-bank read is a last check, made only when no address answered and the
        // missing-address count compares equal to zero; if it succeeds, a single entry under the
        // td(16) key is added.
        if (!devicesByShortAddress.Any() && devicesWithoutShortAddress == 0 && IsBroadcastMemoryBankReadable())
            devicesByShortAddress.Add((byte)NumericConstants.td(16), (CommLayerInterface.NumberOfDevices)NumericConstants.td(1));

        return new CommLayerInterface.DiscoveredDevices(devicesByShortAddress, devicesWithoutShortAddress);
    }

    /// <summary>
    /// HandleCommissioning is attached to the active handler for the whole call and detached on
    /// both return paths.
    /// </summary>
    private List<byte> CommissionDevices(bool stopAfterCommissioningOneDevice, bool keepExistingShortAddresses = false) {
        if (!_daliIoHandlers.First(x => x.IsActive).IsConnected)
            return new List<byte>();

        _daliIoHandlers.First(x => x.IsActive).CommissioningEvent += HandleCommissioning;

        List<byte> shortAddresses;

        if (stopAfterCommissioningOneDevice) {
            // Single-device mode sends DTR0 and SET_SHORT_ADDRESS to td(16) and ignores
            // keepExistingShortAddresses; a nonzero result returns an empty list.
            var randomAddressHResult = ResetShortAddress((byte)NumericConstants.td(16));

            if (randomAddressHResult != 0) {
                _daliIoHandlers.First(x => x.IsActive).CommissioningEvent -= HandleCommissioning;
                return new List<byte>();
            }

            shortAddresses = _daliIoHandlers.First(x => x.IsActive).GetShortAddresses();
        }
        else
            shortAddresses = _daliIoHandlers.First(x => x.IsActive).CommissionDevices(keepExistingShortAddresses, NumericConstants.td(1) != 0);

        _daliIoHandlers.First(x => x.IsActive).CommissioningEvent -= HandleCommissioning;

        return shortAddresses;
    }

    /// <summary>
    /// The wait runs even when the RANDOMISE write fails; a failed write is reported as td(0)
    /// without querying the device.
    /// </summary>
    private IOLab.Dali.DaliResults RandomiseAndVerify(byte address) {
        var hResult = _daliIoHandlers.First(x => x.IsActive)
            .Write(address, new IOLab.Dali.Dali_RANDOMISE(), (byte)NumericConstants.td(2));

        WaitAfterCommand();

        if (hResult != 0)
            return (IOLab.Dali.DaliResults)NumericConstants.td(0);

        return QueryRandomAddress(address);
    }

    /// <summary>
    /// Reads the high, middle and low random-address bytes in that order, stopping early on some
    /// codes. The byte values themselves are discarded; only the result codes decide the outcome.
    /// </summary>
    private IOLab.Dali.DaliResults QueryRandomAddress(byte daliAddress) {
        IOLab.Dali.DaliResults hResult;

        var addressHigh = (byte)NumericConstants.td(2);

        hResult = _daliIoHandlers.First(x => x.IsActive)
            .Read(daliAddress, new IOLab.Dali.Dali_QUERY_RANDOM_ADDRESS_H(), ref addressHigh);

        if (hResult == IOLab.Dali.DaliResults.NoDataAvail)
            return IOLab.Dali.DaliResults.NoDataAvail;

        if ((int)hResult == NumericConstants.td(71))
            return (IOLab.Dali.DaliResults)NumericConstants.td(71);

        // The td(0), td(72) and td(73) codes collapse into td(0), so callers see a single failure
        // code.
        if ((int)hResult == NumericConstants.td(0) || (int)hResult == NumericConstants.td(72) || (int)hResult == NumericConstants.td(73))
            return (IOLab.Dali.DaliResults)NumericConstants.td(0);

        var addressMid = (byte)NumericConstants.td(2);

        var mResult = _daliIoHandlers.First(x => x.IsActive)
            .Read(daliAddress, new IOLab.Dali.Dali_QUERY_RANDOM_ADDRESS_M(), ref addressMid);

        if ((int)mResult == NumericConstants.td(71))
            return (IOLab.Dali.DaliResults)NumericConstants.td(71);

        if ((int)mResult == NumericConstants.td(0) || (int)mResult == NumericConstants.td(72) || (int)mResult == NumericConstants.td(73))
            return (IOLab.Dali.DaliResults)NumericConstants.td(0);

        var addressLow = (byte)NumericConstants.td(2);

        var lResult = _daliIoHandlers.First(x => x.IsActive)
            .Read(daliAddress, new IOLab.Dali.Dali_QUERY_RANDOM_ADDRESS_L(), ref addressLow);

        // The low read is judged only here; a nonzero result from any of the three reads reports
        // td(0).
        if (hResult != 0 || mResult != 0 || lResult != 0)
            return (IOLab.Dali.DaliResults)NumericConstants.td(0);

        return (IOLab.Dali.DaliResults)NumericConstants.td(2);
    }

    /// <summary>
    /// Reads the memory bank at td(16) and retries once, with identical arguments, when the result
    /// is td(11); returns true only when the result is td(2).
    /// </summary>
    private bool IsBroadcastMemoryBankReadable() {
        var comModuleResult = _memoryBankModule.ReadMemoryBank((byte)NumericConstants.td(16), (ushort)NumericConstants.td(2), (byte)NumericConstants.td(2), (byte)NumericConstants.td(1));

        if ((int)comModuleResult.Result == NumericConstants.td(11))
            comModuleResult = _memoryBankModule.ReadMemoryBank((byte)NumericConstants.td(16), (ushort)NumericConstants.td(2), (byte)NumericConstants.td(2), (byte)NumericConstants.td(1));

        return (int)comModuleResult.Result == NumericConstants.td(2);
    }

    /// <summary>
    /// Builds candidates from every DaliAddress enum value whose name lacks the looked-up text;
    /// Enum.GetValues yields them sorted by value, so the scan runs in that order.
    /// </summary>
    private IEnumerable<byte> GetPossibleShortAddresses() {
        var possibleShortAddress = new List<byte>();

        foreach (IOLab.Dali.DaliAddress daliAddress in Enum.GetValues(typeof(IOLab.Dali.DaliAddress)))
            if (!daliAddress.ToString().Contains(EmbeddedCodeLoader.LookupString(12636)))
                possibleShortAddress.Add(ToShortAddress((byte)daliAddress));

        return possibleShortAddress;
    }

    private byte ToShortAddress(byte addressByte) {
        // Shifts the enum byte right by td(1) bits to form the short-address byte passed to Read.
        return (byte)(addressByte >> NumericConstants.td(1));
    }

    private void HandleCommissioning(object sender, DiscoverEventArgs args) {
        // Re-raises with this reader as sender, so subscribers never see the handler object.
        this.Commissioning?.Invoke(this, args);
    }

    private void RaiseDiscoverEvent(int numberOfDevicesFound) {
        // Every Discover event carries the same looked-up message, and only the count changes.
        this.Discover?.Invoke(this, new DiscoverEventArgs(EmbeddedCodeLoader.LookupString(12966), numberOfDevicesFound));
    }

    private IOLab.Dali.DaliResults ResetShortAddress(byte shortAddressToReset) {
        Dali_DTR0 dtr0Command = new Dali_DTR0();
        Dali_SET_SHORT_ADDRESS assignNewAddreddShortAddressCommand = new Dali_SET_SHORT_ADDRESS();

        // In DALI, SET_SHORT_ADDRESS takes its new address from DTR0, so DTR0 must be written
        // first; both writes are always sent.
        var dtr0Result = _daliIoHandlers.First(x => x.IsActive).Write(shortAddressToReset, dtr0Command, (byte)NumericConstants.td(16));

        var setShortAddressResult = _daliIoHandlers.First(x => x.IsActive)
            .Write(shortAddressToReset, assignNewAddreddShortAddressCommand, (byte)NumericConstants.td(2));

        // A nonzero result from either write reports td(0); otherwise the result is td(2).
        if (dtr0Result != 0 || setShortAddressResult != 0)
            return (IOLab.Dali.DaliResults)NumericConstants.td(0);

        return (IOLab.Dali.DaliResults)NumericConstants.td(2);
    }

    private IOLab.Dali.DaliResults ResetDevice(byte shortAddress) {
        IOLab.Dali.DaliResults hResult;
        // The raw write result is returned unchanged after the wait.
        hResult = _daliIoHandlers.First(x => x.IsActive).Write(shortAddress, new IOLab.Dali.Dali_RESET(), (byte)NumericConstants.td(2));
        WaitAfterCommand();

        return hResult;
    }

    private void WaitAfterCommand() {
        // Blocks the calling thread for td(74) milliseconds; RandomiseAndVerify and ResetDevice
        // call this right after their write, before any further bus traffic.
        Thread.Sleep(NumericConstants.td(74));
    }
}
