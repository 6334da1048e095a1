using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureControlsInterfaceSelection;
using FeatureGenerics.Scripts;
using NetworkLayout;

/// <summary>
/// Base script for the ControlsInterfaceSelection feature.
/// Holds the feature data tables for the selected interface.
/// </summary>
abstract internal class InterfaceFeatureBase : FeatureScript
{

    #region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="commManager"> The communication manager responsible for the network this feature will run on. </param>
    internal InterfaceFeatureBase(ICommunicationManager commManager) : base(commManager)
    {
        // The Values table starts as null, so code reading it before something replaces the entry
        // must expect null.
        DataTable values = null;
        DataTable selectedInterface = new DataTable();
        // The single column is typed as Interfaces, so every row holds exactly one enum value.
        selectedInterface.Columns.Add(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, typeof (Interfaces));
        FeatureData.Add(Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface, selectedInterface);
        FeatureData.Add(Utility.FeatureSet.ControlsInterfaceSelection.Values, values);
    }

    /// <summary>
    /// Adds a row holding the given selected interface to the feature data
    /// </summary>
    protected void AddSelectedInterfaceRow(Interfaces selectedInterface)
    {
        // Rows accumulate here; callers clear the table first so a refresh does not leave earlier
        // selections behind.
        FeatureData[Utility.FeatureSet.ControlsInterfaceSelection.SelectedInterface].Rows.Add(new object[] { selectedInterface });
    }

    #endregion
    
}
