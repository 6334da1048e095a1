/*
 * Holds the settings of one numbered scene as a single "GroupData" container with five group
 * entries, each with a daylight enable flag, a dim level and a daylight override. Both
 * constructors build that container before any value is set, and the copy paths then hand over to
 * the base class Copy. ExtendedEquals matches only mode and scene number, while
 * EqualsViewModelFromDevice also checks enable state, version and, on request, group values.
 * ApplyDeviceDefaults fills all five groups from device defaults keyed by scene and group index.
 */
namespace FeatureActiLume.ViewModel
{
	using FeatureActiLume.ViewModelDefaults.DeviceSpecificDefaults;
	using FeatureGenerics.ViewModel;
	using System;
	using System.Collections.Generic;

	public class ActiLumeSceneViewModelData : FeatureViewModelWithFullFunctionality
	{
		/// <summary>
		/// Five groups are always allocated, but with FullFunctionality off only the first one is
		/// compared.
		/// </summary>
		protected const int NUMBER_OF_GROUPS = 5;

		/// <summary>
		/// Has no setter; only the constructors and Copy change it.
		/// </summary>
		private int _scene;

		public int Scene
		{
			get
			{
				return _scene;
			}
		}

		public ContainerParameter<ActiLumeSceneGroupData> GroupData
		{
			get
			{
				// The cast holds because InitializeParameterDictionary stores the container under
				// this key.
				return (ContainerParameter<ActiLumeSceneGroupData>)Parameters["GroupData"];
			}
		}

		public ActiLumeSceneViewModelData(string featureId, string readableName, int scene, bool fullFunctionality, int featureVersion = 1, int? featureIdExtension = null)
			: base(featureId, readableName, featureVersion, featureIdExtension)
		{
			HasEnabled = false;
			_scene = scene;
			FullFunctionality = fullFunctionality;
			// The container must exist here, since ApplyDeviceDefaults and GroupData index into it
			// directly.
			InitializeParameterDictionary();
		}

		private ActiLumeSceneViewModelData(ActiLumeSceneViewModelData model)
			: base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
		{
			_scene = model.Scene;
			FullFunctionality = model.FullFunctionality;
			InitializeParameterDictionary();
			// The parameter dictionary was built just above, so the base copy has a container to
			// fill.
			base.Copy(model);
		}

		public override object Clone()
		{
			return new ActiLumeSceneViewModelData(this);
		}

		public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
		{
			ActiLumeSceneViewModelData actiLumeSceneViewModelData = other as ActiLumeSceneViewModelData;
			if (actiLumeSceneViewModelData == null)
			{
				return false;
			}
			bool equal = base.HasEnabled == actiLumeSceneViewModelData.HasEnabled;
			equal &= Scene == actiLumeSceneViewModelData.Scene;
			// When compareEnable is false, this term is always true and enable state is ignored.
			equal &= ((!compareEnable) ? true : (FeatureEnabled == actiLumeSceneViewModelData.FeatureEnabled));
			equal &= base.FeatureVersion == actiLumeSceneViewModelData.FeatureVersion;
			equal &= FullFunctionality == actiLumeSceneViewModelData.FullFunctionality;
			if (!compareConfiguration)
			{
				return equal;
			}
			// Unequal group counts are reported as a mismatch before any group is read, and a list
			// shorter than numberOfGroups also fails, so the index loop below stays in range.
			if (GroupData.Parameters.Count != actiLumeSceneViewModelData.GroupData.Parameters.Count)
			{
				return false;
			}
			// For example, with FullFunctionality false, numberOfGroups is 1, so only group 0 is
			// compared even though five are stored.
			int numberOfGroups = (FullFunctionality ? NUMBER_OF_GROUPS : 1);
			if (GroupData.Parameters.Count < numberOfGroups)
			{
				return false;
			}
			for (int i = 0; i < numberOfGroups; i++)
			{
				ActiLumeSceneGroupData thisGroup = GroupData.Parameters[i];
				ActiLumeSceneGroupData otherGroup = actiLumeSceneViewModelData.GroupData.Parameters[i];
				equal &= thisGroup.EnableDaylight.Equals(otherGroup.EnableDaylight);
				equal &= thisGroup.DimLevel.Equals(otherGroup.DimLevel);
				equal &= thisGroup.OverrideDaylight.Equals(otherGroup.OverrideDaylight);
			}
			return equal;
		}

		public override void Copy(FeatureViewModel model)
		{
			ActiLumeSceneViewModelData actiLumeSceneViewModelData = model as ActiLumeSceneViewModelData;
			if (actiLumeSceneViewModelData == null)
			{
				throw new ArgumentException("Passed model was not a ActiLumeSceneViewModelData");
			}
			_scene = actiLumeSceneViewModelData.Scene;
			FullFunctionality = actiLumeSceneViewModelData.FullFunctionality;
			base.Copy(actiLumeSceneViewModelData);
			// Listeners are notified only after scene, mode and base values are all updated.
			InvokeViewModelChanged(false);
		}

		public override bool ExtendedEquals(FeatureViewModel other)
		{
			ActiLumeSceneViewModelData actiLumeSceneViewModelData = other as ActiLumeSceneViewModelData;
			if (actiLumeSceneViewModelData == null)
			{
				return false;
			}
			if (FullFunctionality != actiLumeSceneViewModelData.FullFunctionality)
			{
				return false;
			}
			return Scene == actiLumeSceneViewModelData.Scene;
		}

		/// <summary>
		/// Sealed because the constructors call it; calling it again replaces the whole dictionary
		/// and discards current group values.
		/// </summary>
		public sealed override void InitializeParameterDictionary()
		{
			ContainerParameter<ActiLumeSceneGroupData> containerParameter = new ContainerParameter<ActiLumeSceneGroupData>("GroupData", "");
			for (int i = 0; i < NUMBER_OF_GROUPS; i++)
			{
				containerParameter.Parameters.Add(new ActiLumeSceneGroupData());
			}
			base.Parameters = new Dictionary<string, Parameter> { 
			{
				"GroupData",
				containerParameter
			} };
		}

		internal void ApplyDeviceDefaults(IActiLumeSceneDeviceSpecificDefaults deviceDefaults)
		{
			// Reads _scene, so the scene must already be set; all five groups are written
			// regardless of FullFunctionality.
			for (int i = 0; i < NUMBER_OF_GROUPS; i++)
			{
				GroupData.Parameters[i].EnableDaylight.Value = deviceDefaults.GetEnableDaylight(_scene, i);
				GroupData.Parameters[i].DimLevel.Value = deviceDefaults.GetDimLevel(_scene, i);
				GroupData.Parameters[i].OverrideDaylight.Value = deviceDefaults.GetOverrideDaylight(_scene, i);
			}
		}
	}
}
