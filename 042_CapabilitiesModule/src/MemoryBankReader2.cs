/*
 * Reads a memory bank's last addressable location and its content version from a network node
 * through data-container reads. ReadVersion resets the state and queues two requests. ReadNextKey
 * sends one request with OnDataRead as the callback, and OnDataRead stores the reply and calls
 * ReadNextKey again, so only one read is outstanding at a time. Completion is always reported
 * through the base OnVersionRead, either when the queue drains or when cancellation is seen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CapabilitiesModule;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

internal class MemoryBankReader2 : VersionReader
{
	private readonly ushort _memoryBankId;
	private readonly Queue<CommunicationMessage> _keysToRead;
	private CancellationToken _cancellationToken;
	private NetworkNode _node;
	private ICommunicationManager _commManager;
	private int _memoryBankLastAddressableLocation;
	private int _memoryBankContentVersion;

	internal override ushort Address => _memoryBankId;

	internal override MemoryBankVersion Version => new MemoryBankVersion(_memoryBankLastAddressableLocation, _memoryBankContentVersion);

	protected int ContentVersion => _memoryBankContentVersion;

	internal MemoryBankReader2(int mb, int subMb)
	{
		// The bank id is built once from the two numbers, and it serves both as Address and as the
		// DC of every request.
		_memoryBankId = MemoryAddress.Compose(mb, subMb);
		_keysToRead = new Queue<CommunicationMessage>();
	}

	internal override void ReadVersion(NetworkNode node, ICommunicationManager commManager, CancellationToken cancellationToken)
	{
		_cancellationToken = cancellationToken;
		_node = node;
		_commManager = commManager;
		// Both values are reset before any read starts, so a read that fails or is skipped leaves
		// the reset value in Version.
		_memoryBankLastAddressableLocation = ConstantTable.aaw(2);
		_memoryBankContentVersion = ConstantTable.aaw(2);
		_keysToRead.Clear();
		if (_cancellationToken.IsCancellationRequested)
		{
			base.OnVersionRead();
			return;
		}
		CommunicationMessage lastLocationRequest = new CommunicationMessage
		{
			Node = _node,
			DC = _memoryBankId,
			Addr = (byte)MemoryAddress.DefaultBank
		};
		// The address used for the content version depends on whether this bank id equals one id
		// taken from the table.
		CommunicationMessage contentVersionRequest = ((_memoryBankId != ConstantTable.aaw(136)) ? new CommunicationMessage
		{
			Node = _node,
			DC = _memoryBankId,
			Addr = (byte)MemoryAddress.MaxSubBank
		} : new CommunicationMessage
		{
			Node = _node,
			DC = _memoryBankId,
			Addr = (byte)MemoryAddress.SubBankMask
		});
		_keysToRead.Enqueue(lastLocationRequest);
		_keysToRead.Enqueue(contentVersionRequest);
		ReadNextKey();
	}

	private void ReadNextKey()
	{
		if (HandleCancellation())
		{
			return;
		}
		if (_keysToRead.Count > ConstantTable.aaw(2))
		{
			CommunicationMessage key = _keysToRead.Dequeue();
			_commManager.DataContainerRead(key.Node, key.DC, key.Addr, (byte)ConstantTable.aaw(5), OnDataRead, null);
			return;
		}
		base.OnVersionRead();
	}

	private void OnDataRead(CommunicationMessage message)
	{
		if (HandleCancellation())
		{
			return;
		}
		// A reply whose result does not match the table value stores nothing, but the chain still
		// goes on to the next key.
		if ((int)message.Result == ConstantTable.aaw(5))
		{
			if (message.Addr == MemoryAddress.DefaultBank)
			{
				_memoryBankLastAddressableLocation = message.Data[ConstantTable.aaw(2)];
			}
			else if (message.Addr == MemoryAddress.MaxSubBank)
			{
				_memoryBankContentVersion = message.Data[ConstantTable.aaw(2)];
			}
			else if (message.Addr == MemoryAddress.SubBankMask)
			{
				_memoryBankContentVersion = message.Data[ConstantTable.aaw(2)];
			}
		}
		ReadNextKey();
	}

	private bool HandleCancellation()
	{
		if (!_cancellationToken.IsCancellationRequested)
		{
			return ConstantTable.aaw(2) != 0;
		}
		// The queue is emptied so that no more reads are sent after completion has been signalled.
		_keysToRead.Clear();
		base.OnVersionRead();
		return ConstantTable.aaw(5) != 0;
	}
}
