/*
 * Holds active-cooling settings for a network node in five DataTables inside the inherited
 * FeatureData, and routes every read and write through QueueAction as a deferred call to an
 * abstract poll or write method that a subclass implements. Each Get method clears its table and
 * then queues a poll, and the protected Add helpers append rows to those same tables. Each Set
 * method checks its ranges and throws ArgumentException before touching any state if a value is
 * out of range; otherwise it clears the table and queues a write. Message handling is left
 * entirely to subclasses.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Data;
using CommLayer;
using Utility;
using System.Runtime.CompilerServices;


internal abstract class ActiveCoolingScript : FeatureScript
{
    /// <summary>
    /// Builds every table before any Get, Set or Add call indexes it. StartPoint and MaxPoint each
    /// get two int columns (temperature, then level), while MinLevel, Resistance and Beta each get
    /// one int column named after the table itself.
    /// </summary>
    protected ActiveCoolingScript(ICommunicationManager commManager) : base(commManager)
    {
        this.FeatureData.Add(FeatureSet.ActiveCooling.StartPoint, new DataTable(FeatureSet.ActiveCooling.StartPoint)); 
        this.FeatureData[FeatureSet.ActiveCooling.StartPoint].Columns.Add(FeatureSet.ActiveCooling.FanTemp, typeof(int));
        this.FeatureData[FeatureSet.ActiveCooling.StartPoint].Columns.Add(FeatureSet.ActiveCooling.FanLevel, typeof(int));

        this.FeatureData.Add(FeatureSet.ActiveCooling.MaxPoint, new DataTable(FeatureSet.ActiveCooling.MaxPoint));
        this.FeatureData[FeatureSet.ActiveCooling.MaxPoint].Columns.Add(FeatureSet.ActiveCooling.FanTemp, typeof(int));
        this.FeatureData[FeatureSet.ActiveCooling.MaxPoint].Columns.Add(FeatureSet.ActiveCooling.FanLevel, typeof(int));

        this.FeatureData.Add(FeatureSet.ActiveCooling.MinLevel, new DataTable(FeatureSet.ActiveCooling.MinLevel));
        this.FeatureData[FeatureSet.ActiveCooling.MinLevel].Columns.Add(FeatureSet.ActiveCooling.MinLevel, typeof(int));

        this.FeatureData.Add(FeatureSet.ActiveCooling.Resistance, new DataTable(FeatureSet.ActiveCooling.Resistance));
        this.FeatureData[FeatureSet.ActiveCooling.Resistance].Columns.Add(FeatureSet.ActiveCooling.Resistance, typeof(int));

        this.FeatureData.Add(FeatureSet.ActiveCooling.Beta, new DataTable(FeatureSet.ActiveCooling.Beta));
        this.FeatureData[FeatureSet.ActiveCooling.Beta].Columns.Add(FeatureSet.ActiveCooling.Beta, typeof(int));
    }

    internal void GetStartPointData(NetworkNode node)
    {
        // Clearing before queuing means the table only holds rows appended after this request, not
        // rows left over from an earlier read.
        FeatureData[FeatureSet.ActiveCooling.StartPoint].Clear();
        QueueAction(() => this.PollStartPoint(node), FeatureSet.ActiveCooling.StartPoint, ReadWriteStatus.Read, node);
    }

    protected void AddStartPointData(int fanTemp, int fanLevel)
    {
        // The array order must match the column order set in the constructor: temperature first,
        // then level.
        this.FeatureData[FeatureSet.ActiveCooling.StartPoint].Rows.Add(new object[2]
                {
                    fanTemp,
                    fanLevel
                });
    }

    protected abstract void PollStartPoint(NetworkNode node);

    internal void GetMaxPointData(NetworkNode node)
    {
        FeatureData[FeatureSet.ActiveCooling.MaxPoint].Clear();
        QueueAction(() => this.PollMaxPoint(node), FeatureSet.ActiveCooling.MaxPoint, ReadWriteStatus.Read, node);
    }

    protected void AddMaxPointData(int fanTemp, int fanLevel)
    {
        this.FeatureData[FeatureSet.ActiveCooling.MaxPoint].Rows.Add(new object[2]
                {
                    fanTemp,
                    fanLevel
                });
    }

    protected abstract void PollMaxPoint(NetworkNode node);

    internal void GetMinLevelData(NetworkNode node)
    {
        FeatureData[FeatureSet.ActiveCooling.MinLevel].Clear();
        // The MinLevel table is paired with PollFanLevelStatus. Below, Beta is paired with
        // PollFanTemperatureBank and Resistance with PollFanLevelBank, so a subclass must fill
        // each table from the poll that is queued for it.
        QueueAction(() => this.PollFanLevelStatus(node), FeatureSet.ActiveCooling.MinLevel, ReadWriteStatus.Read, node);
    }

    protected void AddMinPointData(int fanLevel)
    {
        this.FeatureData[FeatureSet.ActiveCooling.MinLevel].Rows.Add(new object[1]
                {
                    fanLevel
                });
    }

    protected abstract void PollFanLevelStatus(NetworkNode node);

    internal void GetBetaData(NetworkNode node)
    {
        FeatureData[FeatureSet.ActiveCooling.Beta].Clear();
        QueueAction(() => this.PollFanTemperatureBank(node), FeatureSet.ActiveCooling.Beta, ReadWriteStatus.Read, node);
    }

    /// <summary>
    /// Appends one row to the single Beta column; it is the helper matching the table GetBetaData
    /// clears.
    /// </summary>
    protected void AddBetaPointData(int beta)
    {
        this.FeatureData[FeatureSet.ActiveCooling.Beta].Rows.Add(new object[1]
                {
                    beta
                });
    }

    protected abstract void PollFanTemperatureBank(NetworkNode node);

    internal void GetResistanceData(NetworkNode node)
    {
        FeatureData[FeatureSet.ActiveCooling.Resistance].Clear();
        QueueAction(() => this.PollFanLevelBank(node), FeatureSet.ActiveCooling.Resistance, ReadWriteStatus.Read, node);
    }

    protected void AddResistancePointData(int resistance)
    {
        this.FeatureData[FeatureSet.ActiveCooling.Resistance].Rows.Add(new object[1]
                {
                    resistance
                });
    }

    protected abstract void PollFanLevelBank(NetworkNode node);


    internal void SetStartPointData(int fanTemp, int fanLevel, NetworkNode node)
    {

        // Both bounds are inclusive, so SetStartPointData(200, 6) and (0, 0) pass, while (201, 4)
        // fails here and (120, 7) fails on the level check. The temperature check runs first, so
        // when both values are out of range only the temperature error is raised.
        if(fanTemp > 200 || fanTemp < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.ActiveCooling.FanTemp,"50-200"));
        }
        if (fanLevel > 6 || fanLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.ActiveCooling.FanLevel, "2-6"));
        }
        // The table is cleared only after validation, so a rejected call leaves the previous rows
        // in place. No row is added after the write in this class, so the table stays empty until
        // a later read fills it.
        FeatureData[FeatureSet.ActiveCooling.StartPoint].Clear();
        QueueAction(() => this.WriteStartPoint(fanTemp, fanLevel, node) , FeatureSet.ActiveCooling.StartPoint, ReadWriteStatus.Write, node);
     }

    /// <summary>
    /// Uses the same inclusive ranges and order of checks as SetStartPointData, applied to the
    /// MaxPoint table.
    /// </summary>
    internal void SetMaxPointData(int fanTemp, int fanLevel, NetworkNode node)
    {
        if (fanTemp > 200 || fanTemp < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.ActiveCooling.FanTemp, "50-200"));
        }
        if (fanLevel > 6 || fanLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.ActiveCooling.FanLevel, "2-6"));
        }
        FeatureData[FeatureSet.ActiveCooling.MaxPoint].Clear();
        QueueAction(() => this.WriteMaxPoint(fanTemp, fanLevel, node), FeatureSet.ActiveCooling.MaxPoint, ReadWriteStatus.Write, node);
    }
    internal void SetMinLevelData(int fanLevel, NetworkNode node)
    {
        // Only the level is checked, 0 to 6 inclusive; a value of 7 throws before the MinLevel
        // table is cleared.
        if (fanLevel > 6 || fanLevel < 0)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.ActiveCooling.FanLevel, "2-6"));
        }

        FeatureData[FeatureSet.ActiveCooling.MinLevel].Clear();
        QueueAction(() => this.WriteMinLevel(fanLevel, node), FeatureSet.ActiveCooling.MinLevel, ReadWriteStatus.Write, node);
    }


    protected abstract void WriteStartPoint(int fanTemp, int fanLevel, NetworkNode node);
    protected abstract void WriteMaxPoint(int fanTemp, int fanLevel, NetworkNode node);
    protected abstract void WriteMinLevel(int fanLevel, NetworkNode node);

    /// <summary>
    /// Subclasses decide how incoming messages are parsed, and the base class never calls these
    /// three handlers itself.
    /// </summary>
    protected abstract void ProcessMessage(CommunicationMessage message);


    protected abstract void ProcessAlternateFanMessage(CommunicationMessage message);

    protected abstract void ProcessFanMessage(CommunicationMessage message);
}
