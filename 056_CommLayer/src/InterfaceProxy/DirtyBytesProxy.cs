/*
 * Checks dirty-byte support and sets the memory banks to write through the IDirtyBytes handler
 * chosen by the node's type. When there is no manager or the handler lacks IDirtyBytes, support
 * reads as false and the setter returns Result.NotOk.
 */
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;


namespace CommLayer.InterfaceProxy
{
    public class DirtyBytesProxy
    {
		private readonly ICommunicationManager _commManager;

		public DirtyBytesProxy(ICommunicationManager commManager)
		{
			_commManager = commManager;
		}

		public bool DirtyBytesSupported(NetworkNode node)
		{
			// Null-conditional calls yield null for a missing manager or a non-IDirtyBytes
			// handler, which becomes false.
			var dirtyByteSupporter = _commManager?.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as IDirtyBytes;
			return dirtyByteSupporter?.DirtyBytesSupported() ?? false;
		}

		public Result SetMemorybanksToWrite(NetworkNode node, List<ushort> memorybankIds, List<ushort> writableMemoryBanks)
		{
			var dirtyByteSupporter = _commManager?.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as IDirtyBytes;
			if(dirtyByteSupporter != null)
			{
				return dirtyByteSupporter.SetMemorybanksToWrite(node, memorybankIds, writableMemoryBanks);
			}
			// Reached when no IDirtyBytes handler exists for the node's type.
			return Result.NotOk;
		}
    }
}
