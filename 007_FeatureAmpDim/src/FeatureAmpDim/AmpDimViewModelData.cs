/*
 * Holds the amp dim feature state, which is one AmpDimValuesParameter in Parameters plus
 * MinvaluesDistance, and links it to AmpDimValidator for validation and correction. Clone goes
 * through a private copy constructor. EqualsViewModelFromDevice compares the parameters through
 * the base class, while ExtendedEquals compares only MinvaluesDistance. Copy rejects any model
 * that is not an AmpDimViewModelData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;

namespace FeatureAmpDim
{
	public class AmpDimViewModelData : FeatureViewModel
	{
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="featureId"> featureId</param>
		/// <param name="readableName"> readableName</param>
		/// <param name="featureVersion">featureVersion</param>
		/// <param name="featureIdExtension">featureIdExtension</param>
		public AmpDimViewModelData(string featureId, string readableName, int featureVersion = 1, Int32? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			// The validator is given as static method groups, so every instance shares the same
			// validation and correction logic.
			ValidateModelDelegate = AmpDimValidator.UpdateValidationStatus;
			CorrectModelDelegate = AmpDimValidator.NormalizeAmpDimValues;
			InitializeParameterDictionary();
			// A new feature starts disabled, with a minimum distance of 0.
			_enabled = false;
			MinvaluesDistance = 0;
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="model"> model</param>
		private AmpDimViewModelData(AmpDimViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			// The delegates are assigned here again because this constructor does not chain to the
			// public one.
			ValidateModelDelegate = AmpDimValidator.UpdateValidationStatus;
			CorrectModelDelegate = AmpDimValidator.NormalizeAmpDimValues;
			MinvaluesDistance = model.MinvaluesDistance;
			// The clone builds its own dictionary first. It then calls base.Copy directly rather
			// than the override, so it skips the type check and the change notification.
			InitializeParameterDictionary();
			base.Copy(model);
		}

		/// <summary>
		/// Values Parameter
		/// </summary>
		public AmpDimValuesParameter Values
		{
			get
			{
				return (AmpDimValuesParameter)Parameters[StringResources.GetString(7724)];
			}
		}

		public int MinvaluesDistance
		{
			get;
			set;
		}


		#endregion

		#region Overrides for Clone Method

		/// <summary>
		/// Clone
		/// </summary>
		/// <returns>Return a cloned Object</returns>
		public override object Clone()
		{
			return new AmpDimViewModelData(this);
		}

		#endregion

		#region Overrides for Equals Methods

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			// A null or a view model of another type gives false. MinvaluesDistance is not part of
			// this comparison.
			var castedOther = other as AmpDimViewModelData;
			if (castedOther == null)
				return false;

			return base.EqualsWithParams(other, compareEnable, compareConfiguration);
		}

		#endregion

		#region Overrides for Copy Method

		/// <summary>
		/// Copy
		/// </summary>
		/// <param name="model"></param>
		public override void Copy(FeatureViewModel model)
		{
			var castedModel = model as AmpDimViewModelData;
			// Null or a wrong type throws here, before any field changes.
			if (castedModel == null) { throw new ArgumentException(StringResources.GetString(7737)); }
			// Set before base.Copy, so the distance is already in place when the copy and the
			// notification run.
			MinvaluesDistance = castedModel.MinvaluesDistance;
			base.Copy(model);
			InvokeViewModelChanged(false);
		}

		#endregion

		/// <summary>
		/// Equals
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public override bool ExtendedEquals(FeatureViewModel other)
		{
			var castedOther = other as AmpDimViewModelData;
			if (castedOther == null)
				return false;
			// Only the distance is compared here; parameter values are checked through
			// EqualsWithParams.
			return (MinvaluesDistance == castedOther.MinvaluesDistance);
		}
		#region Overrides for Initialize Method for the Parameter Dictionary

		/// <summary>
		/// Initialize Parameter Dictionary
		/// </summary>
		public sealed override void InitializeParameterDictionary()
		{
			// Replaces the whole dictionary with one entry. The method is sealed, so this
			// constructor call cannot reach an override in a class whose fields are not yet set.
			this.Parameters = new Dictionary<string, Parameter>
			{
				{StringResources.GetString(7765), new AmpDimValuesParameter()},
			}; 
		}

		#endregion
	}
}
