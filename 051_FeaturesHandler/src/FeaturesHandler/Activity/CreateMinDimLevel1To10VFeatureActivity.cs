/*
 * Builds a minimum-dim-level record for the one-to-ten-volt feature from the requested light
 * level, and pushes it into each component feature that carries that feature. RunActivity first
 * checks preconditions on the write device. It then asks GetMinDimLevel1To10FeatureSetter for a
 * FeatureData holding three single-row tables (enabled true, the level, dim-to-off false), stamped
 * with the write device's own feature version, and hands that one object to each matching
 * feature's data handler. On a failure it stores a step name and error code in the shared activity
 * content and finishes unsuccessfully. On success it logs both devices plus one feature-comparison
 * line, then signals done.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DeviceLayerInterface;
using FeatureDynadimmerDualChannel;
using FeatureGenerics.DataHandler;
using FeaturesHandler.MasterFeatureHandler;
using Utility;

namespace FeaturesHandler.Activity
{
    public class CreateMinDimLevel1To10VFeatureActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Shared content that holds the requested level, the read and write devices and the
        /// per-component features, and that receives step and error messages.
        /// </summary>
        private readonly ICreateMinDimLevel1To10VFeatureActivityContent _activityContent;

        public CreateMinDimLevel1To10VFeatureActivity(ICreateMinDimLevel1To10VFeatureActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }



        public override string Name
        {
            get { return Strings.LocalizedText04; }
        }

        /// <summary>
        /// Puts the content's current step back at ReadSettingsFromDevice.
        /// </summary>
        protected override void ResetActivity()
        {
            _activityContent.SetCurrentStep(Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), CreateMinDimLevel1To10VFeatureActivityStep.ReadSettingsFromDevice));
        }

        protected override void RunActivity()
        {
            // No requested level counts as success: nothing is written and no log event is raised.
            if (!_activityContent.LightLevelToWrite.HasValue)
            {
                base.InvokeDone(new ActivitiesInterface.SuccessPurpose());
                return;
            }

            // The write device must still list the feature, because its version is read further
            // down and the Find there would return null without this check.
            if (!_activityContent.WriteDevice.Features.Exists(f => f.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId))
            {
                _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), CreateMinDimLevel1To10VFeatureActivityStep.ValidateSettings), CreateMinDimLevel1To10VFeatureActivityErrorCode.WriteDeviceHasNOLongerMinDimLevel1To10Voltage.ToString());
                this.FinishAsUnsuccessful();

                return;
            }

            // A write device that also carries the controls-interface-selection feature ends the
            // activity unsuccessfully, passing the one-to-ten-volt feature's long name as the
            // message parameter.
            if (_activityContent.WriteDevice.Features.Exists(f => f.FeatureId == FeatureSet.ControlsInterfaceSelection.FeatureId))
            {
                _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), CreateMinDimLevel1To10VFeatureActivityStep.ValidateSettings), CreateMinDimLevel1To10VFeatureActivityErrorCode.WriteDeviceMissesFeature.ToString(),
                    new object[] {CreateMinDimLevel1To10VFeatureActivityErrorCode.WriteDeviceMissesFeature, FeatureSet.MinDimLevelOneToTenVolt.LongName});
                this.FinishAsUnsuccessful();

                return;
            }

            var errorMessages = new List<string>();
            // The record uses the write device's version of this feature, not the version stored
            // in each component feature.
            var featureVersion = _activityContent.WriteDevice.Features.Find(f => f.FeatureId == FeatureSet.MinDimLevelOneToTenVolt.FeatureId).FeatureVersion;
            var featureData = GetMinDimLevel1To10FeatureSetter(featureVersion);
            var messageAdded = false;

            // Each component's feature lists are flattened. SingleOrDefault throws if one
            // component holds the feature more than once, and components without it yield null and
            // are skipped.
            foreach (var componentFeature in _activityContent.DeviceFeatures)
            {
                IFeatureInfo featureToWrite = componentFeature.Value.SelectMany(f => f.FeatureInfos).SingleOrDefault(f => f.FeatureSettings.FeatureId.Equals(FeatureSet.MinDimLevelOneToTenVolt.FeatureId));

                if(featureToWrite != null)
                {
                    // Only the first match is described in the log text, even when several
                    // components are written.
                    if (!messageAdded)
                    {
                        errorMessages.Add(string.Format("FeatureId: {0}, FeatureIdExtension: {1}, FeatureVersion: {2}", featureData.FeatureId, featureData.FeatureIdExtension, featureData.FeatureVersion) + string.Format("-> FeatureToWrite: FeatureId: {0}, FeatureIdExtension: {1}, FeatureVersion: {2}", featureToWrite.FeatureSettings.FeatureId, featureToWrite.FeatureSettings.FeatureIdExtension, featureToWrite.FeatureSettings.FeatureVersion));
                        messageAdded = true;
                    }

                    // The same FeatureData instance goes to every match. The first rejected set
                    // stops the loop, so components earlier in the enumeration keep the new values
                    // while later ones are left untouched.
                    if (!featureToWrite.DataHandlerFacade.SetFeatureData(featureData, true))
                    {
                        _activityContent.StepAndGuiMessageParams = new Tuple<string, string, object[]>(Enum.GetName(typeof(CreateMinDimLevel1To10VFeatureActivityStep), CreateMinDimLevel1To10VFeatureActivityStep.ValidateSettings),
                            CreateMinDimLevel1To10VFeatureActivityErrorCode.FailedToSetMinDimLevel1To10Voltage.ToString(), new object[] {
                            CreateMinDimLevel1To10VFeatureActivityErrorCode.FailedToSetMinDimLevel1To10Voltage,
                            FeatureSet.MinDimLevelOneToTenVolt.LongName});

                        base.FinishAsUnsuccessful();

                        return;
                    }
                }
            }

            // Logged at Info level. ErrorMessages here holds the feature-comparison text and is
            // empty when no component held the feature.
            base.InvokeLoggableEvent(string.Format("ReadDevice: {0}",_activityContent.ReadDevice) + string.Format("WriteDevice: {0}",_activityContent.WriteDevice) + "ErrorMessages: " + string.Join("_", errorMessages.ToArray()), ActivitiesInterface.LoggableEventArgs.Levels.Info, ActivitiesInterface.LoggableEventArgs.Type.Activity); 
            base.InvokeDone(new ActivitiesInterface.SuccessPurpose());
        }

        /// <summary>
        /// Example: LightLevelToWrite 20 with feature version 2 gives a record with a null id
        /// extension, version 2 and items Enabled=true, MinDimLevel=20 and EnabledDimToOff=false,
        /// each a one-column, one-row DataTable named after its item.
        /// </summary>
        private FeatureData GetMinDimLevel1To10FeatureSetter(int featureVersion)
        {
            var featureData = new FeatureData(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, null, featureVersion);

            var dtEnabled = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.Enabled);
            dtEnabled.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.Enabled, typeof(bool));
            dtEnabled.Rows.Add(true);

            var dtMinDimLevel = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel);
            dtMinDimLevel.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel, typeof(int));
            // The nullable level goes in as the row value; RunActivity calls this only after
            // confirming it has a value.
            dtMinDimLevel.Rows.Add(_activityContent.LightLevelToWrite);

            var dtEnableDimToOff = new DataTable(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff);
            dtEnableDimToOff.Columns.Add(FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff, typeof(bool));
            dtEnableDimToOff.Rows.Add(false);

            var enabled = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.Enabled,
                FeatureData = dtEnabled
            };
            featureData.ItemData.Add(enabled.ItemName, enabled);

            var minDimLevel = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.MinDimLevel,
                FeatureData = dtMinDimLevel
            };
            featureData.ItemData.Add(minDimLevel.ItemName, minDimLevel);

            var enableDimToOff = new FeatureItemData
            {
                ItemName = FeatureSet.MinDimLevelOneToTenVolt.EnabledDimToOff,
                FeatureData = dtEnableDimToOff
            };
            featureData.ItemData.Add(enableDimToOff.ItemName, enableDimToOff);

            return featureData;
        }

    }
}
