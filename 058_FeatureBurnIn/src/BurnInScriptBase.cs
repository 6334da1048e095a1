using CommLayer;
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using Utility;

// This base class holds one single-column DataTable per burn-in value in FeatureData, keyed by the
// same FeatureSet.BurnIn name as the table and its column. Subclasses supply the module access
// through the abstract Apply and Store methods, and they fill the tables through the protected
// Add...Row helpers.
internal
#line hidden
abstract class BurnInScriptBase : FeatureScript
{
#line default
	/// <summary>
	/// This is the lowest burn-in level SetBurnInLevel accepts. Levels below it are rejected before
	/// anything is queued.
	/// </summary>
	private const byte BURNIN_ABSOLUTE_MIN_LEVEL = 229;

	/// <param name="commManager">The CommManager instance from which to create the response strings from</param>
	protected BurnInScriptBase(ICommunicationManager commManager) : base(commManager)
	{
		#region Add Data Tables

		#line hidden
		// Each of these tables holds the cached present value for one feature. Every Reload and
		// Set method empties its table before queuing work.
		DataTable burnInEnfabledTable;
		#line default

#line hidden
		DataTable burnInLevelTable;
		#line default

#line hidden
		DataTable burnInTimeTable;
		#line default

#line hidden
		DataTable defaultBurnInLevelTable;
		#line default

#line hidden
		DataTable defaultBurnInTimeTable;
		#line default


#line hidden
		// The table name, the FeatureData key and the single column name all use the same
		// FeatureSet.BurnIn constant. Renaming one of them without the others breaks the lookups
		// in the Reload, Set and Add methods.
		burnInEnfabledTable = new DataTable(FeatureSet.BurnIn.BurnInEnabled);
		#line default

#line hidden
		burnInLevelTable = new DataTable(FeatureSet.BurnIn.BurnInLevel);
		#line default

#line hidden
		burnInTimeTable = new DataTable(FeatureSet.BurnIn.BurnInTime);
		#line default

#line hidden
		defaultBurnInLevelTable = new DataTable(FeatureSet.BurnIn.DefaultBurnInLevel);
		#line default

#line hidden
		defaultBurnInTimeTable = new DataTable(FeatureSet.BurnIn.DefaultBurnInTime);
		#line default

#line hidden

		// BurnInEnabled Columns
		#line default

#line hidden
		burnInEnfabledTable.Columns.Add(FeatureSet.BurnIn.BurnInEnabled, typeof(Boolean));
		#line default

#line hidden

		// BurnInLevel Columns
		#line default

#line hidden
		burnInLevelTable.Columns.Add(FeatureSet.BurnIn.BurnInLevel, typeof(int));
		#line default

#line hidden

		// BurnInTime Columns
		#line default

#line hidden
		burnInTimeTable.Columns.Add(FeatureSet.BurnIn.BurnInTime, typeof(int));
		#line default

#line hidden

		// DefaultBurnInLevel Columns
		#line default

#line hidden
		defaultBurnInLevelTable.Columns.Add(FeatureSet.BurnIn.DefaultBurnInLevel, typeof(Boolean));
		#line default

#line hidden

		// DefaultBurnInTime Columns
		#line default

#line hidden
		defaultBurnInTimeTable.Columns.Add(FeatureSet.BurnIn.DefaultBurnInTime, typeof(Boolean));
		#line default

#line hidden

		// Add to Feature Data
		#line default

#line hidden
		this.FeatureData.Add(FeatureSet.BurnIn.BurnInEnabled, burnInEnfabledTable);
		#line default

#line hidden
		// FeatureData.Add is called once per key in the constructor. All later methods index
		// FeatureData by these keys and expect the tables to exist.
		this.FeatureData.Add(FeatureSet.BurnIn.BurnInLevel, burnInLevelTable);
		#line default

#line hidden
		this.FeatureData.Add(FeatureSet.BurnIn.BurnInTime, burnInTimeTable);
		#line default

#line hidden
		this.FeatureData.Add(FeatureSet.BurnIn.DefaultBurnInLevel, defaultBurnInLevelTable);
		#line default

#line hidden
		this.FeatureData.Add(FeatureSet.BurnIn.DefaultBurnInTime, defaultBurnInTimeTable);
		#line default

		#endregion
	}
#line hidden

	/// <summary>
	/// This forces a fresh read of the enabled flag from the module on the given node.
	/// </summary>
	internal void ReloadBurnInEnabled(NetworkNode node)
	{
		// The table is cleared before the read is queued. Until the queued ApplyBurnInEnabled adds
		// a row, readers of this table see it empty rather than holding a stale value.
		this.FeatureData[FeatureSet.BurnIn.BurnInEnabled].Clear();
		// The action is queued under the BurnInEnabled key as a Read. That key and status must
		// match the table the subclass fills through AddBurnInEnabledRow.
		this.QueueAction(new Action(() => this.ApplyBurnInEnabled(node)), FeatureSet.BurnIn.BurnInEnabled, ReadWriteStatus.Read, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature get the BurnInEnabled from the given module. </summary>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyBurnInEnabled(NetworkNode node);

	internal void ReloadBurnInLevel(NetworkNode node)
	{
		// This clears the cached level so a reader cannot mistake the old value for the one being
		// fetched by the queued read.
		this.FeatureData[FeatureSet.BurnIn.BurnInLevel].Clear();
		// The action is queued as a Read under the BurnInLevel key. It executes only when the
		// queued actions are run.
		this.QueueAction(new Action(() => this.ApplyBurnInLevel(node)), FeatureSet.BurnIn.BurnInLevel, ReadWriteStatus.Read, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature get the BurnInLevel from the given module. </summary>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyBurnInLevel(NetworkNode node);

	internal void ReloadBurnInTime(NetworkNode node)
	{
		// This empties the time cache before the read is queued, so the table is empty until
		// ApplyBurnInTime adds a row.
		this.FeatureData[FeatureSet.BurnIn.BurnInTime].Clear();
		// The action is queued as a Read under the BurnInTime key. It executes only when the
		// queued actions are run.
		this.QueueAction(new Action(() => this.ApplyBurnInTime(node)), FeatureSet.BurnIn.BurnInTime, ReadWriteStatus.Read, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature get the BurnInTime from the given module. </summary>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyBurnInTime(NetworkNode node);

	internal void ReloadDefaultBurnInLevel(NetworkNode node)
	{
		// This empties the default-level flag cache until the queued ApplyDefaultBurnInLevel adds
		// a row.
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Clear();
		// The action is queued as a Read under the DefaultBurnInLevel key.
		this.QueueAction(new Action(() => this.ApplyDefaultBurnInLevel(node)), FeatureSet.BurnIn.DefaultBurnInLevel, ReadWriteStatus.Read, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature get the DefaultBurnInLevel from the given module. </summary>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyDefaultBurnInLevel(NetworkNode node);

	internal void ReloadDefaultBurnInTime(NetworkNode node)
	{
		// This empties the default-time flag cache until the queued ApplyDefaultBurnInTime adds a
		// row.
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Clear();
		// The action is queued as a Read under the DefaultBurnInTime key.
		this.QueueAction(new Action(() => this.ApplyDefaultBurnInTime(node)), FeatureSet.BurnIn.DefaultBurnInTime, ReadWriteStatus.Read, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature get the DefaultBurnInTime from the given module. </summary>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyDefaultBurnInTime(NetworkNode node);

	/// <summary>
	/// The level is taken as an int so that out-of-range input can be reported with
	/// ArgumentException rather than failing a narrowing conversion.
	/// </summary>
	internal void SetBurnInLevel(int burnInLevel, NetworkNode node)
	{
		// Accepts only 229 through 255 inclusive. The upper bound is byte.MaxValue, so any level
		// that passes also fits in one byte. For example, 228 and 256 both throw here, while 229
		// and 255 are queued.
		if (burnInLevel < BURNIN_ABSOLUTE_MIN_LEVEL || burnInLevel > byte.MaxValue)
		{
			// The check above throws before the cache is cleared or anything is queued. A rejected
			// value therefore leaves the cached rows and the queue as they were.
			throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "BurnInLevel", "0-255"));
		}

		// Advance present value cache
		this.FeatureData[FeatureSet.BurnIn.BurnInLevel].Clear();

		// The lambda captures burnInLevel and node when the action is queued, and StoreBurnInLevel
		// runs only when the queue executes. A subclass must not assume the value has reached the
		// module when SetBurnInLevel returns.
		this.QueueAction(new Action(() => this.StoreBurnInLevel(burnInLevel, node)), FeatureSet.BurnIn.BurnInLevel, ReadWriteStatus.Write, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature set the BurnInLevel to the given module. </summary>
	/// <param name="burnInLevel">
	///   <see cref="PrimitiveType._int"/> value to set the BurnInLevel to.
	///   *Note*Valid set of values for burnInLevel are 229 to 255. Reducing valid range of burn in level since minimum is 229. 
	/// </param>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void StoreBurnInLevel(int burnInLevel, NetworkNode node);

	/// <summary>
	/// The time is taken as an int and capped at 64800 before it is queued for writing.
	/// </summary>
	internal void SetBurnInTime(int burnInTime, NetworkNode node)
	{
		// Only the upper bound is checked. For example, 64800 is queued and 64801 throws. Negative
		// values are not rejected here and go on to StoreBurnInTime unchanged.
		if (burnInTime > 64800)
		{
			// As with the level check, throwing here leaves the cached time rows and the queue
			// untouched.
			throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, "BurnInTime", "0-64800"));
		}

		// Advance present value cache
		this.FeatureData[FeatureSet.BurnIn.BurnInTime].Clear();

		// The lambda captures burnInTime and node. StoreBurnInTime runs later, when the queued
		// actions execute, not during this call.
		this.QueueAction(new Action(() => this.StoreBurnInTime(burnInTime, node)), FeatureSet.BurnIn.BurnInTime, ReadWriteStatus.Write, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature set the BurnInTime to the given module. </summary>
	/// <param name="burnInTime">
	///   <see cref="PrimitiveType._int"/> value to set the BurnInTime to.
	///   *Note*Valid set of values for burnInTime are 0 to 64800. 
	/// </param>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void StoreBurnInTime(int burnInTime, NetworkNode node);

	/// <summary>
	/// Setting the flag clears the cached value first. The table stays empty until a later reload
	/// refills it.
	/// </summary>
	internal void SetBurnInEnabled(bool featureEnabled, NetworkNode node)
	{
		// Advance present value cache
		this.FeatureData[FeatureSet.BurnIn.BurnInEnabled].Clear();

		// The flag takes no range check. Any bool is queued as a Write through StoreBurnInEnabled.
		this.QueueAction(new Action(() => this.StoreBurnInEnabled(featureEnabled, node)), FeatureSet.BurnIn.BurnInEnabled, ReadWriteStatus.Write, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature set the FeatureEnabled to the given module. </summary>
	/// <param name="featureEnabled">
	///   Value to set the FeatureEnabled to
	///   Yes = Burn-In Enabled 
	///   No = Burn-In Disabled 
	/// </param>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void StoreBurnInEnabled(bool featureEnabled, NetworkNode node);

	/// <summary>
	/// The bool selects the module's default level instead of the stored burn-in level. It is
	/// cached in its own table, separate from the level itself.
	/// </summary>
	internal void SetDefaultBurnInLevel(bool defaultBurnInLevel, NetworkNode node)
	{
		// Advance present value cache
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Clear();

		// This write goes through ApplyDefaultBurnInLevelFlag rather than a Store method. Its
		// cache is still the DefaultBurnInLevel table, which was cleared above.
		this.QueueAction(new Action(() => this.ApplyDefaultBurnInLevelFlag(defaultBurnInLevel, node)), FeatureSet.BurnIn.DefaultBurnInLevel, ReadWriteStatus.Write, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature set the DefaultBurnInLevel to the given module. </summary>
	/// <param name="value">
	///   Value to set the DefaultBurnInLevel to
	///   Yes = Selecting default burn in level 
	///   No = Burn-In by burn-in level 
	/// </param>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyDefaultBurnInLevelFlag(bool value, NetworkNode node);

	/// <summary>
	/// The bool selects the module's default time instead of the stored burn-in time. It is cached
	/// in its own table, separate from the time itself.
	/// </summary>
	internal void SetDefaultBurnInTime(bool defaultBurnInTime, NetworkNode node)
	{
		// Advance present value cache
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Clear();

		// This write goes through ApplyDefaultBurnInTimeFlag. Its cache is the DefaultBurnInTime
		// table, which was cleared above.
		this.QueueAction(new Action(() => this.ApplyDefaultBurnInTimeFlag(defaultBurnInTime, node)), FeatureSet.BurnIn.DefaultBurnInTime, ReadWriteStatus.Write, node);
	}
#line default

#line hidden
	/// <summary> Queue Action instructions to feature set the DefaultBurnInTime to the given module. </summary>
	/// <param name="value">
	///   Value to set the DefaultBurnInTime to
	///   Yes =  Selecting default burn in time 
	///   No =  Burn-In by burn-in time 
	/// </param>
	/// <param name="node"> The Node containing the Module to query against </param>
	/// <remarks>
	/// Queued Action will execute all Queue Action instructions queued against the feature when called, unless invalid for the node provided (i.e. feature not supported by specified node). The following is the instructions added to the queue Action:
	///   Commmunication Layer Generator will queue all  instructions available as used as a part of Feature Contract Interface.
	/// </remarks>
	protected abstract void ApplyDefaultBurnInTimeFlag(bool value, NetworkNode node);
	//BurnInEnabled
	protected void AddBurnInEnabledRow(bool featureEnabled)
	{
		// Add BurnInEnabled to FeatureDataTable
		this.FeatureData[FeatureSet.BurnIn.BurnInEnabled].Rows.Add(new object[] { featureEnabled });
	}
#line default

	//BurnInLevel
	protected void AddBurnInLevelRow(byte burnInLevel)
	{
		// Add BurnInLevel to FeatureDataTable
		this.FeatureData[FeatureSet.BurnIn.BurnInLevel].Rows.Add(new object[] { burnInLevel });
	}
#line default

	//BurnInTime
	protected void AddBurnInTimeRow(int burnInTime)
	{
		// Add BurnInTime to FeatureDataTable
		this.FeatureData[FeatureSet.BurnIn.BurnInTime].Rows.Add(new object[] { burnInTime });
	}
#line default

	//DefaultBurnInTime
	protected void AddDefaultBurnInTimeRow(bool defaultTime)
	{
		// Add DefaultBurnInTime to FeatureDataTable
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInTime].Rows.Add(new object[] { defaultTime });
	}
#line default

	//DefaultBurnInLevel
	protected void AddDefaultBurnInLevelRow(bool defaultLevel)
	{
		// Add DefaultBurnInLevel to FeatureDataTable
		this.FeatureData[FeatureSet.BurnIn.DefaultBurnInLevel].Rows.Add(new object[] { defaultLevel });
	}
#line default

}
#line hidden
#line default
