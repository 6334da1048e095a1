/*
 * Holds the shared read workflow for meter scripts. It owns the EnergyValues list that subclasses
 * fill, and each reload clears the list before asking the subclass to request its bank. The
 * subclass parse handler then appends entries. CopyEnergyValues hands outside callers a separate
 * list, so they never hold the live one.
 */
using CommLayer;
using CommLayerInterface;
using FeatureEnergyMeter;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using Utility;

internal abstract class EnergyMeterScriptBase : FeatureScript
{
    #region Constants
    protected const byte START_ADDRESS = 4;
    protected const int LENGTH = 12;
    protected const int SCALE_FACTOR_LENGTH = 1;
    protected const int ENERGY_LENGTH = 6;
    protected const int POWER_LENGTH = 4;
    protected const int SCALE_FACTOR_FOR_ENERGY_START_ADDRESS = 4;
    protected const int ENERGY_START_ADDRESS = 5;
    protected const int SCALE_FACTOR_FOR_POWER_START_ADDRESS = 11;
    protected const int POWER_START_ADDRESS = 12;
    protected const string ENERGY_UNIT = "Wh";
    protected const string POWER_UNIT = "W";
    #endregion Constants

    #region Fields
    private IList<EnergyMeterValue> energyValues;
    #endregion Fields

    #region Constructor
    protected EnergyMeterScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The list exists from construction onward, so a reload or a copy works even before any
        // read has happened.
        EnergyValues = new List<EnergyMeterValue>();
    }
    #endregion Constructor

    #region Public Interface / IPublicMembers
    // Properties
    public override List<ushort> UsedMemoryBanks()
    {
        // This returns a fresh empty list on each call, so the override reports no memory banks.
        return new List<ushort>();
    }

    // Methods
    public abstract void ReadEnergy(NetworkNode node);
    internal IList<EnergyMeterValue> CopyEnergyValues()
    {
        // The snapshot is a new list holding the same EnergyMeterValue objects. A later Clear
        // during a reload leaves copies already handed out intact, but a change to an entry's
        // properties shows up in both.
        List<EnergyMeterValue> snapshot = new List<EnergyMeterValue>(EnergyValues.Count);
        snapshot.AddRange(EnergyValues);
        return snapshot;
    }
    #endregion Public Interface

    #region Protected Members
    // Properties
    protected IList<EnergyMeterValue> EnergyValues
    {
        get
        {
            return energyValues;
        }
        set
        {
            energyValues = value;
        }
    }

    // Methods
    protected abstract void RequestEnergyBank(NetworkNode node);
    protected void ReloadEnergyValues(NetworkNode node)
    {
        // The list is cleared first because ParseEnergyMessage only appends; without the clear,
        // entries from earlier reads would pile up next to the new ones.
        EnergyValues.Clear();
        RequestEnergyBank(node);
    }
    protected abstract void ParseEnergyMessage(CommunicationMessage message);
    #endregion Protected Members
}
