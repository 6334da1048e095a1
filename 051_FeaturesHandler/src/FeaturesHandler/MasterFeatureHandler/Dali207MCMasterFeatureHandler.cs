using FeatureDali207MC;
using FeatureGenerics;
using Utility;
using CommLayerInterface;
using Languages;
using System.Collections.Generic;
using System.Linq;

namespace FeaturesHandler.MasterFeatureHandler
{
	/// <summary>
	/// This is DALI-2 07:MC Lighting devices with motion sensor master feature handler.
	/// </summary>
	/// <seealso cref="FeaturesHandler.MasterFeatureHandler.MasterFeatureHandlerBase" />
	public class Dali207MCMasterFeatureHandler : MasterFeatureHandlerBase
	{
		#region Properties

		private IFeatureInfo _dali207MCFeatureInfo;

		#endregion
		#region Interface Methods
		
		/// <summary>
		/// Gets the feature infos to handle.
		/// </summary>
		/// <param name="ignoreWrittenFeatures">if set to <c>true</c> [ignore written features].</param>
		/// <param name="ignoreSoftwareOnlyFeatures">if set to <c>true</c> [ignore software only features].</param>
		/// <returns>IEnumerable&lt;IFeatureInfo&gt;.</returns>
		protected override IEnumerable<IFeatureInfo> GetFeatureInfosToHandle(bool ignoreWrittenFeatures = false, bool ignoreSoftwareOnlyFeatures = false)
		{
			return FeatureInfos
				.Where(f => (!ignoreWrittenFeatures || !f.IsWrittenToDevice) && (!ignoreSoftwareOnlyFeatures || !f.IsSoftwareOnlyFeature) && f.Selected)
				// DALI-2 07 MC must be executed first.
				.OrderByDescending(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId);
		}

		/// <summary>
		/// Method is called when next feature info needs to be handled.
		/// </summary>
		/// <param name="feature">The feature.</param>
		protected override void HandleNextFeatureInfo(LinkedListNode<IFeatureInfo> feature)
		{
			var value = feature.Value;
			if (value == null) return;
			var featureInfo = feature.Value;
			// Dali207MCReadDone writes this feature later, so it must stay set until that read
			// finishes.
			CurrentFeatureInfoHandled = featureInfo;
			switch (Status)
			{
				case ReadWriteStatus.Busy:
					featureInfo.DataHandlerFacade.Read();
					break;
				case ReadWriteStatus.Done:
				case ReadWriteStatus.Error:
				case ReadWriteStatus.Undefined:
					// When the plain 207 feature is written and a 207 MC feature is also present,
					// the MC feature is read first if a partial write is pending, so the write
					// works on fresh MC values.
					if (featureInfo.FeatureSettings.FeatureId == FeatureSet.Dali207.FeatureId && FeatureInfos.Any(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId))
					{
						var vm = (Dali207MCViewModel)CurrentFeatureInfoHandled.ViewModel;
						if (vm.IsPartialWrite)
						{
							_dali207MCFeatureInfo = FeatureInfos.First(f => f.FeatureSettings.FeatureId == FeatureSet.Dali207MC.FeatureId);
							// Swap the ReadDone handler so that this one read continues into the
							// 207 write instead of ending the step. Dali207MCReadDone restores
							// CommunicationDone.
							_dali207MCFeatureInfo.DataHandlerFacade.ReadDone -= CommunicationDone;
							_dali207MCFeatureInfo.DataHandlerFacade.ReadDone += Dali207MCReadDone;
							_dali207MCFeatureInfo.DataHandlerFacade.Read();
						}
						else
						{
							vm.IsPartialWrite = false;
							this.WriteFeatureInfo(featureInfo);
						}
					}
					else this.WriteFeatureInfo(featureInfo);
					break;
				case ReadWriteStatus.Verifying:
					featureInfo.DataHandlerFacade.Verify();
					break;
				case ReadWriteStatus.Verified:
					featureInfo.DataHandlerFacade.Reset();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Invokes the view model changes.
		/// </summary>
		protected override void InvokeViewModelChanges()
		{
			base.InvokeViewModelChanges();
		}

		#endregion

		#region Event Handler methods

		/// <summary>
		/// Handles the completion of reading the DALI-2 07 MC feature.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="ResultEventArgs"/> instance containing the event data.</param>
		private void Dali207MCReadDone(object sender, ResultEventArgs e)
		{
			// Restore the normal handler before anything else, so a later read of the MC feature
			// ends its step as usual whether this read succeeded or failed.
			_dali207MCFeatureInfo.DataHandlerFacade.ReadDone -= Dali207MCReadDone;
			_dali207MCFeatureInfo.DataHandlerFacade.ReadDone += CommunicationDone;
			// A failed read ends the step through CommunicationDone without writing the 207
			// feature.
			if (e.Success != Success.True) CommunicationDone(this, e); // DALI-2 07 MC was not read, so do not try to write partial
			else
			{
				var vm = (Dali207MCViewModel)CurrentFeatureInfoHandled.ViewModel;
				// Clear the flag before writing, so the same feature is not routed through another
				// MC read.
				vm.IsPartialWrite = false;
				this.WriteFeatureInfo(CurrentFeatureInfoHandled); // DALI-2 07 MC was read, now write
			}
		}

		/// <summary>
		/// Writes the feature, with verification when requested.
		/// </summary>
		/// <param name="featureInfo">The feature information.</param>
		private void WriteFeatureInfo(IFeatureInfo featureInfo)
		{
            // With an Undefined status the feature is only written, even when verification is
            // requested.
            if (Status != ReadWriteStatus.Undefined && (WriteAndVerify || RecoveryExecuting)) featureInfo.DataHandlerFacade.WriteAndVerify();
			else featureInfo.DataHandlerFacade.Write();
		}

		#endregion

	}
}
