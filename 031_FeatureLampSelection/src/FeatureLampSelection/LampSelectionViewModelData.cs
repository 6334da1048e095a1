/*
 * Holds the lamp-selection feature state as two named dictionary parameters: a container of
 * sixteen LampSelection entries and an integer selected index. Each constructor builds the
 * dictionary before any typed property is read, because both properties cast entries looked up by
 * name. Validity combines the base check with every lamp's check. Device comparison matches the
 * selected index and the lamp Ids.
 */
using System.Collections.Generic;
using System.Linq;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Validator;
namespace FeatureLampSelection;
public class LampSelectionViewModelData : FeatureViewModel
{
	public ContainerParameter<LampSelection> SelectableLamps => (ContainerParameter<LampSelection>)base.Parameters[FeatureLampSelectionParameterNames.SelectableLamps];

	public Parameter<int> SelectedLampIndex => (Parameter<int>)base.Parameters[FeatureLampSelectionParameterNames.SelectedLampIndex];

	public override bool IsValid
	{
		get
		{
			bool isValid = base.IsValid;
			// One invalid lamp makes the whole model invalid.
			foreach (LampSelection parameter in ((ContainerParameter<LampSelection>)base.Parameters[FeatureLampSelectionParameterNames.SelectableLamps]).Parameters)
			{
				isValid &= parameter.IsValid;
			}
			return isValid;
		}
	}

	public LampSelectionViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
		: base(featureId, readableName, featureVersion, featureIdExtension)
	{
		base.ValidateModelDelegate = LampSelectionModelValidator.ValidateViewModel;
		base.CorrectModelDelegate = LampSelectionModelValidator.ValidateViewModelAlternate;
		// This must run before the next lines, which read the dictionary; with 16 lamps Max
		// becomes 15, so the index range is 0 to 15.
		InitializeParameterDictionary();
		SelectedLampIndex.Max = SelectableLamps.Parameters.Count - 1;
		SelectedLampIndex.Min = 0;
		SelectedLampIndex.Value = 0;
	}

	private LampSelectionViewModelData(LampSelectionViewModelData model)
		: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
	{
		base.ValidateModelDelegate = LampSelectionModelValidator.ValidateViewModel;
		base.CorrectModelDelegate = LampSelectionModelValidator.ValidateViewModelAlternate;
		InitializeParameterDictionary();
		// Runs after InitializeParameterDictionary, so the values are copied into a freshly built
		// sixteen-lamp dictionary.
		base.Copy(model);
	}

	public override object Clone()
	{
		return new LampSelectionViewModelData(this);
	}

	public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
	{
		// Null or any other type is never equal.
		if (!(other is LampSelectionViewModelData lampSelectionViewModelData))
		{
			return false;
		}
		bool isEqual = true;
		if (compareEnable)
		{
			isEqual &= base.HasEnabled == lampSelectionViewModelData.HasEnabled;
			isEqual &= base.FeatureVersion == lampSelectionViewModelData.FeatureVersion;
		}
		if (compareConfiguration)
		{
			isEqual &= SelectedLampIndex.Value == lampSelectionViewModelData.SelectedLampIndex.Value;
			foreach (LampSelection parameter in SelectableLamps.Parameters)
			{
				// Only checks that each local Id occurs somewhere on the other side, ignoring
				// order and extra entries: local Ids {1,1} against {1,2} count as equal. With both
				// flags false, the result is true.
				isEqual &= lampSelectionViewModelData.SelectableLamps.Parameters.Any((LampSelection x) => x.Id.Value == parameter.Id.Value);
			}
		}
		return isEqual;
	}

	public override void Copy(FeatureViewModel model)
	{
		base.Copy(model);
		base.InvokeViewModelChanged(false);
	}

	public sealed override void InitializeParameterDictionary()
	{
		ContainerParameter<LampSelection> containerParameter = new ContainerParameter<LampSelection>(FeatureLampSelectionParameterNames.SelectableLamps, Strings.WarningText);
		// Replaces the whole Parameters dictionary and discards earlier values; the container
		// always starts with exactly sixteen default LampSelection entries.
		for (int i = 0; i < 16; i++)
		{
			containerParameter.Parameters.Add(new LampSelection());
		}
		base.Parameters = new Dictionary<string, Parameter>
		{
			{
				FeatureLampSelectionParameterNames.SelectableLamps,
				containerParameter
			},
			{
				FeatureLampSelectionParameterNames.SelectedLampIndex,
				new Parameter<int>(FeatureLampSelectionParameterNames.SelectedLampIndex, Strings.TitleText, false, 4422uL, false)
			}
		};
	}
}
