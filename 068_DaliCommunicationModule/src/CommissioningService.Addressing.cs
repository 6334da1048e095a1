/*
 * Programs device short addresses over _comm. SetAddress and the two reset methods check the
 * node's address, call TryProgramShortAddress (directly, or through ReassignShortAddress with
 * 255), and report the outcome through one of three handler fields. None of them returns a value,
 * so callers learn the result only from the event. On success, SetAddress also writes the new
 * address into the node. The event accessors forward subscriptions to handler fields declared
 * elsewhere in the partial class.
 */
using CommLayerInterface;
using DaliCommunicationModule;
using IOLab.Dali;
using System;

internal sealed partial class CommissioningService : ICommissioning, ICommunicationInterface, ICommHandler, IDisposable, ISniffer, ICommInitialization, IAddressing, IDaliDiscover, IDaliSettings, IGrouping, INodeProperties, IRevealing
{
	public void SetAddress(NetworkLayout.NetworkNode nodeToSet, NetworkLayout.NetworkAddress addressToSet)
	{
		if (!IsDaliDevice(nodeToSet))
		{
			RaiseAddressSet(false);
			return;
		}

		var nodesAddress = nodeToSet.Address as NetworkLayout.DaliAddress;
		var newAddres = addressToSet as NetworkLayout.DaliAddress;
		if (nodesAddress == null || newAddres == null)
		{
			RaiseAddressSet(false);
			return;
		}

		// Values above 64 are rejected before any bus traffic; 64 itself passes this check.
		if(newAddres.Address > 64)
		{
			RaiseAddressSet(false);
			return;
		}
		
		var result = TryProgramShortAddress(nodesAddress.Address, newAddres.Address);

		if(result)
		{
			// The node is updated in place only after both commands succeeded, so the layout
			// matches the device.
			nodesAddress.Address = newAddres.Address;
		}

		RaiseAddressSet(result);
	}		

	/// <summary>
	/// Deletes the short addresses of the devices the root node addresses (all of them for the
	/// broadcast root).
	/// </summary>
	public void ResetAllAddresses(NetworkLayout.NetworkNode rootNode)
	{
		var rootAddress = rootNode.Address as NetworkLayout.DaliAddress;
		RaiseCommandDone(rootAddress != null && ReassignShortAddress(rootAddress.Address));
	}

	/// <summary>
	/// Deletes the short address of one device; the node keeps its address.
	/// </summary>
	public void ResetAddress(NetworkLayout.NetworkNode nodeToReset)
	{
		var nodesAddress = nodeToReset.Address as NetworkLayout.DaliAddress;
		RaiseOperationDone(nodesAddress != null && ReassignShortAddress(nodesAddress.Address));
	}

	#region Setting Addressing parameters

	private bool ReassignShortAddress(byte addressToSendTo)
	{
		// TryProgramShortAddress encodes 255 as (255 << 1) + 1 = 511, which the byte cast
		// truncates to 0xFF.
		return TryProgramShortAddress(addressToSendTo, 255);
	}

	private bool TryProgramShortAddress(byte addressToSendTo, byte newShortAddress)
	{
		// Shifts the address left and sets the low bit; for example, short address 5 becomes 11
		// (0x0B).
		byte address = (byte)((newShortAddress << 1) + 1);
		var questionAnswer = _comm.CommandSend(addressToSendTo, SET_DTR, address);
		if (questionAnswer.Result == CommunicationResult.OK)
		{
			// The store command is sent only when SET_DTR succeeded, and the value returned is the
			// result of the last command sent.
			questionAnswer = _comm.CommandSend(addressToSendTo, STORE_DTR_AS_SHORT_ADDRESS, (byte)0x00);
		}
		return questionAnswer.Result == CommunicationResult.OK;
	}

	#endregion Setting Addressing parameters
	#region Events

	private void RaiseAddressSet(bool result)
	{
		// Copies the delegate so that an unsubscribe between the null check and the call cannot
		// cause a null invocation.
		var handler = addressSetHandler;
		if (handler == null)
			return;
		handler(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
	}

	private void RaiseOperationDone(bool result)
	{
		var handler = addressResetHandler;
		if (handler == null)
			return;
		handler(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
	}

	private void RaiseCommandDone(bool result)
	{
		var handler = allAddressesResetHandler;
		if (handler == null)
			return;
		handler(this, new Utility.EventArgs.ResultEventArgs(result, null, null));
	}

	public event EventHandler<Utility.EventArgs.ResultEventArgs> AddressSet
	{
		add { addressSetHandler += value; }
		remove { addressSetHandler -= value; }
	}

	public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent
	{
		add { discoverStatusHandler += value; }
		remove { discoverStatusHandler -= value; }
	}

	public event EventHandler<ScanByShortAddressEventArgs> ScanByShortAddressDone
	{
		add { scanByShortAddressEvent += value; }
		remove { scanByShortAddressEvent -= value; }
	}

	public event EventHandler<ScanByRandomAddressAndCommissionEventArgs> ScanByRandomAddressAndCommissionDone
	{
		add { randomAddressScanHandler += value; }
		remove { randomAddressScanHandler -= value; }
	}

	#endregion Events
}
