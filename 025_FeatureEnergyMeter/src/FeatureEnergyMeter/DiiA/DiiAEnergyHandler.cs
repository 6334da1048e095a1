/*
 * Connects an energy-meter script to its view model. ReadConfiguration starts a read through the
 * script, and HandleFeatureDataReceived pushes a copy of the script's current values into the view
 * model.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureEnergyMeter.DiiA;
using Utility;

namespace FeatureEnergyMeter.DiiA
{
	public class DiiAEnergyHandler : FeatureDataHandlerBase
    {
        public DiiAEnergyHandler(FeatureViewModel viewModel)
            : base(viewModel, FeatureSet.DiiAEnergyMeter)
        {
            // This is a direct cast, so passing a view model of any other type throws
            // InvalidCastException here.
            DiiAEnergyMeterViewModel = (DiiAEnergyViewModel)viewModel;
        }

        // Properties
        public DiiAEnergyViewModel DiiAEnergyMeterViewModel { get; }

        // Methods
        public override void ReadConfiguration()
        {
            EnergyMeterScriptBase diiAEnergyMeterScript = base.Script as EnergyMeterScriptBase;
            // If the script is not an EnergyMeterScriptBase, no read is started and the call does
            // nothing.
            if (diiAEnergyMeterScript != null)
            {
                ExecuteReadWriteFunction(delegate
                {
                    diiAEnergyMeterScript.ReadEnergy(ReadNode);
                }, FeatureSet.DiiAEnergyMeter.Values);
            }
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            // featureName is not used, so every notification republishes the script's whole
            // current value set as a fresh copy.
            if (!(base.Script is EnergyMeterScriptBase energyMeterScriptLocal))
            {
                return;
            }
            IList<EnergyMeterValue> values = energyMeterScriptLocal.CopyEnergyValues();
            DiiAEnergyMeterViewModel.Values = values;
        }
    }
}
