/*
 * Helpers for the commissioning service. They build a settings tree from the interfaces and ports
 * that `_comm` reports, and turn the user's choice in that tree back into the
 * `_comm.SelectedInterface` string. They also rebuild a network node tree from a device map and
 * read each device's memory-bank info, stopping when the shared cancellation token fires. Two
 * reset events use lock-free subscription, and status events are raised to subscribers.
 * `ResetCancellationToken` must run before a cancellable operation so that `_cancellationToken`
 * belongs to a live source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using CommLayerInterface;
using DaliCommunicationModule;
using DatabaseHandler;
using NetworkLayout;
using Utility.EventArgs;

/// <summary>
/// Dali communication module class
/// </summary>
internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing {

	/// <summary>
	/// Builds one group holding one interface selection; each interface item carries a single
	/// port-selection child listing that interface's ports. `ApplySelectedInterface` reads this
	/// same shape back, so changes to the nesting must be made in both methods.
	/// </summary>
	private CommunicationSetting BuildCommunicationSetting() {
		CommunicationSetting setting = new CommunicationSetting();

		List<ItemValue> interfaceItems = new List<ItemValue>();
		foreach (var availableInterface in _comm.GetAvailableInterfaces()) {
			ItemValue interfaceItem = new ItemValue {
				ItemType = (SettingsType)NumericConstants.td(11),
				Name = availableInterface.Value,
				Value = availableInterface.Key,
				ChosenValue = null
			};

			ItemValue portSelection = new ItemValue();
			portSelection.ItemType = (SettingsType)NumericConstants.td(11);
			portSelection.Name = EmbeddedCodeLoader.LookupString(15022);
			portSelection.Value = string.Empty;

			// Port keys become entry values and port display strings become entry names, mirroring
			// how interface keys and values are mapped above.
			Dictionary<string, string> ports = _comm.GetAvailablePorts(availableInterface.Key);
			portSelection.Items = new ItemValue[ports.Count];
			int portIndex = NumericConstants.td(2);

			foreach (KeyValuePair<string, string> port in ports) {
				ItemValue portEntry = new ItemValue();
				portEntry.Name = port.Value;
				portEntry.Value = port.Key;
				portSelection.Items[portIndex] = portEntry;
				portIndex += NumericConstants.td(1);
			}

			interfaceItem.Items = new ItemValue[] { portSelection };

			interfaceItems.Add(interfaceItem);
		}

		ItemValue interfaceSelection = new ItemValue();
		interfaceSelection.ItemType = (SettingsType)NumericConstants.td(11);
		interfaceSelection.Name = EmbeddedCodeLoader.LookupString(15024);
		interfaceSelection.Value = EmbeddedCodeLoader.LookupString(14991);
		interfaceSelection.ChosenValue = null;
		interfaceSelection.Items = interfaceItems.ToArray();


		SettingsGroup settingsGroup = new SettingsGroup();
		settingsGroup.Name = EmbeddedCodeLoader.LookupString(14994);
		settingsGroup.Values = new ItemValue[] { interfaceSelection };


		setting.Groups  = new SettingsGroup[] { settingsGroup };

		return setting;
	}

	/// <summary>
	/// When there are no groups, the method returns and `_comm` keeps its current selection.
	/// </summary>
	private void ApplySelectedInterface(CommunicationSetting settings) {
		if (!settings.Groups.Any()) {
			return;
		}

		ItemValue interfaceSelection = settings.Groups[NumericConstants.td(2)].Values[NumericConstants.td(2)];
		ItemValue chosenInterface = interfaceSelection.ChosenValue;

		// No chosen interface clears the selection on `_comm`, while a chosen interface without
		// child items leaves the previous selection unchanged.
		if (chosenInterface == null) {
			_comm.SelectedInterface = null;
			return;
		}

		if (chosenInterface.Items == null) {
			return;
		}

		// The result starts with the chosen interface's key. After it, each option adds a
		// separator string plus its value: the chosen entry's value for selection-type options, or
		// the option's own value for any other type. A selection option with nothing chosen adds
		// nothing.
		StringBuilder selectedInterface = new StringBuilder(chosenInterface.Value);

		ItemValue[] options = chosenInterface.Items;
		for (int index = NumericConstants.td(2); index < options.Length;) {
			ItemValue option = options[index];
			if (option.ItemType == (SettingsType)NumericConstants.td(11)) {
				if (option.ChosenValue != null) {
					selectedInterface.Append(EmbeddedCodeLoader.LookupString(15086) + option.ChosenValue.Value);
				}
			} else {
				selectedInterface.Append(EmbeddedCodeLoader.LookupString(15086) + option.Value);
			}

			index += NumericConstants.td(1);
		}

		_comm.SelectedInterface = selectedInterface.ToString();
	}

	/// <summary>
	/// Subscription uses a compare-exchange loop instead of a lock. If another thread replaces the
	/// handler field between the read and the swap, the loop retries with the newer delegate, so no
	/// concurrent subscription is lost. Removing a handler that was never added leaves the delegate
	/// unchanged.
	/// </summary>
	public event EventHandler<ResultEventArgs> AllAddressesReset {
		add {
			EventHandler<ResultEventArgs> current = allAddressesResetHandler;
			EventHandler<ResultEventArgs> previous;
			do {
				previous = current;
				EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref allAddressesResetHandler, combined, previous);
			} while (!ReferenceEquals(current, previous));
		}
		remove {
			EventHandler<ResultEventArgs> current = allAddressesResetHandler;
			EventHandler<ResultEventArgs> previous;
			do {
				previous = current;
				EventHandler<ResultEventArgs> remaining = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref allAddressesResetHandler, remaining, previous);
			} while (!ReferenceEquals(current, previous));
		}
	}

	/// <summary>
	/// Uses the same lock-free add and remove pattern as `AllAddressesReset`, applied to
	/// `addressResetHandler`.
	/// </summary>
	public event EventHandler<ResultEventArgs> AddressReset {
		add {
			EventHandler<ResultEventArgs> current = addressResetHandler;
			EventHandler<ResultEventArgs> previous;
			do {
				previous = current;
				EventHandler<ResultEventArgs> combined = (EventHandler<ResultEventArgs>)Delegate.Combine(previous, value);
				current = Interlocked.CompareExchange(ref addressResetHandler, combined, previous);
			} while (!ReferenceEquals(current, previous));
		}
		remove {
			EventHandler<ResultEventArgs> current = addressResetHandler;
			EventHandler<ResultEventArgs> previous;
			do {
				previous = current;
				EventHandler<ResultEventArgs> remaining = (EventHandler<ResultEventArgs>)Delegate.Remove(previous, value);
				current = Interlocked.CompareExchange(ref addressResetHandler, remaining, previous);
			} while (!ReferenceEquals(current, previous));
		}
	}

	/// <summary>
	/// Existing children and groups of `node` are discarded first, so a repeated call rebuilds the
	/// tree instead of appending to it.
	/// </summary>
	private void PopulateNetworkNodes(Dictionary<byte, bool> devices, NetworkNode node) {
		node.ClearNodes();
		node.ClearGroups();

		NetworkNode broadcastNode = new NetworkNode((ProtocolType)NumericConstants.td(1));
		broadcastNode.Address = new DaliAddress((byte)NumericConstants.td(16));
		broadcastNode.Name = EmbeddedCodeLoader.LookupString(15085);

		node.AddNode(broadcastNode);

		// Devices are attached under the broadcast node, not under `node`. Each key becomes the
		// device address and each value becomes its commissioned flag. An empty map leaves only
		// the broadcast node.
		foreach (KeyValuePair<byte, bool> device in devices) {
			DeviceNode deviceNode = new DeviceNode((ProtocolType)NumericConstants.td(1));
			deviceNode.Address = new DaliAddress(device.Key);
			deviceNode.Name = EmbeddedCodeLoader.LookupString(15089);
			deviceNode.NodeInfo = new DaliNodeInfo();
			deviceNode.IsCommissioned = device.Value;
			broadcastNode.AddNode(deviceNode);
		}
	}

	/// <summary>
	/// Cancellation is checked before the loop, before each device and after the loop, and each
	/// check that finds it set calls `OnResetCompleted`. A run that completes without cancellation
	/// does not call it here.
	/// </summary>
	private void LoadNodeMemoryBanks(NetworkNode node) {
		if (_cancellationToken.IsCancellationRequested) {
			OnResetCompleted();
			return;
		}

		foreach (NetworkNode childNode in node.Nodes) {
			if (_cancellationToken.IsCancellationRequested) {
				OnResetCompleted();
				return;
			}

			// Only `DeviceNode` children are read; any other node type among the children is
			// skipped.
			if (childNode is DeviceNode deviceNode) {
				DaliDeviceInfoReader.ReadDeviceInfo(deviceNode, _comm, MemoryBanksDatabaseHandler.Instance);
			}
		}

		if (_cancellationToken.IsCancellationRequested) {
			OnResetCompleted();
		}
	}

	/// <summary>
	/// The event field is copied to a local first, so a handler removed on another thread between
	/// the null check and the call cannot cause a null invocation.
	/// </summary>
	private void RaiseStatusChanged(bool result) {
		System.EventHandler<StatusEventArgs> e = this.CommInitializationDone;
		if (e == null) {
			return;
		}

		e(this, new StatusEventArgs(result, NumericConstants.td(2) != 0));
	}

	private void RaiseSecondaryStatusChanged(bool result) {
		System.EventHandler<StatusEventArgs> e = this.commFinalizationDoneHandler;
		if (e == null) {
			return;
		}

		e(this, new StatusEventArgs(result, NumericConstants.td(2) != 0));
	}

	private bool IsLcpDevice(DeviceNode device) {
		return _lcpDevices.Contains(device.Name);
	}

	/// <summary>
	/// Checks both that an interface is selected and that `_comm` reports a connection before
	/// testing the interface string; otherwise it returns the fixed fallback below.
	/// </summary>
	private bool IsCommunicationReady() {
		if (_comm.SelectedInterface != null) {
			if (_comm.IsConnected) {
				return _comm.SelectedInterface.Contains(EmbeddedCodeLoader.LookupString(15053));
			}
		}

		return NumericConstants.td(2) != 0;
	}

	/// <summary>
	/// The previous source is disposed before it is replaced, so each call leaves exactly one live
	/// source, and `_cancellationToken` always comes from the newest one.
	/// </summary>
	private void ResetCancellationToken() {
		if (_cancellationSource != null) {
			_cancellationSource.Dispose();
		}

		_cancellationSource = new CancellationTokenSource();
		_cancellationToken = _cancellationSource.Token;
	}
}
