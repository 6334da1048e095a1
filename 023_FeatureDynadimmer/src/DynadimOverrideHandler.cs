using Utility;
using CommLayerInterface;
using CommLayer;
using NetworkLayout;

internal class DynadimOverrideHandler : DynadimFeature
{
  #region Constructor

  internal DynadimOverrideHandler(ICommunicationManager commManager)
    : base(commManager)
  {

    // Add the DataTable for the dynadim override.
    string overrideTableName = Utility.FeatureSet.Dynadim.Override;
    // The table needs the override column before any row is added to it.
    System.Data.DataTable overrideTable = new System.Data.DataTable(overrideTableName);

    FeatureData.Add(Utility.FeatureSet.DynadimLed.Override, overrideTable);

    // Define the column within the data table that holds the override state.
    overrideTable.Columns.Add(Utility.FeatureSet.Dynadim.Override, typeof(bool));
  }

  #endregion

  #region Public Methods

  /// <summary>
  /// Clearing first means a reader never sees an earlier answer as the current state while this
  /// request is pending.
  /// </summary>
  internal void RequestOverrideRead(NetworkNode node)
  {
    // Need this data table prepared for future step
    FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();

    // The request is only queued here, so the table stays empty from this point until the dimmer's
    // answer arrives and is stored.
    QueueAction(() => ReadOverrideCommand(node), Utility.FeatureSet.Dynadim.Override, (ReadWriteStatus)ConfigValues.vc(2), node);
  }

  /// <summary>
  /// A write stores no row of its own, so after it the table stays empty until a later read.
  /// </summary>
  internal virtual void SetOverrideState(bool overrideEnabled, NetworkNode node)
  {
    // Need this data table prepared for future step
    FeatureData[Utility.FeatureSet.Dynadim.Override].Clear();

    // queue this function so it gets called in turn
    QueueAction(() => WriteOverrideCommand(overrideEnabled, node), Utility.FeatureSet.Dynadim.Override, (ReadWriteStatus)ConfigValues.vc(3), node);
  }

  /// <summary>
  /// The answer comes back through OnOverrideReadCompleted, not as a return value.
  /// </summary>
  protected virtual void ReadOverrideCommand(NetworkNode node)
  {
    ReadMemoryBank((ushort)ConfigValues.vc(99), (byte)ConfigValues.vc(31),
      (byte)ConfigValues.vc(0), OnOverrideReadCompleted, node);
  }

  protected virtual void WriteOverrideCommand(bool overrideEnabled, NetworkNode node)
  {
    // Create an arrray to hold the data payload
    byte[] data = new byte[ConfigValues.vc(0)];

    // set the value depending on whether the override is enabled
    data[ConfigValues.vc(1)] = (byte)(overrideEnabled ? ConfigValues.vc(1) : ConfigValues.vc(0));

    // write the value to the dimmer
    WriteCommandEntry((ushort)ConfigValues.vc(100), (byte)ConfigValues.vc(109), data, node, ConfigValues.vc(0) != 0);
  }
  #endregion

  #region Protected Methods

  protected virtual void OnOverrideReadCompleted(CommunicationMessage message)
  {
    // The device returns a single byte telling whether the override is enabled
    bool overrideEnabled = (message.Data[ConfigValues.vc(1)] == ConfigValues.vc(1));
    // Save this data in the feature data table so that other features and the UI can earch to see what the state is
    StoreOverrideValue(overrideEnabled);
  }

  protected void StoreOverrideValue(bool overrideEnabled)
  {
    object[] values = new object[ConfigValues.vc(0)];
    values[ConfigValues.vc(1)] = overrideEnabled;
    // Rows are only added, never replaced, so the cleared table holds one row after one answer.
    // Two requests finishing out of turn would leave two rows.
    FeatureData[Utility.FeatureSet.Dynadim.Override].Rows.Add(values);
  }
  #endregion
}
