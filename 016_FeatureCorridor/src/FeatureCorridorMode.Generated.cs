#pragma warning disable 1591

// Base class for corridor mode features with all parameters of int type
internal abstract class CorridorModeFeature : FeatureGenerics.Scripts.FeatureScript
{
	#region Abstract methods
	
	/// <summary>
	/// Each read fetches one parameter from the node. Its table is cleared before the read is
	/// queued, so the read is expected to refill it through the matching Add...Row method.
	/// </summary>
	protected abstract void ReadNormalLevel(NetworkLayout.NetworkNode node);
	
	protected abstract void ReadBackgroundLevel(NetworkLayout.NetworkNode node);
	
	protected abstract void ReadFadeTime(NetworkLayout.NetworkNode node);
	
	protected abstract void ReadProlongTime(NetworkLayout.NetworkNode node);
	
	protected abstract void ReadActivationTime(NetworkLayout.NetworkNode node);
	
	/// <summary>
	/// This writes the normal level to the node. It is only queued after the value has passed the
	/// range check in QueueNormalLevelUpdate.
	/// </summary>
	protected abstract void ApplyNormalLevel(int normalLevel, NetworkLayout.NetworkNode node);
	
	protected abstract void ApplyBackgroundLevel(int backgroundLevel, NetworkLayout.NetworkNode node);
	
	protected abstract void ApplyFadeTime(int fadeTime, NetworkLayout.NetworkNode node);
	
	protected abstract void ApplyProlongTime(int prolongTime, NetworkLayout.NetworkNode node);
	
	protected abstract void ApplyActivationTime(int activationTime, NetworkLayout.NetworkNode node);
	#endregion
	
	/// <summary>
	/// Each parameter gets its own table with one int column. The table, the column and the
	/// FeatureData key all use the same constant, so rows and lookups agree on one name.
	/// </summary>
	internal CorridorModeFeature(CommLayer.ICommunicationManager commManager) : base(commManager)
	{
		System.Data.DataTable normalLevelTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.NormalLevel);
		normalLevelTable.Columns.Add(Utility.FeatureSet.CorridorMode.NormalLevel, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.NormalLevel, normalLevelTable);
		
		System.Data.DataTable backgroundLevelTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.BackgroundLevel);
		backgroundLevelTable.Columns.Add(Utility.FeatureSet.CorridorMode.BackgroundLevel, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.BackgroundLevel, backgroundLevelTable);
		
		System.Data.DataTable fadeDelayTimeTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.FadeDelayTime);
		fadeDelayTimeTable.Columns.Add(Utility.FeatureSet.CorridorMode.FadeDelayTime, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.FadeDelayTime, fadeDelayTimeTable);
		
		System.Data.DataTable fadeTimeTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.FadeTime);
		fadeTimeTable.Columns.Add(Utility.FeatureSet.CorridorMode.FadeTime, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.FadeTime, fadeTimeTable);
		
		System.Data.DataTable prolongTimeTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.ProlongTime);
		prolongTimeTable.Columns.Add(Utility.FeatureSet.CorridorMode.ProlongTime, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.ProlongTime, prolongTimeTable);
		
		System.Data.DataTable activationTimeTable = new System.Data.DataTable(Utility.FeatureSet.CorridorMode.ActivationTime);
		activationTimeTable.Columns.Add(Utility.FeatureSet.CorridorMode.ActivationTime, typeof(int));
		FeatureData.Add(Utility.FeatureSet.CorridorMode.ActivationTime, activationTimeTable);
	}
	
	/// <summary>
	/// The reads below map to the normal level, background level,
	/// fade time, prolong time and activation time tables in that order.
	/// </summary>
	internal void QueueNormalLevelRead(NetworkLayout.NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.CorridorMode.NormalLevel].Clear();
		// The cached normal level rows are dropped before the read is queued, so the table stays
		// empty until the queued read adds a fresh row. The lambda captures node, so the read
		// runs against the node passed here.
		QueueAction(() => { this.ReadNormalLevel(node); }, Utility.FeatureSet.CorridorMode.NormalLevel, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(3), node);
	}
	
	internal void QueueBackgroundLevelRead(NetworkLayout.NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.CorridorMode.BackgroundLevel].Clear();
		QueueAction(() => { this.ReadBackgroundLevel(node); }, Utility.FeatureSet.CorridorMode.BackgroundLevel, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(3), node);
	}
	
	internal void QueueFadeTimeRead(NetworkLayout.NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.CorridorMode.FadeTime].Clear();
		QueueAction(() => { this.ReadFadeTime(node); }, Utility.FeatureSet.CorridorMode.FadeTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(3), node);
	}
	
	internal void QueueProlongTimeRead(NetworkLayout.NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.CorridorMode.ProlongTime].Clear();
		QueueAction(() => { this.ReadProlongTime(node); }, Utility.FeatureSet.CorridorMode.ProlongTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(3), node);
	}
	
	internal void QueueActivationTimeRead(NetworkLayout.NetworkNode node)
	{
		FeatureData[Utility.FeatureSet.CorridorMode.ActivationTime].Clear();
		QueueAction(() => { this.ReadActivationTime(node); }, Utility.FeatureSet.CorridorMode.ActivationTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(3), node);
	}
	
	protected void AddNormalLevelRow(int normalLevel)
	{
		// The row array length and the index of the value both come from the lookup. They must fit
		// the single int column that the constructor adds, or Rows.Add will not accept the row.
		object[] row = new object[FeatureVersionLookup.oa(2)];
		row[FeatureVersionLookup.oa(1)] = normalLevel;
		FeatureData[Utility.FeatureSet.CorridorMode.NormalLevel].Rows.Add(row);
	}
	
	internal void QueueNormalLevelUpdate(int normalLevel, NetworkLayout.NetworkNode node)
	{
		// The range check runs before Clear, so a rejected value throws and leaves both the cached
		// table and the queue untouched. Zero and negative values are rejected, and so is any value
		// at or above the oa(5) bound. Other values below the bound pass this check.
		if (normalLevel <= 0 || normalLevel >= FeatureVersionLookup.oa(5)) {
			throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextTable.nx(38880), TextTable.nx(38868)));
		}
		
		FeatureData[Utility.FeatureSet.CorridorMode.NormalLevel].Clear();
		// The table is cleared and the write is queued under the same key with a different status
		// from the reads. The table therefore holds no stale value while the write is pending.
		QueueAction(() => {this.ApplyNormalLevel(normalLevel, node); }, Utility.FeatureSet.CorridorMode.NormalLevel, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(4), node);
	}
	
	protected void AddBackgroundLevelRow(int backgroundLevel)
	{
		object[] row = new object[FeatureVersionLookup.oa(2)];
		row[FeatureVersionLookup.oa(1)] = backgroundLevel;
		FeatureData[Utility.FeatureSet.CorridorMode.BackgroundLevel].Rows.Add(row);
	}
	
	internal void QueueBackgroundLevelUpdate(int backgroundLevel, NetworkLayout.NetworkNode node)
	{
		// This is the same rule as for the normal level. Zero, negative values and values at or
		// above the oa(5) bound throw before anything is cleared or queued.
		if (backgroundLevel <= 0 || backgroundLevel >= FeatureVersionLookup.oa(5)) {
			throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextTable.nx(38860), TextTable.nx(38716)));
		}
		
		FeatureData[Utility.FeatureSet.CorridorMode.BackgroundLevel].Clear();
		QueueAction(() => {this.ApplyBackgroundLevel(backgroundLevel, node); }, Utility.FeatureSet.CorridorMode.BackgroundLevel, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(4), node);
	}
	
	protected void AddFadeTimeRow(int fadeTime)
	{
		object[] row = new object[FeatureVersionLookup.oa(2)];
		row[FeatureVersionLookup.oa(1)] = fadeTime;
		FeatureData[Utility.FeatureSet.CorridorMode.FadeTime].Rows.Add(row);
	}
	
	internal void QueueFadeTimeUpdate(int fadeTime, NetworkLayout.NetworkNode node)
	{
		// Both bounds are inclusive and come from the lookup. A value equal to either bound is
		// accepted.
		if (fadeTime < FeatureVersionLookup.oa(1) || fadeTime > FeatureVersionLookup.oa(8)) {
			throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextTable.nx(38708), TextTable.nx(38703)));
		}
		
		FeatureData[Utility.FeatureSet.CorridorMode.FadeTime].Clear();
		QueueAction(() => {this.ApplyFadeTime(fadeTime, node); }, Utility.FeatureSet.CorridorMode.FadeTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(4), node);
	}
	
	protected void AddProlongTimeRow(int prolongTime)
	{
		object[] row = new object[FeatureVersionLookup.oa(2)];
		row[FeatureVersionLookup.oa(1)] = prolongTime;
		FeatureData[Utility.FeatureSet.CorridorMode.ProlongTime].Rows.Add(row);
	}
	
	internal void QueueProlongTimeUpdate(int prolongTime, NetworkLayout.NetworkNode node)
	{
		// Both bounds are inclusive. The upper bound is oa(5), the same bound that is exclusive
		// for the level checks.
		if (prolongTime < FeatureVersionLookup.oa(1) || prolongTime > FeatureVersionLookup.oa(5)) {
			throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextTable.nx(38692), TextTable.nx(38680)));
		}
		
		FeatureData[Utility.FeatureSet.CorridorMode.ProlongTime].Clear();
		QueueAction(() => {this.ApplyProlongTime(prolongTime, node); }, Utility.FeatureSet.CorridorMode.ProlongTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(4), node);
	}
	
	protected void AddActivationTimeRow(int activationTime)
	{
		object[] row = new object[FeatureVersionLookup.oa(2)];
		row[FeatureVersionLookup.oa(1)] = activationTime;
		FeatureData[Utility.FeatureSet.CorridorMode.ActivationTime].Rows.Add(row);
	}
	
	/// <summary>
	/// The activation time uses the same inclusive range as the prolong time.
	/// </summary>
	internal void QueueActivationTimeUpdate(int activationTime, NetworkLayout.NetworkNode node)
	{
		if (activationTime < FeatureVersionLookup.oa(1) || activationTime > FeatureVersionLookup.oa(5)) {
			throw new System.ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Script_FeatureValueNotWithinRange, TextTable.nx(38672), TextTable.nx(38657)));
		}
		
		FeatureData[Utility.FeatureSet.CorridorMode.ActivationTime].Clear();
		QueueAction(() => {this.ApplyActivationTime(activationTime, node); }, Utility.FeatureSet.CorridorMode.ActivationTime, (CommLayerInterface.ReadWriteStatus)FeatureVersionLookup.oa(4), node);
	}
}
#pragma warning restore 1591
