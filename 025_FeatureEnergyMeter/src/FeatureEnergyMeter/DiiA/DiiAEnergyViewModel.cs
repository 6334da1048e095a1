using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using System.Linq;

namespace FeatureEnergyMeter.DiiA
{
    /// <summary>
    /// View model for DiiA device energy meter feature.
    /// </summary>
    public sealed class DiiAEnergyViewModel : FeatureViewModel, IEnergyMeterValues
    {

        #region Members

        IList<EnergyMeterValue> _values = new List<EnergyMeterValue>();

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="featureId">Feature id.</param>
        /// <param name="readableName">Name displayed in the application GUI.</param>
        /// <param name="featureVersion">Feature version.</param>
        /// <param name="featureIdExtension">Feature id extension.</param>
        public DiiAEnergyViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();

            SubscribeEvents();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="model">Model to be cloned.</param>
        private DiiAEnergyViewModel(DiiAEnergyViewModel model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();

            _values = new List<EnergyMeterValue>(model.Values);

            base.Copy(model);
        }

        #endregion
        #region Properties

        /// <summary>
        /// Property to access mapped Values dictionary.
        /// </summary>
        public IList<EnergyMeterValue> Values
        {
            get { return _values; }
            internal set
            {
                _values = value;

                InvokePropertyChanged("Values");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clones this instance of device.
        /// </summary>
        /// <returns>A clone of this instance.</returns>
        public override object Clone()
        {
            return new DiiAEnergyViewModel(this);
        }

        /// <summary>
        /// Compares Feature Values.
        /// </summary>
        /// <param name="other">Compared <see cref="FeatureViewModel"/> model.</param>
        /// <param name="compareEnable">Whether to compare Enable flag.</param>
        /// <param name="compareConfiguration">Whether to compare Configuration parameters.</param>
        /// <returns>True if the models' Enable and/or Configurations are equal.</returns>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return true;
        }

        /// <summary>
        /// Copies relevant, shallow data from other instance.
        /// </summary>
        /// <param name="model">Data source.</param>
        public override void Copy(FeatureViewModel model)
        {
            UnsubscribeEvents();

            base.Copy(model);

            _values = new List<EnergyMeterValue>(((DiiAEnergyViewModel)model).Values);

            SubscribeEvents();

            InvokeViewModelChanged(true);
        }

        /// <summary>
        /// Initializes parameter dictionary.
        /// </summary>
        public override void InitializeParameterDictionary()
        {
        }

        /// <summary>
        /// Returns mapped values.
        /// </summary>
        /// <returns>List of mapped values.</returns>
        public List<EnergyMeterValue> GetValues()
        {
            return Values.ToList();
        }

        #endregion

    }

}
