using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
using System;
using System.Collections.Generic;
using Utility;
namespace FeatureDtlLock
{
	/// <summary>
	/// View model data class for DTL Lock. This class holds the DTL Lock
	/// values and the editable name value pairs that represents the DCF file values.
	/// </summary>
	public class DtlLockViewModelData : FeatureViewModel
	{
		/// <summary>
		/// The lock flag is stored as a bool parameter; the device byte value 1 is mapped onto it
		/// elsewhere.
		/// </summary>
		private const byte ENABLE_DTL_LOCK_VALUE = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:FeatureDtlLock.DtlLockViewModelData" /> class.
		/// </summary>
		/// <param name="featureId">The feature identifier.</param>
		/// <param name="readableName">The short descriptive name that is displayed in the UI.</param>
		/// <param name="featureVersion">The version of the feature</param>
		/// <param name="featureIdExtension">The extension to the feature id. This is used for having two instances of the same feature</param>
		public DtlLockViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// The dictionary must exist before the defaults run, because InitializeEnabledDefaults
			// reads the Enabled parameter from it.
			this.InitializeParameterDictionary();
			this.InitializeEnabledDefaults();

			base.ValidateModelDelegate = new ViewModelValidator.ValidateModel(ValidationHandlers.ValidateDtlLockModel);
			base.CorrectModelDelegate = new ViewModelValidator.CorrectModel(ValidationHandlers.ValidateDtlLockViewModel);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:FeatureDtlLock.DtlLockViewModelData" /> class.
		/// </summary>
		/// <param name="model">The model to copy the values from.</param>
		private DtlLockViewModelData(DtlLockViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			// The clone copies the enable value from the source, not the defaults, and then lets
			// the base copy the remaining state.
			base.ValidateModelDelegate = new ViewModelValidator.ValidateModel(ValidationHandlers.ValidateDtlLockModel);
			base.CorrectModelDelegate = new ViewModelValidator.CorrectModel(ValidationHandlers.ValidateDtlLockViewModel);
			this.InitializeParameterDictionary();
			this.FeatureEnabled = model.EnableDtlLockValue.Value;
			base.Copy(model);
		}

		/// <summary>
		/// Gets the enable DTL Lock parameter.
		/// </summary>
		/// <value>
		/// The enable DTL Lock parameter.
		/// </value>
		public Parameter<bool> EnableDtlLockValue
		{
			get
			{
				// Throws if the dictionary lacks the Enabled key or holds a different Parameter
				// type under it.
				return (Parameter<bool>)base.Parameters[FeatureSet.DtlLock.Enabled];
			}
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>
		/// DTL Lock View Model
		/// </returns>
		public override object Clone()
		{
			return new DtlLockViewModelData(this);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the DTL Lock feature is enabled.
		/// </summary>
		/// <value>
		///   <c>true</c> if the enable DTL Lock parameter is TRUE; otherwise, <c>false</c>.
		/// </value>
		public override bool FeatureEnabled
		{
			get
			{
				return base.FeatureEnabled;
			}
			set
			{
				base.FeatureEnabled = value;
				// Keep the Enabled parameter matching the base flag, and only assign it when it
				// differs so no extra change is raised.
				bool enabled = this.FeatureEnabled;
				if (this.EnableDtlLockValue.Value != enabled)
				{
					this.EnableDtlLockValue.Value = enabled;
				}
			}
		}

		/// <summary>
		/// Copies the specified model.
		/// </summary>
		/// <param name="model">The model to copy from.</param>
		/// <exception cref="System.ArgumentException"> Model is not a DTL Lock view model</exception>
		public override void Copy(FeatureViewModel model)
		{
			// Null fails the type test, so null and foreign models both raise ArgumentException.
			if (model is DtlLockViewModelData && model != null)
			{
				base.Copy(model);
				// The change event fires before FeatureEnabled is copied, so handlers may still
				// see the old enable value.
				base.InvokeViewModelChanged(false);
				this.FeatureEnabled = ((DtlLockViewModelData)model).EnableDtlLockValue.Value;
				return;
			}
			throw new ArgumentException("Model is not DtlLockViewModel");
		}

		/// <summary>
		/// Determines whether DTL Lock view model contents are the same as the given instance's contents.
		/// Used to determine if a local DTL Lock view model is in-sync with a DTL Lock view model contained in a dcf file.
		/// </summary>
		/// <param name="other">The other instance.</param>
		/// <param name="compareEnable">if set to <c>true</c>, the enable value is compared.</param>
		/// <param name="compareConfiguration">if set to <c>true</c>, the configuration values are compared.</param>
		/// <returns>
		///   <c>true</c> if the contents of the current instance are the same as the contents of the given instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			DtlLockViewModelData dtlLockViewModelData = other as DtlLockViewModelData;
			if (dtlLockViewModelData == null)
			{
				return false;
			}

			// Matching enable values end the comparison early; in every other case the base
			// parameter comparison decides.
			if (compareConfiguration)
			{
				if (dtlLockViewModelData.EnableDtlLockValue.Value == this.EnableDtlLockValue.Value)
				{
					return true;
				}
			}
			return base.EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		/// <summary>
		/// Initializes the parameter dictionary.
		/// </summary>
		public sealed override void InitializeParameterDictionary()
		{
			// Replaces any existing dictionary, so earlier parameter instances and their values
			// are discarded.
			base.Parameters = new Dictionary<string, Parameter>
			{
				{
					FeatureSet.DtlLock.Enabled,
					new Parameter<bool>(FeatureSet.DtlLock.Enabled, Strings.EnabledDisplayName, true, 5, false)}
			};
		}

		private void InitializeEnabledDefaults()
		{
			// A new model starts enabled with the parameter at true, within the range false to
			// true.
			this._enabled = true;

			Parameter<bool>[] tmpParams = new Parameter<bool>[] { (Parameter<bool>)this.Parameters[FeatureSet.DtlLock.Enabled] };
			tmpParams[0].Max = true;
			tmpParams[0].Value = true;
			tmpParams[0].Min = false;

		}
	}
}
