using FeatureMtpIndoor.Outdoor;
using System.Data;
using Utility;

/// <inheritdoc />
internal partial class MtpOutdoorDataHandler
{
    /// <summary>
    /// Builds a table for <see cref="FeatureSet.MtpOutdoor.SelectedResistance"/>.
    /// </summary>
    public DataTable BuildResistanceTable()
    {
        var table = new DataTable();
        
        table.Columns.Add(FeatureSet.MtpOutdoor.SelectedResistance, typeof(int));
        
        // Casts Model to the view model type, unlike the other builders, which use the data type
        // or the base model.
        var row = table.Rows.Add(((MTPOutdoorViewModel)Model).SelectedResistance.Value);
        
        return table;
    }

    /// <summary>
    /// Builds a table for <see cref="FeatureSet.MtpOutdoor.Values"/>.
    /// </summary>
    private DataTable BuildValuesTable()
    {
        var table = new DataTable();

        // Column order must match the argument order in BuildRows, since rows are added by
        // position.
        table.Columns.Add(MTPOutdoorParameters.DimLevel, typeof(int));
        table.Columns.Add(MTPOutdoorParameters.TempStartDim, typeof(int));
        table.Columns.Add(MTPOutdoorParameters.TempStopDim, typeof(int));

        BuildRows(table);

        return table;
    }

    /// <summary>
    /// Builds a table for <see cref="FeatureSet.MtpOutdoor.Enabled"/>.
    /// </summary>
    public DataTable BuildEnabledTable()
    {
        var table = new DataTable();

        table.Columns.Add(FeatureSet.MtpOutdoor.Enabled, typeof(bool));

        var row = table.Rows.Add(Model.FeatureEnabled);

        return table;
    }

    /// <summary>
    /// Adds a single row with the schedule values to the specified table.
    /// </summary>
    private void BuildRows(DataTable table)
    {
        // Values are passed in the column order of BuildValuesTable: dim level, start temperature,
        // stop temperature.
        table.Rows.Add(MTPOutdoorModel.Schedule.DimLevel.Value, MTPOutdoorModel.Schedule.TempStartDim.Value, MTPOutdoorModel.Schedule.TempStopDim.Value);
    }
}
