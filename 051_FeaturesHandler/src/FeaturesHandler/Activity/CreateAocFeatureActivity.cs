/*
 * Writes an AOC feature, made of an Enabled flag set to true and the value from the activity
 * content, into each feature handler that carries AOC info. RunActivity reads its input and
 * devices from the shared content object. On failure it writes step and message tuples back to
 * that object for the GUI, and it never throws an error of its own. A missing value ends as
 * success with nothing written. A write device that already has AOC ends as unsuccessful. After a
 * full write, an info event is logged and Done is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using DeviceLayerInterface;
using Languages;
using Utility;

namespace FeaturesHandler.Activity
{
    using DataHandler = FeatureGenerics.DataHandler;

    public class CreateAocFeatureActivity : ActivitiesInterface.Activity
    {
        private readonly ICreateAocFeatureActivityContent _activityContent;

        public CreateAocFeatureActivity(ICreateAocFeatureActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        public override string Name{get { return Strings.LocalizedText03; }}

        protected override void ResetActivity()
        {
            // Reset always returns the step to CreateFeatureData, stored as the enum member's name
            // string rather than the enum value.
            _activityContent.SetCurrentStep(
                Enum.GetName(
                    typeof(CreateAocFeatureActivityStep),
                    CreateAocFeatureActivityStep.CreateFeatureData));
        }

        protected override void RunActivity()
        {
            // A null value means there is nothing to create, so this counts as success rather than
            // failure.
            if (_activityContent.AocValueToWrite == null)
            {
                base.InvokeDone(new SuccessPurpose());
                return;
            }

            // This refuses to add AOC to a write device that already lists it. The step name and
            // the GUI text are stored before finishing unsuccessfully.
            if (_activityContent.WriteDevice.Features.Exists(x => x.FeatureId == FeatureSet.Aoc.FeatureId))
            {
                _activityContent.StepAndGuiMessage =
                    new Tuple<string, string>(
                        Enum.GetName(
                            typeof(CreateAocFeatureActivityStep),
                            CreateAocFeatureActivityStep.FeatureAlreadyExistInWriteDevice),
                        Strings.The_device_that_was_to_receive_the_write_attempt_already_has_the_feature_AOC);
                base.FinishAsUnsuccessful();
                return;
            }

            // The list receives at most one entry, a header naming the write device and feature,
            // and the flag guards that. The header is added before the first write attempt.
            var problemList = new List<string>();
            var issueIndicatorSet = false;

            // One FeatureData instance is built once and passed to every matching handler.
            var featureData = CreateAocFeatureDataStructure();

            foreach (var featureHandler in
                _activityContent.DeviceFeatures.SelectMany(
                    f => f.Value))
            {
                // SingleOrDefault expects zero or one AOC entry per handler and throws if there
                // are more. Handlers with none are skipped.
                var masterHandler = featureHandler.FeatureInfos.SingleOrDefault(x => x.FeatureSettings.FeatureId.Equals(FeatureSet.Aoc.FeatureId));

                if (masterHandler == null)
                    continue;

                if (!issueIndicatorSet)
                {
                    problemList.Add(string.Format(Strings.Could_not_write__0_to_device, _activityContent.WriteDevice.ToString()) +
                    string.Format(Strings.Using_feature__0___1___2___from_the_write_device, featureData.FeatureId, featureData.FeatureIdExtension, featureData.FeatureVersion));

                    issueIndicatorSet = true;
                }

                // The first failed set stops the loop. Handlers earlier in the enumeration keep
                // the data already set on them.
                if (!masterHandler.DataHandlerFacade.SetFeatureData(featureData, true))
                {
                    _activityContent.StepAndGuiMessageParams =
                        new Tuple<string, string,object[]>(
                            Enum.GetName(
                                typeof(CreateAocFeatureActivityStep),
                                CreateAocFeatureActivityStep.CreateFeatureData),
                        Strings.Feature__0__ID__0_1_0_could_not_set_new_feature_data_1_2,
                        new object[]{FeatureSet.Aoc.FeatureId, FeatureSet.Aoc.LongName});

                    base.FinishAsUnsuccessful();
                    return;
                }
            }

            // If no handler had AOC, the problem list is empty, and the message ends at the
            // "following error" line with nothing after it.
            InvokeLoggableEvent(string.Format(Strings.Device__0__did_not_have_AOC_and_Enable_and_Value, _activityContent.ReadDevice) +
                                string.Format(Strings.Device__0__have_been_altered_to_have_it, _activityContent.WriteDevice) +
                                $"{Strings.Following_error_also_occurred}:{Environment.NewLine}" +
                                string.Join(Environment.NewLine, problemList.ToArray()), LoggableEventArgs.Levels.Info);

            base.InvokeDone(new SuccessPurpose());
        }

        /// <summary>
        /// Each item is a one-column, one-row DataTable named after the item. They are keyed by
        /// ItemName, so Enabled and Value must have distinct names or Add throws. The extension is
        /// null and the version is 1.
        /// </summary>
        private DataHandler.FeatureData CreateAocFeatureDataStructure()
        {
            var enabledDataTable = new System.Data.DataTable(FeatureSet.Aoc.Enabled);
            enabledDataTable.Columns.Add(FeatureSet.Aoc.Enabled, typeof(bool));
            enabledDataTable.Rows.Add(true);

            var enabledData = new DataHandler.FeatureItemData
                              {
                                  ItemName = FeatureSet.Aoc.Enabled,
                                  FeatureData = enabledDataTable
                              };

            var aocValueDataTable = new System.Data.DataTable(FeatureSet.Aoc.Value);
            aocValueDataTable.Columns.Add(FeatureSet.Aoc.Value, typeof (int));
            // The value is non-null here only because RunActivity returns earlier on null. It
            // fills an int column.
            aocValueDataTable.Rows.Add(_activityContent.AocValueToWrite);

            var aocValueData = new DataHandler.FeatureItemData
                               {
                                   ItemName = FeatureSet.Aoc.Value,
                                   FeatureData = aocValueDataTable
                               };

            var featureData =
                new DataHandler.FeatureData(FeatureSet.Aoc.FeatureId, null, 1);

            featureData.ItemData.Add(enabledData.ItemName, enabledData);
            featureData.ItemData.Add(aocValueData.ItemName, aocValueData);

            return featureData;
        }
    }
}
