/*
 * Maps a dimmer node's enabled state, settings and timed scene list onto reads and writes of one
 * memory bank, filling in the read and write hooks of the SceneScriptCache base. Writes go
 * straight to fixed offsets, while reads are asynchronous and their callbacks parse each reply and
 * report through base members such as AddEnabledRow and FillSceneRows. Reading scenes is a chain:
 * the scene-count reply sets ExpectedSceneCount and queues a settings read plus one read per
 * scene. OnSceneRead then counts replies until ReceivedSceneCount reaches that total before
 * handing SceneList on. Small capture classes carry the node and scene index into those callbacks.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureDynadimmer;
using NetworkLayout;
using Utility;

internal class DynadimmerFeature : SceneScriptCache
{
	internal DynadimmerFeature(ICommunicationManager commManager) : base(commManager)
	{
	}

	protected override void ApplyNodeEnabled(bool enabled, NetworkNode node)
	{
		// The enabled byte is written between an unlock and a lock of the same bank, while the
		// other writes in this class are issued without them.
		UnlockMemoryBank((ushort)ConstantProvider.oo(26), node);
		ushort memoryBank = (ushort)ConstantProvider.oo(26);
		byte address = (byte)ConstantProvider.oo(3);
		byte[] data = new byte[ConstantProvider.oo(0)];
		data[ConstantProvider.oo(1)] = Convert.ToByte(enabled);
		WriteMemoryBank(memoryBank, address, data, node);
		LockMemoryBank((ushort)ConstantProvider.oo(26), node);
	}

	protected override void ApplyNodeState(NetworkNode node)
	{
		ushort memoryBank = (ushort)ConstantProvider.oo(26);
		byte address = (byte)ConstantProvider.oo(3);
		byte numberOfBytes = (byte)ConstantProvider.oo(0);
		ReadMemoryBank(memoryBank, address, numberOfBytes, OnEnabledRead, node);
	}

	protected override void WriteSettings(int midnightLine, bool timeReference, bool overrideEnabled, NetworkNode node)
	{
		// The midnight line is written in big-endian byte form at its own offset, apart from the
		// one-byte flags word written next.
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(17), Conversion.ToBigEndianByteArray((uint)midnightLine), node);
		// The flags byte is built by adding one constant for each option, so each option
		// contributes its own term to the sum.
		int flags = timeReference ? ConstantProvider.oo(0) : ConstantProvider.oo(1);
		flags += overrideEnabled ? ConstantProvider.oo(1) : ConstantProvider.oo(2);
		byte[] data = new byte[ConstantProvider.oo(0)];
		data[ConstantProvider.oo(1)] = (byte)flags;
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(15), data, node);
	}

	protected override void WriteSceneCount(int scenesCount, NetworkNode node)
	{
		byte[] data = new byte[ConstantProvider.oo(0)];
		// The byte cast keeps only the low eight bits of the count.
		data[ConstantProvider.oo(1)] = (byte)scenesCount;
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(14), data, node);
	}

	protected override void WriteScene(DynadimScriptScene scene, int sceneNumber, NetworkNode node)
	{
		// Each scene occupies a fixed-size block after a base offset, and its hour, minute, dim
		// level and fade sit at offsets within that block. The byte cast keeps only the low eight
		// bits of the address.
		int sceneAddress = ConstantProvider.oo(27) + sceneNumber * ConstantProvider.oo(17);
		byte[] hour = new byte[ConstantProvider.oo(0)];
		hour[ConstantProvider.oo(1)] = (byte)scene.Hour;
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)sceneAddress, hour, node);
		byte[] minute = new byte[ConstantProvider.oo(0)];
		minute[ConstantProvider.oo(1)] = (byte)scene.Minute;
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneAddress + ConstantProvider.oo(0)), minute, node);
		byte[] dimLevel = new byte[ConstantProvider.oo(0)];
		dimLevel[ConstantProvider.oo(1)] = (byte)scene.DimLevel;
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneAddress + ConstantProvider.oo(2)), dimLevel, node);
		WriteMemoryBank((ushort)ConstantProvider.oo(26), (byte)(sceneAddress + ConstantProvider.oo(7)), Conversion.ToBigEndianByteArray((uint)scene.Fade), node);
	}

	protected override void ReadSceneCount(NetworkNode node)
	{
		// The capture carries the node into the reply handler, because the read callback receives
		// only the message.
		ReplyCapture capture = new ReplyCapture();
		capture.Owner = this;
		capture.node = node;
		ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(14), (byte)ConstantProvider.oo(0), capture.HandleMessage, capture.node);
	}

	protected override void ReadSettings(NetworkNode node)
	{
		ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(17), (byte)ConstantProvider.oo(2), UpdateEnabledFromMessage, node);
		ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)ConstantProvider.oo(15), (byte)ConstantProvider.oo(0), OnFlagsRead, node);
	}

	protected override void ReadSceneAtIndex(int sceneIndex, NetworkNode node)
	{
		// Uses the same base-plus-stride layout as WriteScene and reads one whole scene block in a
		// single request.
		ReadMemoryBank((ushort)ConstantProvider.oo(26), (byte)(ConstantProvider.oo(27) + sceneIndex * ConstantProvider.oo(17)), (byte)ConstantProvider.oo(17), OnSceneRead, node);
	}

	private void OnEnabledRead(CommunicationMessage message)
	{
		AddEnabledRow(message.Data[ConstantProvider.oo(1)] > ConstantProvider.oo(1));
	}

	private void OnFlagsRead(CommunicationMessage message)
	{
		bool timeReference = Convert.ToBoolean(message.Data[ConstantProvider.oo(1)] & ConstantProvider.oo(0));
		bool overrideFlag = (Convert.ToBoolean(message.Data[ConstantProvider.oo(1)] & ConstantProvider.oo(2)) ? 1 : 0) == ConstantProvider.oo(1);
		int flagValue = timeReference ? ConstantProvider.oo(1) : ((overrideFlag ? 1 : 0) == ConstantProvider.oo(1) ? 1 : 0);
		// StatusOk is ANDed with the flag result, so this reply can only clear it and never set
		// it.
		StatusOk = ((StatusOk ? 1 : 0) & flagValue) != 0;
	}

	private void OnSceneRead(CommunicationMessage message)
	{
		int received = ReceivedSceneCount;
		ReceivedSceneCount = received + ConstantProvider.oo(0);
		// Inverts the address formula used by ReadSceneAtIndex to recover which scene this reply
		// belongs to.
		int sceneNumber = (message.Addr - ConstantProvider.oo(27)) / ConstantProvider.oo(17);
		int hour = message.Data[ConstantProvider.oo(1)];
		int minute = message.Data[ConstantProvider.oo(0)];
		int dimLevel = message.Data[ConstantProvider.oo(2)];
		// Fade is rebuilt from two received bytes, with one shifted left above the other.
		int fade = (message.Data[ConstantProvider.oo(7)] << ConstantProvider.oo(14)) + message.Data[ConstantProvider.oo(3)];
		SceneList.Add(new DynadimScriptScene(fade, dimLevel, hour, minute, sceneNumber));
		// Rows are filled only when the reply count exactly equals the count read from the node,
		// so a missing reply means they are never filled.
		if (ReceivedSceneCount == ExpectedSceneCount)
		{
			FillSceneRows(SceneList, StatusOk);
		}
	}

	private void OnSceneCountRead(CommunicationMessage message, NetworkNode node)
	{
		ScriptCapture capture = new ScriptCapture();
		capture.Owner = this;
		capture.node = node;
		ExpectedSceneCount = message.Data[ConstantProvider.oo(1)];
		// A count above the limit returns here, and no reads are queued.
		if (ExpectedSceneCount > ConstantProvider.oo(2))
		{
			return;
		}
		// The settings read is placed in the list ahead of the one read per scene index.
		List<Action> subQueue = new List<Action>();
		subQueue.Add(capture.RunReadSceneFlags);
		for (int sceneIndex = ConstantProvider.oo(1); sceneIndex < ExpectedSceneCount; sceneIndex += ConstantProvider.oo(0))
		{
			// A new capture for each iteration gives every queued action its own index; capturing
			// the loop variable directly would give each action the same shared value.
			SceneIndexCapture sceneCapture = new SceneIndexCapture();
			sceneCapture.Script = capture;
			sceneCapture.sceneIndex = sceneIndex;
			subQueue.Add(sceneCapture.ReadSceneAt);
		}
		QueueActionsToExistingSubQueue(subQueue, FeatureSet.LumiStep.Scenes, (ReadWriteStatus)ConstantProvider.oo(2), capture.node);
	}

	/// <summary>
	/// Binds a node to the scene-count reply, so OnSceneCountRead knows which node to queue reads
	/// for.
	/// </summary>
	private sealed class ReplyCapture
	{
		internal DynadimmerFeature Owner;

		internal NetworkNode node;

		internal void HandleMessage(CommunicationMessage message)
		{
			Owner.OnSceneCountRead(message, node);
		}
	}

	private sealed class ScriptCapture
	{
		internal DynadimmerFeature Owner;

		internal NetworkNode node;

		internal void RunReadSceneFlags()
		{
			Owner.ReadSettings(node);
		}
	}

	/// <summary>
	/// Shares one ScriptCapture for the owner and node while holding its own scene index.
	/// </summary>
	private sealed class SceneIndexCapture
	{
		internal ScriptCapture Script;

		internal int sceneIndex;

		internal void ReadSceneAt()
		{
			Script.Owner.ReadSceneAtIndex(sceneIndex, Script.node);
		}
	}
}
