/*
 * Keeps the script version and a typed reference to the energy meter view model for energy meter
 * data handlers, and passes the generic view model and feature on to the shared data handler base.
 * The constructor does the cast once, so subclasses can use EnergyMeterViewModel without casting.
 */
using System;

using FeatureEnergyMeter;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;
using DeviceLayerInterface;

abstract class EnergyMeterDataHandlerBase : FeatureDataHandlerBase, IEnergyMeterDataHandler
{
    #region constructor
    protected EnergyMeterDataHandlerBase(FeatureViewModel viewModel, IFeatures feature, int scriptVersion)
        : base(viewModel, feature)
    {
        this.ScriptVersion = scriptVersion;
        // The view model must be an EnergyMeterViewModel; passing any other FeatureViewModel makes
        // this cast throw InvalidCastException.
        this.EnergyMeterViewModel = (EnergyMeterViewModel)viewModel;
    }
    #endregion
    #region events

    public event EventHandler<FeatureGenerics.ResultEventArgs> ActionDone
    {
        add { }
        remove { }
    }

    public event EventHandler<FeatureGenerics.ResultEventArgs> ResultAvailable
    {
        add { }
        remove { }
    }

    #endregion events

    #region properties
    public EnergyMeterViewModel EnergyMeterViewModel { get; private set; }
    public int ScriptVersion { get; private set; }
    #endregion

    #region public methods

    public void Read()
    {

    }

    public void Reset()
    {

    }
    #endregion
}
