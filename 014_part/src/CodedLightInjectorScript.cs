using System;
using System.Data;
using Utility;

/// <summary>
/// Base script for the coded-light injector. Every public Request or Set call clears the matching
/// feature table and then queues a deferred action. The action calls the abstract Read or Write
/// hook that a subclass implements for the actual device traffic.
/// </summary>
internal abstract class CodedLightInjectorScript : FeatureGenerics.Scripts.FeatureScript {
	/// <summary>
	/// Each parameter has a length of 4 bytes.
	/// The payload (parameter + length) uses 5 bytes.
	/// The rest of the telegram to fit to a length of 12 bytes will be padded with this character.
	/// </summary>
	protected const char PADDING_CHARACTER = '\0';

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadUseCrc(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="enabled">New value for UseCrc attribute</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteUseCrc(bool enabled, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadCrcPreloadValue(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteCrcPreloadValue(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadImi(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteImi(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadIpi(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteIpi(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadUseRandomData(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="enabled">New value for UseRandomData attribute</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteUseRandomData(bool enabled, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadEnabled(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="enabled">New value for Enabled attribute</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteEnabled(bool enabled, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadSymbolRate(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteSymbolRate(byte[] data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadModulationDepth(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteModulationDepth(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadAbsRel(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteAbsRel(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadDataLength(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteDataLength(byte data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadCodedLightData(NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="data">The new value written to the node.</param>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteCodedLightData(byte[] data, NetworkLayout.NetworkNode node);

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for getting the current value from the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void ReadCrc(NetworkLayout.NetworkNode node);

	/// <summary>
	/// Applies the default values of the coded light injector.
	/// </summary>
	protected abstract void ApplyDefaults();

	/// <summary>
	/// callback for notifying the cofounder that it has done its job for writing the command to the node.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read into.</param>
	protected abstract void WriteCrc(NetworkLayout.NetworkNode node);

	/// <summary>
	/// Initializes a new instance of the <see cref="CodedLightInjectorScript"/> class.
	/// </summary>
	/// <param name="commManager">The communication manager required for finding and communicating with the coded light injector.</param>
	protected CodedLightInjectorScript(CommLayer.ICommunicationManager commManager) : base(commManager) {
		// Each feature gets its own DataTable, named after its FeatureSet key, with a single
		// column of that same name. The table is registered in FeatureData under the key, and the
		// Request and Set methods later look it up by that key to clear it. Using the same key for
		// a second feature would make FeatureData.Add fail if it behaves like a dictionary.
		DataTable useCrcTable = new DataTable(FeatureSet.CodedLightInjector.UseCrc);
		useCrcTable.Columns.Add(FeatureSet.CodedLightInjector.UseCrc, typeof(bool));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.UseCrc, useCrcTable);

		DataTable crcPreloadValueTable = new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue);
		crcPreloadValueTable.Columns.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, crcPreloadValueTable);

		DataTable imiTable = new DataTable(FeatureSet.CodedLightInjector.Imi);
		imiTable.Columns.Add(FeatureSet.CodedLightInjector.Imi, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.Imi, imiTable);

		DataTable ipiTable = new DataTable(FeatureSet.CodedLightInjector.Ipi);
		ipiTable.Columns.Add(FeatureSet.CodedLightInjector.Ipi, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.Ipi, ipiTable);

		DataTable useRandomDataTable = new DataTable(FeatureSet.CodedLightInjector.UseRandomData);
		useRandomDataTable.Columns.Add(FeatureSet.CodedLightInjector.UseRandomData, typeof(bool));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.UseRandomData, useRandomDataTable);

		DataTable enabledTable = new DataTable(FeatureSet.CodedLightInjector.Enabled);
		enabledTable.Columns.Add(FeatureSet.CodedLightInjector.Enabled, typeof(bool));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.Enabled, enabledTable);

		DataTable symbolRateTable = new DataTable(FeatureSet.CodedLightInjector.SymbolRate);
		// SymbolRate is the only numeric feature stored as ushort, because it is a 16-bit value.
		// It is written as that ushort turned into two bytes.
		symbolRateTable.Columns.Add(FeatureSet.CodedLightInjector.SymbolRate, typeof(ushort));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.SymbolRate, symbolRateTable);

		DataTable modulationDepthTable = new DataTable(FeatureSet.CodedLightInjector.ModulationDepth);
		modulationDepthTable.Columns.Add(FeatureSet.CodedLightInjector.ModulationDepth, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.ModulationDepth, modulationDepthTable);

		DataTable absRelTable = new DataTable(FeatureSet.CodedLightInjector.AbsRel);
		absRelTable.Columns.Add(FeatureSet.CodedLightInjector.AbsRel, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.AbsRel, absRelTable);

		DataTable dataLengthTable = new DataTable(FeatureSet.CodedLightInjector.DataLength);
		dataLengthTable.Columns.Add(FeatureSet.CodedLightInjector.DataLength, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.DataLength, dataLengthTable);

		DataTable codedLightDataTable = new DataTable(FeatureSet.CodedLightInjector.CodedLightData);
		// CodedLightData is stored as a string, so the table holds text rather than raw bytes. The
		// write path takes a hex string and converts it to bytes only when the action runs.
		codedLightDataTable.Columns.Add(FeatureSet.CodedLightInjector.CodedLightData, typeof(string));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.CodedLightData, codedLightDataTable);

		DataTable crcTable = new DataTable(FeatureSet.CodedLightInjector.Crc);
		crcTable.Columns.Add(FeatureSet.CodedLightInjector.Crc, typeof(byte));
		base.FeatureData.Add(FeatureSet.CodedLightInjector.Crc, crcTable);
	}

	/// <summary>
	/// Applies the default values of the coded light injector.
	/// </summary>
	internal void Initialize() {
		// Initialize only forwards to ApplyDefaults. What the defaults are, and whether they touch
		// the device, is decided by the subclass.
		this.ApplyDefaults();
	}

	/// <summary>
	/// Get the use CRC setting. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestUseCrc(NetworkLayout.NetworkNode node) {
		// A fresh context object is created for each call, so the node (and, for writes, the
		// value) is captured as it was at call time. Later calls with other arguments do not
		// change an action that is already queued.
		ReadUseCrcContext context = new ReadUseCrcContext();
		context.Owner = this;
		context.node = node;
		// Every Request and Set method clears its table before queuing. A reader who finds the
		// table empty knows the value is still pending or was never read, and cannot mistake it
		// for a stale one. If the queued action fails, the table stays empty.
		base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
		// QueueAction receives the feature key, a Read or Write status and the node, alongside the
		// closure. Each Request and Set method passes its own table's key, so the clear and the
		// queued work always refer to the same feature.
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.UseCrc, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set use CRC
	/// </summary>
	/// <param name="enabled">
	/// true : CRC is included in the telegrams to detect errors.
	/// false: CRC is not included in the telegrams and not checked at all at the REMOTE node.
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetUseCrc(bool enabled, NetworkLayout.NetworkNode node) {
		// The flag is captured by value into the context. Calling SetUseCrc again before the first
		// action runs queues a second, independent write.
		WriteUseCrcContext context = new WriteUseCrcContext();
		context.Owner = this;
		context.enabled = enabled;
		context.node = node;
		// Clearing before a write throws away whatever was last read. The table stays empty until
		// a later Request fills it again, so the write is not mistaken for a confirmed device
		// value.
		base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.UseCrc, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the CRC preload value. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestCrcPreloadValue(NetworkLayout.NetworkNode node) {
		ReadCrcPreloadValueContext context = new ReadCrcPreloadValueContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.CrcPreloadValue, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the CRC preload value Writing a value will change the CRC at the transmitting node.
	/// Transmitter and receiver must have the same preload value.
	/// </summary>
	/// <param name="data">
	/// Data could have any value between 0 and 255.
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetCrcPreloadValue(byte data, NetworkLayout.NetworkNode node) {
		// Any byte value is accepted, so there is no range check, unlike SymbolRate,
		// ModulationDepth, AbsRel and DataLength.
		WriteCrcPreloadValueContext context = new WriteCrcPreloadValueContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.CrcPreloadValue, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the IMI. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestImi(NetworkLayout.NetworkNode node) {
		ReadImiContext context = new ReadImiContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Imi, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the IMI
	/// </summary>
	/// <param name="data">
	/// Range of values
	/// 0 =&#62; 10sek
	/// 1 =&#62; 30sek
	/// 2 =&#62; 60sek
	/// 3.. 9 =&#62; RFU
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetImi(byte data, NetworkLayout.NetworkNode node) {
		// No range check is made, so reserved values reach WriteImi unchanged.
		WriteImiContext context = new WriteImiContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Imi, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the IPI. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestIpi(NetworkLayout.NetworkNode node) {
		ReadIpiContext context = new ReadIpiContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Ipi, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the IPI
	/// </summary>
	/// <param name="data">
	/// Range of values
	/// 0 =&#62; 30sek
	/// 1 =&#62; 60sek
	/// 2 =&#62; 9sek
	/// 3 =&#62; 120sek
	/// 4 =&#62; 180sek
	/// 5 =&#62; 240sek
	/// 6 =&#62; 30sek
	/// 7 =&#62; 60sek
	/// 8 =&#62; 9sek
	/// 9 =&#62; 120sek
	/// 10 =&#62;180sek
	/// 11 =&#62;240sek
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetIpi(byte data, NetworkLayout.NetworkNode node) {
		// No range check is made; the data byte is passed on to WriteIpi as given.
		WriteIpiContext context = new WriteIpiContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Ipi, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the useRandomData parameter. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestUseRandomData(NetworkLayout.NetworkNode node) {
		ReadUseRandomDataContext context = new ReadUseRandomDataContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.UseRandomData, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Indicates whether 8 byte random data should be transmitted or user given data should be used.
	/// 
	/// In many situations it is not known whether the sensors can get into line of sight to all luminaires which has to be transmitting light codes.
	/// If a sensor is able to decode some of the transmitting luminaires, the amount of luminaires in reach can be determined by an algorithm.
	/// To optimize such algorithms, it has to be determined whether a repeated code is unique or just a repetition of the same code.
	/// Therefore a random preloaded telegram in the dimming engine helps to identify whether a luminaire is transmitting a code one time
	/// or sends the code continously.
	/// The value 1 will enable sending random preloaded data with a fixed length of 8 byte. The format of the transmitted data will be the
	/// same as if setCodedLightData is used including all registers internally defined. This parameter cannot be applied to all luminaires and
	/// has to be requested in beforehand.
	/// Please use this option exclusively when your sensors are able to indentify randomized codes. If this is not the case the result will
	/// be not as expected, there will be no dimming at all afterwards.
	/// The value 0 results in the standard behaviour when using setCodedLightData by user generated telegrams.
	/// </summary>
	/// <param name="enabled">
	/// The Value 1 will start sending randomized preloaded data with a fixed length of 8 byte.
	/// The Value 0 will start sending user defined data.
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetUseRandomData(bool enabled, NetworkLayout.NetworkNode node) {
		// Like every Set method, this one only queues the write. The device state changes when the
		// queue runs the action, not when this method returns.
		WriteUseRandomDataContext context = new WriteUseRandomDataContext();
		context.Owner = this;
		context.enabled = enabled;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.UseRandomData, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the enabled parameter. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestEnabled(NetworkLayout.NetworkNode node) {
		ReadEnabledContext context = new ReadEnabledContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Enabled, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Enable/disable telegram transmission over line modulation
	/// </summary>
	/// <param name="enabled">
	/// true : Telegram isn transmitted via line modulation
	/// false: Telegram is not transmitted
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetEnabled(bool enabled, NetworkLayout.NetworkNode node) {
		WriteEnabledContext context = new WriteEnabledContext();
		context.Owner = this;
		context.enabled = enabled;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Enabled, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the symbol rate. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestSymbolRate(NetworkLayout.NetworkNode node) {
		ReadSymbolRateContext context = new ReadSymbolRateContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.SymbolRate, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the symbol rate
	/// </summary>
	/// <param name="data">
	/// Range of values
	/// 0x2DE1 =&#62; 675 Bit/s
	/// 0x10A0 =&#62; 1.428 Bit/s
	/// 0x430B =&#62; 750 Bit/s
	/// 0x2130 =&#62; 1.500 Bit/s
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetSymbolRate(ushort data, NetworkLayout.NetworkNode node) {
		WriteSymbolRateContext context = new WriteSymbolRateContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		// The range check runs after the context is filled but before the table is cleared and the
		// action is queued. An out-of-range symbol rate therefore throws synchronously and leaves
		// the stored SymbolRate row untouched. Both bounds come from ConstantTable and are
		// inclusive.
		if (context.data < ConstantTable.pk(12) || context.data > ConstantTable.pk(13)) {
			throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ph(31978), StringLookup.ph(31995)));
		}
		base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.SymbolRate, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the modulation depth. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestModulationDepth(NetworkLayout.NetworkNode node) {
		ReadModulationDepthContext context = new ReadModulationDepthContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.ModulationDepth, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the modulation depth
	/// </summary>
	/// <param name="data">The new modulation depth.</param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetModulationDepth(byte data, NetworkLayout.NetworkNode node) {
		WriteModulationDepthContext context = new WriteModulationDepthContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		// The modulation depth must lie within the inclusive bounds pk(11) and pk(14). A value
		// outside them throws before anything is cleared or queued.
		if (context.data < ConstantTable.pk(11) || context.data > ConstantTable.pk(14)) {
			throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ph(31746), StringLookup.ph(31763)));
		}
		base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.ModulationDepth, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the AbsRel setting. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestAbsRel(NetworkLayout.NetworkNode node) {
		ReadAbsRelContext context = new ReadAbsRelContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.AbsRel, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Set the AbsRel setting
	/// </summary>
	/// <param name="data">The new AbsRel value.</param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetAbsRel(byte data, NetworkLayout.NetworkNode node) {
		WriteAbsRelContext context = new WriteAbsRelContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		// Only values strictly below pk(1) are accepted for AbsRel. There is no lower-bound test
		// because a byte cannot be negative.
		if (context.data >= ConstantTable.pk(1)) {
			throw new ArgumentException(String.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, StringLookup.ph(31769), StringLookup.ph(31776)));
		}
		base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.AbsRel, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the data length. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestDataLength(NetworkLayout.NetworkNode node) {
		ReadDataLengthContext context = new ReadDataLengthContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.DataLength, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Writing to the data length object requires an argument as the amount of bytes in the desired Telegram.
	/// While reading this object returns the previously set length of the transmitted data.
	/// Telegrams are padded with zeros. Additional CRC and other bytes will not be included when setting the length.
	/// Use the setCodedLightData object to write the data first before using this object.
	/// 
	/// The maximum length of the telegram is 12 bytes, separated in two lines with 10 and 2 bytes. If CRC is selected the length will be added on top of that.
	/// So the payload must not exceed 10 bytes, with CRC 9 bytes.
	/// Each parameter has a length of 4 bytes. Only the payload (parameter + length) will be transmitted with its actual size; the rest of telegram to reach the length of min. 12 bytes with zeros; so:
	/// with 1 parameter payload = 5 bytes (including length), the transmitted telegram = 12 byte
	/// with 2 parameters payload = 10 bytes, the transmitted telegram = 12 byte
	/// with 3 parameters payload = 15 bytes, the transmitted telegram = 18 byte
	/// </summary>
	/// <param name="data">
	/// Data can only be between 
	/// 1 and 10 with CRC machanism deactivated.
	/// 1 and 9 with CRC machanism activated.
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetDataLength(byte data, NetworkLayout.NetworkNode node) {
		WriteDataLengthContext context = new WriteDataLengthContext();
		context.Owner = this;
		context.data = data;
		context.node = node;
		// Both bounds are inclusive. This check does not look at the current UseCrc setting, so
		// the narrower limit that applies when CRC is on is left to the device.
		if (context.data < ConstantTable.pk(0) || context.data > ConstantTable.pk(3)) {
			throw new ArgumentException(StringLookup.ph(31788));
		}
		base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.DataLength, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the coded light data. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestCodedLightData(NetworkLayout.NetworkNode node) {
		ReadCodedLightDataContext context = new ReadCodedLightDataContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.CodedLightData, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Sets the data which has to be injected into the network. The data is limited to 9 or 10 bytes depending on the use of CRC.
	/// Each of the 10/9 bytes can holds different Parameters, which will be described below:
	/// 
	/// With the serial interface it is also possible to set the contents of coded light telegrams by specifying the address and length of the transmit data block in the memory space.
	/// A maximum of 16 telegrams can be stored. The feature is therefore to be found for Set Telegram and Get Telegram with 16 bytes given on top of the feature content above.
	/// 
	/// Most parameters are set-only for security reasons. A read-back of the Coded Light Data via the RS232 interface will always result in 0.
	/// Differentiation is made between two cases.
	/// 
	/// If the MCU is the master (Code Generation Mode = Register Control)
	/// If the Network controller is the master (Code Generation Mode = Network)
	/// 
	/// In case the MCU is the master, the complete telegram can be composed of multiple parameters. The telegram is ended with the message to
	/// start transmission. In case the Network controller is the master, only a single parameter can be transmitted per writing cycle. When the
	/// MCU gives the Symbol Rate the telegram transmission is triggered automatically. For both cases the attributes are explained below.
	/// 
	/// - PAF Temperature 
	/// Case 1: The attribute is to be written a single time and sets the temperature where the calibration data has been taken during test with
	/// respect to. The temperature is given in the format >0 °C is >50< and e.g. -15°C would be >-15_ .
	/// Case 2: The attribute is to be written with a 16 bit value when transmitting. The algorithm to determine the value of the nibble can be
	/// found in the feature description of the Coded Light Sensor at D9 (Table 60 Received data coding).
	/// 
	/// - PAF Current
	/// Case 1: The attribute is to be written a single time and sets the current the LED string is driven with, when the calibration data has been taken.
	/// The current is given in mA e.g. with the format >700mA is >700.<
	/// Case 2: The attribute is to be written with a 16 bit value when transmitting. The algorithm to determine the value of the nibble can be found
	/// in the feature description of the Coded Light Sensor at D9 (Table 60 Received data coding).
	/// 
	/// - PAF Maximum Power
	/// Case 1: The attribute is to be written a single time and sets the maximum power which is available from the power supply for this LED string
	/// given in W e.g. 4800W would be >4800W<
	/// Case 2: The attribute is to be written with a 16 bit value when transmitting. The algorithm to determine the value of the nibble can be
	/// found in the feature description of the Coded Light Sensor at D9 (Table 60 Received data coding).
	/// 
	/// - Forward Dimming Curve class
	/// Case 1: This parameter sets the Forward Dimming Curve #class> used when the illumination is dimmed down from the maximum dimming level 0.
	/// There are 4 different classes available >0< to >3<. Please check the PAF for further details.
	/// Case 2: The attribute is to be written to enable transmission of this value. The class will be transmitted as one nibble of an 8 Bit value.
	/// Please find the composition of the nibble in the feature description of the Coded Light Sensor (D9).
	/// 
	/// - Backward Dimming Curve class
	/// Case 1: This parameter sets the Backward Dimming Curve class used when the illumination is dimmed down from the maximum dimming level 99.
	/// There are 4 different classes available >0< to >3<. Please check the PAF for further details.
	/// Case 2: The attribute is to be written to enable transmission of this value. The class will be transmitted as one nibble of an 8 Bit value.
	/// Please find the composition of the nibble in the feature description of the Coded Light Sensor (D9).
	/// 
	/// - Calibration Class
	/// Case 1: The calibration class is an indicator for how good the calibration has been done on the production site. There are classes
	/// from >A< to >K< are available.
	/// Case 2: The attribute is to be written to enable transmission of this value. The class will be transmitted as one nibble of an 8 Bit value.
	/// Please find the composition of the nibble in the feature description of the Coded Light Sensor (D9).
	/// 
	/// - Flash Memory Lock
	/// Case 1: The Flash Memory Lock parameter indicates, if the flash content including the feature vector can be changed at the receiving side.
	/// Using the value >1_ will indicate that the flash content can be changed, the value >0< prohibits flashing. 
	/// ATTENTION: As there are different revisions of the PAF for the products, it has to be explored in advance whether overwriting the
	/// coded light sensor is allowed in this plattform. Please consult the literature of the project plattform in advance.
	/// Case 2: The attribute is to be written to enable transmission of this value. The flash memory lock will be transmitted as one nibble of an 8
	/// Bit value. Please find the composition of the nibble in the feature description of the Coded Light Sensor (D9).
	/// 
	/// </summary>
	/// <param name="value">
	/// Hex-string to be parsed into data bytes specific to  parameter value, Max length: 9/10 bytes (18/20 characters)
	/// </param>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetCodedLightData(string value, NetworkLayout.NetworkNode node) {
		// No length or format check is made here. The 9 or 10 byte limit described above is not
		// enforced at this point.
		WriteCodedLightDataContext context = new WriteCodedLightDataContext();
		context.Owner = this;
		context.value = value;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.CodedLightData, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// Get the CRC. The value that was read from the device (if any) is reset to Void.
	/// </summary>
	/// <param name="node">Network node from which the coded light injector has to read.</param>
	internal void RequestCrc(NetworkLayout.NetworkNode node) {
		ReadCrcContext context = new ReadCrcContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Crc, CommLayerInterface.ReadWriteStatus.Read, context.node);
	}

	/// <summary>
	/// Writes the CRC to the node.
	/// </summary>
	/// <param name="node">
	/// For the behavior of this function on different nodes, refer to User Manual Constraints and Behavior sheet at:
	/// ApplicationEnvelope -> CommunicationSchemeInterface.CommunicationScheme[Name==Global] -> CommunicationNodeEnvelopeCollection
	/// ( -> NodeConstraint.xml -> CommunicationNode[Name=="Global"] -> MemberDevices -> DirectCommunicationNode -> CommunicationNodeEnvelopeCollection
	/// ( -> Node.xls -> CommunicationScheme[Name="Global"]
	/// )
	/// )
	/// </param>
	internal void SetCrc(NetworkLayout.NetworkNode node) {
		// No value is captured here. WriteCrc receives only the node, so what is written is
		// decided entirely by the implementation.
		WriteCrcContext context = new WriteCrcContext();
		context.Owner = this;
		context.node = node;
		base.FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
		base.QueueAction(new Action(context.Invoke), FeatureSet.CodedLightInjector.Crc, CommLayerInterface.ReadWriteStatus.Write, context.node);
	}

	/// <summary>
	/// These private context classes each hold the owner and the arguments for one deferred call.
	/// Invoke passes them on unchanged to the matching abstract hook. The two exceptions are the
	/// symbol rate, which is turned into bytes first, and the coded light data, which is parsed
	/// from hex first.
	/// </summary>
	private sealed class ReadUseCrcContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadUseCrc(node);
		}
	}

	private sealed class WriteUseCrcContext {
		public CodedLightInjectorScript Owner;
		public bool enabled;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteUseCrc(enabled, node);
		}
	}

	private sealed class ReadCrcPreloadValueContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadCrcPreloadValue(node);
		}
	}

	private sealed class WriteCrcPreloadValueContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteCrcPreloadValue(data, node);
		}
	}

	private sealed class ReadImiContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadImi(node);
		}
	}

	private sealed class WriteImiContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteImi(data, node);
		}
	}

	private sealed class ReadIpiContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadIpi(node);
		}
	}

	private sealed class WriteIpiContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteIpi(data, node);
		}
	}

	private sealed class ReadUseRandomDataContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadUseRandomData(node);
		}
	}

	private sealed class WriteUseRandomDataContext {
		public CodedLightInjectorScript Owner;
		public bool enabled;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteUseRandomData(enabled, node);
		}
	}

	private sealed class ReadEnabledContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadEnabled(node);
		}
	}

	private sealed class WriteEnabledContext {
		public CodedLightInjectorScript Owner;
		public bool enabled;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteEnabled(enabled, node);
		}
	}

	private sealed class ReadSymbolRateContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadSymbolRate(node);
		}
	}

	/// <summary>
	/// The ushort is kept as it is until Invoke. The conversion to bytes happens only when the
	/// action runs.
	/// </summary>
	private sealed class WriteSymbolRateContext {
		public CodedLightInjectorScript Owner;
		public ushort data;
		public NetworkLayout.NetworkNode node;

		/// <summary>
		/// BitConverter.GetBytes yields the two bytes of the ushort in the machine's byte order,
		/// which is little-endian on the platforms .NET Framework runs on. A symbol rate of 0x2DE1
		/// is therefore passed to WriteSymbolRate as { 0xE1, 0x2D }, low byte first.
		/// </summary>
		internal void Invoke() {
			Owner.WriteSymbolRate(BitConverter.GetBytes(data), node);
		}
	}

	private sealed class ReadModulationDepthContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadModulationDepth(node);
		}
	}

	private sealed class WriteModulationDepthContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteModulationDepth(data, node);
		}
	}

	private sealed class ReadAbsRelContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadAbsRel(node);
		}
	}

	private sealed class WriteAbsRelContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteAbsRel(data, node);
		}
	}

	private sealed class ReadDataLengthContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadDataLength(node);
		}
	}

	private sealed class WriteDataLengthContext {
		public CodedLightInjectorScript Owner;
		public byte data;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteDataLength(data, node);
		}
	}

	private sealed class ReadCodedLightDataContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadCodedLightData(node);
		}
	}

	private sealed class WriteCodedLightDataContext {
		public CodedLightInjectorScript Owner;
		public string value;
		public NetworkLayout.NetworkNode node;

		/// <summary>
		/// The hex string is parsed only here, when the queued action runs, not in
		/// SetCodedLightData. A string that cannot be parsed therefore fails inside the queue,
		/// after the CodedLightData table has already been cleared, and never at the call site.
		/// </summary>
		internal void Invoke() {
			Owner.WriteCodedLightData(Conversion.ParseHexStringToByteArray(value), node);
		}
	}

	private sealed class ReadCrcContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.ReadCrc(node);
		}
	}

	/// <summary>
	/// This context holds no payload, in line with SetCrc taking no value.
	/// </summary>
	private sealed class WriteCrcContext {
		public CodedLightInjectorScript Owner;
		public NetworkLayout.NetworkNode node;

		internal void Invoke() {
			Owner.WriteCrc(node);
		}
	}
}
