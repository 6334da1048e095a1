/*
 * Moves TunableWhite settings between a strongly typed view model and three other forms: named
 * single-row DataTables inside a FeatureData file container, big-endian byte payloads queued on
 * the device script, and tables the script returns after a read. SetFeatureData converts incoming
 * file data to the model's feature version and copies each item into a clone of the current model
 * with events suspended; GetFeatureData builds the same items back from the model.
 * ReadConfiguration and WriteConfiguration queue script commands by name, and
 * HandleFeatureDataReceived later routes each finished command name to a converter that fills the
 * temporary model rather than the live one. UpdateLimits and ConvertDutyCycleData are shared by
 * the file and device paths, and both depend on values being set first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenericStrings = FeatureGenerics.FeatureGenericStrings;
using FeatureSet = Utility.FeatureSet;
using Conversion = Utility.Conversion;

namespace FeatureTunableWhite
{
    /// <summary>
    /// Implementation of the data handler for the TunableWhite feature.
    /// </summary>
    internal class TunableWhiteDataHandler2 : FeatureDataHandlerBase, IFileDataHandler
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TunableWhiteDataHandler2" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public TunableWhiteDataHandler2(FeatureViewModel viewModel)
            : base(viewModel, FeatureSet.TunableWhite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the view model data for the TunableWhite feature.
        /// </summary>
        /// <remarks>
        /// Provides strongly typed access to the Model property.
        /// </remarks>
        /// <value>The view model data.</value>
        private TunableWhiteViewModelData vm => (TunableWhiteViewModelData)Model;

        /// <summary>
        /// Gets the temporary model for the TunableWhite feature.
        /// </summary>
        /// <value>The temporary model.</value>
        private TunableWhiteViewModelData tempVm => (TunableWhiteViewModelData)TempModel;

        /// <summary>
        /// Gets the view model data for the TunableWhite feature without DALI 209S/210S devices.
        /// </summary>
        /// <remarks>
        /// Provides strongly typed access to the Model property.
        /// </remarks>
        /// <value>The view model data.</value>
        private TunableWhiteWithoutDALI209ViewModelData vmWithoutDali209 => (TunableWhiteWithoutDALI209ViewModelData)Model;

        /// <summary>
        /// Gets the temporary model for the TunableWhite feature.
        /// </summary>
        /// <value>The temporary model.</value>
        private TunableWhiteWithoutDALI209ViewModelData tempVmWithoutDali209 => (TunableWhiteWithoutDALI209ViewModelData)TempModel;

        #endregion

        #region IFileDataHandler

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.IFeatureDataHandler.IsDataValidForSaving" />.
        /// </summary>
        public bool IsDataValidForSaving()
        {
            // Validity is whatever the model's IsValid reports; this handler adds no checks of its
            // own before saving.
            return Model.IsValid;
        }

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.IFileDataHandler.SetFeatureData(FeatureGenerics.DataHandler.FeatureData,bool,bool)" />.
        /// </summary>
        public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
            // The clone is taken before any conversion, so the live model is never written here;
            // on a failed conversion the clone is simply dropped.
            var clone = (TunableWhiteViewModelData)vm.Clone();

            // Convert migrates the data toward the model's version; a false return means an error
            // message has already been raised, and the caller gets null instead of a model.
            if (!Convert(data, Model.FeatureVersion))
            {
                return null;
            }

            // Without configuration loading, the clone keeps the current model values and is only
            // revalidated below.
            if (allowLoadingConfiguration)
            {
                // Events stay suspended while fields are set one by one, so listeners never see a
                // half-loaded clone; they resume only after the limits are recomputed. Each lookup
                // in this block assumes the item exists and its table has at least one row.
                clone.SuspendEvents();

                var configurationMethodItem = data.ItemData[FeatureSet.TunableWhite.ConfigurationMethod];
                // Each item is a one-row table whose single column carries the item's name. The
                // cast unboxes the cell, so it must hold exactly a byte; a boxed value of any
                // other numeric type throws InvalidCastException.
                clone.ConfigurationMethod.Value = (byte)configurationMethodItem.FeatureData.Rows[0][FeatureSet.TunableWhite.ConfigurationMethod];

                var coolXItem = data.ItemData[FeatureSet.TunableWhite.CoolX];
                clone.CoolX.Value = (ushort)coolXItem.FeatureData.Rows[0][FeatureSet.TunableWhite.CoolX];

                var coolYItem = data.ItemData[FeatureSet.TunableWhite.CoolY];
                clone.CoolY.Value = (ushort)coolYItem.FeatureData.Rows[0][FeatureSet.TunableWhite.CoolY];

                var tcPhysicalCoolestItem = data.ItemData[FeatureSet.TunableWhite.TcPhysicalCoolest];
                // The double cast first unboxes the stored ushort, matching the column type
                // GetFeatureData writes, and then widens it to the model's int. For example, a
                // stored 6500 becomes int 6500, while a direct (int) cast on the boxed ushort
                // would throw.
                clone.TcPhysicalCoolest.Value = (int)(ushort)tcPhysicalCoolestItem.FeatureData.Rows[0][FeatureSet.TunableWhite.TcPhysicalCoolest];

                var coolRatedLmItem = data.ItemData[FeatureSet.TunableWhite.CoolRatedLm];
                clone.CoolRatedLm.Value = (int)(ushort)coolRatedLmItem.FeatureData.Rows[0][FeatureSet.TunableWhite.CoolRatedLm];

                var coolRatedCurrentItem = data.ItemData[FeatureSet.TunableWhite.CoolRatedCurrent];
                clone.CoolRatedCurrent.Value = (int)(ushort)coolRatedCurrentItem.FeatureData.Rows[0][FeatureSet.TunableWhite.CoolRatedCurrent];

                var warmXItem = data.ItemData[FeatureSet.TunableWhite.WarmX];
                clone.WarmX.Value = (ushort)warmXItem.FeatureData.Rows[0][FeatureSet.TunableWhite.WarmX];

                var warmYItem = data.ItemData[FeatureSet.TunableWhite.WarmY];
                clone.WarmY.Value = (ushort)warmYItem.FeatureData.Rows[0][FeatureSet.TunableWhite.WarmY];

                var tcPhysicalWarmestItem = data.ItemData[FeatureSet.TunableWhite.TcPhysicalWarmest];
                clone.TcPhysicalWarmest.Value = (int)(ushort)tcPhysicalWarmestItem.FeatureData.Rows[0][FeatureSet.TunableWhite.TcPhysicalWarmest];

                var warmRatedLmItem = data.ItemData[FeatureSet.TunableWhite.WarmRatedLm];
                clone.WarmRatedLm.Value = (int)(ushort)warmRatedLmItem.FeatureData.Rows[0][FeatureSet.TunableWhite.WarmRatedLm];

                var warmRatedCurrentItem = data.ItemData[FeatureSet.TunableWhite.WarmRatedCurrent];
                clone.WarmRatedCurrent.Value = (int)(ushort)warmRatedCurrentItem.FeatureData.Rows[0][FeatureSet.TunableWhite.WarmRatedCurrent];

                var lightOutputOverTcItem = data.ItemData[FeatureSet.TunableWhite.LightOutputOverTc];
                clone.LightOutputOverTc.Value = (byte)lightOutputOverTcItem.FeatureData.Rows[0][FeatureSet.TunableWhite.LightOutputOverTc];

                // These four Tc items are read only for version 4 data, mirroring GetFeatureData,
                // which writes them only for version 4. For any other version, the clone keeps its
                // current values for these fields.
                if (data.FeatureVersion == 4)
                {
                    var powerOnTcItem = data.ItemData[FeatureSet.TunableWhite.PowerOnTc];
                    clone.PowerOnTc.Value = (ushort)powerOnTcItem.FeatureData.Rows[0][FeatureSet.TunableWhite.PowerOnTc];
                    var tcCoolestItem = data.ItemData[FeatureSet.TunableWhite.TcCoolest];
                    clone.TcCoolest.Value = (ushort)tcCoolestItem.FeatureData.Rows[0][FeatureSet.TunableWhite.TcCoolest];
                    var tcWarmestItem = data.ItemData[FeatureSet.TunableWhite.TcWarmest];
                    clone.TcWarmest.Value = (ushort)tcWarmestItem.FeatureData.Rows[0][FeatureSet.TunableWhite.TcWarmest];
                    var systemFailureTcItem = data.ItemData[FeatureSet.TunableWhite.SystemFailureTc];
                    clone.SystemFailureTc.Value = (ushort)systemFailureTcItem.FeatureData.Rows[0][FeatureSet.TunableWhite.SystemFailureTc];
                }

                var coolAOCItem = data.ItemData[FeatureSet.TunableWhite.CoolAOC];
                clone.CoolAOC.Value = (ushort)coolAOCItem.FeatureData.Rows[0][FeatureSet.TunableWhite.CoolAOC];

                var warmAOCItem = data.ItemData[FeatureSet.TunableWhite.WarmAOC];
                clone.WarmAOC.Value = (ushort)warmAOCItem.FeatureData.Rows[0][FeatureSet.TunableWhite.WarmAOC];

                // FlexTuneProperties is optional in the file and falls back to 0 when absent. It
                // must be set before the duty cycles are converted below, because each
                // DutyCyclesParameter receives its value when it is built.
                if (data.ItemData.ContainsKey(FeatureSet.TunableWhite.FlexTuneProperties))
                {
                    var flexTunePropertiesItem = data.ItemData[FeatureSet.TunableWhite.FlexTuneProperties];

                    clone.FlexTuneProperties.Value = (int)flexTunePropertiesItem.FeatureData.Rows[0][FeatureSet.TunableWhite.FlexTuneProperties];
                }
                else
                {
                    clone.FlexTuneProperties.Value = 0;
                }

                // Duty cycles come as one multi-row table, not a single value;
                // ConvertDutyCycleData replaces the clone's whole list with its rows.
                var dutyCyclesItem = data.ItemData[FeatureSet.TunableWhite.DutyCycles];

                ConvertDutyCycleData(dutyCyclesItem.FeatureData, clone);

                var tcOffsetItem = data.ItemData[FeatureSet.TunableWhite.TcOffset];
                // TcOffset is the one signed item, so its cell must hold a short.
                clone.TcOffset.Value = (short)tcOffsetItem.FeatureData.Rows[0][FeatureSet.TunableWhite.TcOffset];

                // Limits are recomputed only after every value is loaded, because they are derived
                // from the AOC bounds and the physical warmest and coolest Tc values just read.
                UpdateLimits(clone);
                clone.ResumeEvents();
            }

            // Validation runs in both branches, so IsValid on the returned clone reflects the
            // values it now holds.
            clone.Validate();

            return clone;
        }

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.IFileDataHandler.GetFeatureData(bool)" />.
        /// </summary>
        public FeatureData GetFeatureData(bool allowSaving)
        {
            // The container gets the model's id extension and version even on the early returns
            // below; those returns hand back a container with no items rather than null.
            var featureData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

            // An invalid model raises an error message and yields the empty container; nothing is
            // serialized.
            if (!vm.IsValid)
            {
                string formattedMessages = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

                InvokeErrorMessage(formattedMessages, null);
                return featureData;
            }

            // When saving is not allowed, the empty container is returned without any error.
            if (!allowSaving)
            {
                return featureData;
            }

            // Every scalar item follows one pattern: a table and a single column, both named after
            // the item, and one row. The declared column type must match the unboxing cast that
            // SetFeatureData applies to the same item.
            var configurationMethodTable = new DataTable(FeatureSet.TunableWhite.ConfigurationMethod);
            configurationMethodTable.Columns.Add(FeatureSet.TunableWhite.ConfigurationMethod, typeof(byte));
            configurationMethodTable.Rows.Add(vm.ConfigurationMethod.Value);
            var configurationMethodItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.ConfigurationMethod,
                FeatureData = configurationMethodTable
            };
            featureData.ItemData.Add(configurationMethodItem.ItemName, configurationMethodItem);

            var coolXTable = new DataTable(FeatureSet.TunableWhite.CoolX);
            coolXTable.Columns.Add(FeatureSet.TunableWhite.CoolX, typeof(ushort));
            coolXTable.Rows.Add(vm.CoolX.Value);
            var coolXItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.CoolX,
                FeatureData = coolXTable
            };
            featureData.ItemData.Add(coolXItem.ItemName, coolXItem);

            var coolYTable = new DataTable(FeatureSet.TunableWhite.CoolY);
            coolYTable.Columns.Add(FeatureSet.TunableWhite.CoolY, typeof(ushort));
            coolYTable.Rows.Add(vm.CoolY.Value);
            var coolYItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.CoolY,
                FeatureData = coolYTable
            };
            featureData.ItemData.Add(coolYItem.ItemName, coolYItem);

            var tcPhysicalCoolestTable = new DataTable(FeatureSet.TunableWhite.TcPhysicalCoolest);
            tcPhysicalCoolestTable.Columns.Add(FeatureSet.TunableWhite.TcPhysicalCoolest, typeof(ushort));
            // The model holds this value as an int but stores it in a ushort column, which is the
            // pairing SetFeatureData undoes with its (int)(ushort) cast.
            tcPhysicalCoolestTable.Rows.Add(vm.TcPhysicalCoolest.Value);
            var tcPhysicalCoolestItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.TcPhysicalCoolest,
                FeatureData = tcPhysicalCoolestTable
            };
            featureData.ItemData.Add(tcPhysicalCoolestItem.ItemName, tcPhysicalCoolestItem);

            var coolRatedLmTable = new DataTable(FeatureSet.TunableWhite.CoolRatedLm);
            coolRatedLmTable.Columns.Add(FeatureSet.TunableWhite.CoolRatedLm, typeof(ushort));
            coolRatedLmTable.Rows.Add(vm.CoolRatedLm.Value);
            var coolRatedLmItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.CoolRatedLm,
                FeatureData = coolRatedLmTable
            };
            featureData.ItemData.Add(coolRatedLmItem.ItemName, coolRatedLmItem);

            var coolRatedCurrentTable = new DataTable(FeatureSet.TunableWhite.CoolRatedCurrent);
            coolRatedCurrentTable.Columns.Add(FeatureSet.TunableWhite.CoolRatedCurrent, typeof(ushort));
            coolRatedCurrentTable.Rows.Add(vm.CoolRatedCurrent.Value);
            var coolRatedCurrentItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.CoolRatedCurrent,
                FeatureData = coolRatedCurrentTable
            };
            featureData.ItemData.Add(coolRatedCurrentItem.ItemName, coolRatedCurrentItem);

            var warmXTable = new DataTable(FeatureSet.TunableWhite.WarmX);
            warmXTable.Columns.Add(FeatureSet.TunableWhite.WarmX, typeof(ushort));
            warmXTable.Rows.Add(vm.WarmX.Value);
            var warmXItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.WarmX,
                FeatureData = warmXTable
            };
            featureData.ItemData.Add(warmXItem.ItemName, warmXItem);

            var warmYTable = new DataTable(FeatureSet.TunableWhite.WarmY);
            warmYTable.Columns.Add(FeatureSet.TunableWhite.WarmY, typeof(ushort));
            warmYTable.Rows.Add(vm.WarmY.Value);
            var warmYItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.WarmY,
                FeatureData = warmYTable
            };
            featureData.ItemData.Add(warmYItem.ItemName, warmYItem);

            var tcPhysicalWarmestTable = new DataTable(FeatureSet.TunableWhite.TcPhysicalWarmest);
            tcPhysicalWarmestTable.Columns.Add(FeatureSet.TunableWhite.TcPhysicalWarmest, typeof(ushort));
            tcPhysicalWarmestTable.Rows.Add(vm.TcPhysicalWarmest.Value);
            var tcPhysicalWarmestItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.TcPhysicalWarmest,
                FeatureData = tcPhysicalWarmestTable
            };
            featureData.ItemData.Add(tcPhysicalWarmestItem.ItemName, tcPhysicalWarmestItem);

            var warmRatedLmTable = new DataTable(FeatureSet.TunableWhite.WarmRatedLm);
            warmRatedLmTable.Columns.Add(FeatureSet.TunableWhite.WarmRatedLm, typeof(ushort));
            warmRatedLmTable.Rows.Add(vm.WarmRatedLm.Value);
            var warmRatedLmItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.WarmRatedLm,
                FeatureData = warmRatedLmTable
            };
            featureData.ItemData.Add(warmRatedLmItem.ItemName, warmRatedLmItem);

            var warmRatedCurrentTable = new DataTable(FeatureSet.TunableWhite.WarmRatedCurrent);
            warmRatedCurrentTable.Columns.Add(FeatureSet.TunableWhite.WarmRatedCurrent, typeof(ushort));
            warmRatedCurrentTable.Rows.Add(vm.WarmRatedCurrent.Value);
            var warmRatedCurrentItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.WarmRatedCurrent,
                FeatureData = warmRatedCurrentTable
            };
            featureData.ItemData.Add(warmRatedCurrentItem.ItemName, warmRatedCurrentItem);

            var lightOutputOverTcTable = new DataTable(FeatureSet.TunableWhite.LightOutputOverTc);
            lightOutputOverTcTable.Columns.Add(FeatureSet.TunableWhite.LightOutputOverTc, typeof(byte));
            lightOutputOverTcTable.Rows.Add(vm.LightOutputOverTc.Value);
            var lightOutputOverTcItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.LightOutputOverTc,
                FeatureData = lightOutputOverTcTable
            };
            featureData.ItemData.Add(lightOutputOverTcItem.ItemName, lightOutputOverTcItem);

            // These items exist only in version 4 containers, which keeps the set of keys
            // consistent with the version check in SetFeatureData.
            if (featureData.FeatureVersion == 4)
            {
                var powerOnTcTable = new DataTable(FeatureSet.TunableWhite.PowerOnTc);
                powerOnTcTable.Columns.Add(FeatureSet.TunableWhite.PowerOnTc, typeof(ushort));
                powerOnTcTable.Rows.Add(vm.PowerOnTc.Value);
                var powerOnTcItem = new FeatureItemData
                {
                    ItemName = FeatureSet.TunableWhite.PowerOnTc,
                    FeatureData = powerOnTcTable
                };
                featureData.ItemData.Add(powerOnTcItem.ItemName, powerOnTcItem);

                var tcCoolestTable = new DataTable(FeatureSet.TunableWhite.TcCoolest);
                tcCoolestTable.Columns.Add(FeatureSet.TunableWhite.TcCoolest, typeof(ushort));
                tcCoolestTable.Rows.Add(vm.TcCoolest.Value);
                var tcCoolestItem = new FeatureItemData
                {
                    ItemName = FeatureSet.TunableWhite.TcCoolest,
                    FeatureData = tcCoolestTable
                };
                featureData.ItemData.Add(tcCoolestItem.ItemName, tcCoolestItem);

                var tcWarmestTable = new DataTable(FeatureSet.TunableWhite.TcWarmest);
                tcWarmestTable.Columns.Add(FeatureSet.TunableWhite.TcWarmest, typeof(ushort));
                tcWarmestTable.Rows.Add(vm.TcWarmest.Value);
                var tcWarmestItem = new FeatureItemData
                {
                    ItemName = FeatureSet.TunableWhite.TcWarmest,
                    FeatureData = tcWarmestTable
                };
                featureData.ItemData.Add(tcWarmestItem.ItemName, tcWarmestItem);

                var systemFailureTcTable = new DataTable(FeatureSet.TunableWhite.SystemFailureTc);
                systemFailureTcTable.Columns.Add(FeatureSet.TunableWhite.SystemFailureTc, typeof(ushort));
                systemFailureTcTable.Rows.Add(vm.SystemFailureTc.Value);
                var systemFailureTcItem = new FeatureItemData
                {
                    ItemName = FeatureSet.TunableWhite.SystemFailureTc,
                    FeatureData = systemFailureTcTable
                };
                featureData.ItemData.Add(systemFailureTcItem.ItemName, systemFailureTcItem);
            }

            var coolAOCTable = new DataTable(FeatureSet.TunableWhite.CoolAOC);
            coolAOCTable.Columns.Add(FeatureSet.TunableWhite.CoolAOC, typeof(ushort));
            coolAOCTable.Rows.Add(vm.CoolAOC.Value);
            var coolAOCItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.CoolAOC,
                FeatureData = coolAOCTable
            };
            featureData.ItemData.Add(coolAOCItem.ItemName, coolAOCItem);

            var warmAOCTable = new DataTable(FeatureSet.TunableWhite.WarmAOC);
            warmAOCTable.Columns.Add(FeatureSet.TunableWhite.WarmAOC, typeof(ushort));
            warmAOCTable.Rows.Add(vm.WarmAOC.Value);
            var warmAOCItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.WarmAOC,
                FeatureData = warmAOCTable
            };
            featureData.ItemData.Add(warmAOCItem.ItemName, warmAOCItem);

            // The duty-cycle table is unnamed and has two columns. ConvertDutyCycleData reads them
            // by position, so DutyCycle must stay first (byte) and Mirek second (ushort).
            var dutyCyclesTable = new DataTable();
            dutyCyclesTable.Columns.Add(FeatureSet.TunableWhite.DutyCycle, typeof(byte));
            dutyCyclesTable.Columns.Add(FeatureSet.TunableWhite.Mirek, typeof(ushort));

            // One row is written per parameter, in list order, so an empty list produces a table
            // with no rows.
            foreach (var parameter in vm.DutyCycles.Parameters)
            {
                var dataRow = dutyCyclesTable.NewRow();
                dataRow[FeatureSet.TunableWhite.DutyCycle] = parameter.DutyCycle.Value;
                dataRow[FeatureSet.TunableWhite.Mirek] = parameter.Mirek.Value;
                dutyCyclesTable.Rows.Add(dataRow);
            }

            var dutyCyclesItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.DutyCycles,
                FeatureData = dutyCyclesTable
            };
            featureData.ItemData.Add(dutyCyclesItem.ItemName, dutyCyclesItem);

            var tcOffsetTable = new DataTable(FeatureSet.TunableWhite.TcOffset);
            tcOffsetTable.Columns.Add(FeatureSet.TunableWhite.TcOffset, typeof(short));
            tcOffsetTable.Rows.Add(vm.TcOffset.Value);
            var tcOffsetItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.TcOffset,
                FeatureData = tcOffsetTable
            };
            featureData.ItemData.Add(tcOffsetItem.ItemName, tcOffsetItem);

            // FlexTuneProperties is always written, as an int column, even though SetFeatureData
            // accepts files that lack it.
            var flexTunePropertiesTable = new DataTable(FeatureSet.TunableWhite.FlexTuneProperties);
            flexTunePropertiesTable.Columns.Add(FeatureSet.TunableWhite.FlexTuneProperties, typeof(int));
            flexTunePropertiesTable.Rows.Add(vm.FlexTuneProperties.Value);
            var flexTunePropertiesItem = new FeatureItemData
            {
                ItemName = FeatureSet.TunableWhite.FlexTuneProperties,
                FeatureData = flexTunePropertiesTable
            };
            featureData.ItemData.Add(flexTunePropertiesItem.ItemName, flexTunePropertiesItem);

            return featureData;
        }

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.FeatureDataHandlerBase.ReadConfiguration" />.
        /// </summary>
        public override void ReadConfiguration()
        {
            // Two separate commands are queued. The names passed to ExecuteReadWriteFunction are
            // the keys HandleFeatureDataReceived later compares against when the script reports
            // that data has arrived.
            var valuesCmdName = FeatureSet.TunableWhite.Values;
            var tcOffsetCmdName = FeatureSet.TunableWhite.TcOffsetValues;
            var script = (TunableWhiteScript)Script;

            ExecuteReadWriteFunction(() => script.ApplyDefaults(ReadNode), valuesCmdName);
            ExecuteReadWriteFunction(() => script.QueueTcOffsetReset(ReadNode), tcOffsetCmdName);
        }

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.FeatureDataHandlerBase.WriteConfiguration" />.
        /// </summary>
        public override void WriteConfiguration()
        {
            // Calibration values and the Tc offset go out as two distinct commands, Values and
            // then TcOffsetValues, each taken from the live model.
            WriteCalibrationData();
            WriteTcOffsetData();
        }

        /// <inheritdoc />
        /// <summary>
        /// Implements <see cref="M:FeatureGenerics.DataHandler.FeatureDataHandlerBase.HandleFeatureDataReceived(string)" />.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        public override void HandleFeatureDataReceived(string featureName)
        {
            // Routing is by exact command name; any other name is ignored and leaves the temporary
            // model untouched.
            if (featureName == FeatureSet.TunableWhite.Values)
            {
                ConvertReceivedCalibrationValues();
            }
            else if (featureName == FeatureSet.TunableWhite.TcOffsetValues)
            {
                ConvertReceivedTcOffsetValues();
            }
            else if (featureName == FeatureSet.TunableWhite.FlexTuneProperties)
            {
                // An empty table changes nothing. Otherwise the duty cycles are rebuilt right
                // after the update, because each DutyCyclesParameter captures the
                // FlexTuneProperties value when it is constructed.
                var table = Script.GetData(FeatureSet.TunableWhite.FlexTuneProperties);

                if (table.Rows.Count > 0)
                {
                    tempVm.FlexTuneProperties.Value = table.Rows[0].Field<int>(FeatureSet.TunableWhite.FlexTuneProperties);

                    var dutyCycles = Script.GetData(FeatureSet.TunableWhite.DutyCycles);
                    ConvertDutyCycleData(dutyCycles, tempVm);
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Converts the received calibration values into the temporary model.
        /// </summary>
        private void ConvertReceivedCalibrationValues()
        {
            // Received device data lands in the temporary model, not in the live one that
            // GetFeatureData and the write methods read.
            var tunableWhiteModel = tempVm;
            // Guarded items keep their previous value when the script returned no row. Unguarded
            // reads further down require a row and throw on an empty table. Field<T> unboxes, so
            // each script column must hold exactly the requested type.
            var table = Script.GetData(FeatureSet.TunableWhite.ConfigurationMethod);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.ConfigurationMethod.Value = table.Rows[0].Field<byte>(FeatureSet.TunableWhite.ConfigurationMethod);
            }

            table = Script.GetData(FeatureSet.TunableWhite.CoolX);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.CoolX.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolX);
            }

            table = Script.GetData(FeatureSet.TunableWhite.CoolY);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.CoolY.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolY);
            }

            table = Script.GetData(FeatureSet.TunableWhite.TcPhysicalCoolest);

            if (table.Rows.Count > 0)
            {
                // Field<ushort> reads the exact stored type, and the result then widens implicitly
                // into the model's int property.
                tunableWhiteModel.TcPhysicalCoolest.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcPhysicalCoolest);
            }

            table = Script.GetData(FeatureSet.TunableWhite.CoolRatedLm);
            // From here through LightOutputOverTc there is no row-count guard, so these items must
            // always be present in the script data.
            tunableWhiteModel.CoolRatedLm.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolRatedLm);

            table = Script.GetData(FeatureSet.TunableWhite.CoolRatedCurrent);
            tunableWhiteModel.CoolRatedCurrent.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolRatedCurrent);

            table = Script.GetData(FeatureSet.TunableWhite.WarmX);
            tunableWhiteModel.WarmX.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmX);

            table = Script.GetData(FeatureSet.TunableWhite.WarmY);
            tunableWhiteModel.WarmY.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmY);

            table = Script.GetData(FeatureSet.TunableWhite.TcPhysicalWarmest);
            tunableWhiteModel.TcPhysicalWarmest.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcPhysicalWarmest);

            table = Script.GetData(FeatureSet.TunableWhite.WarmRatedLm);
            tunableWhiteModel.WarmRatedLm.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmRatedLm);

            table = Script.GetData(FeatureSet.TunableWhite.WarmRatedCurrent);
            tunableWhiteModel.WarmRatedCurrent.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmRatedCurrent);

            table = Script.GetData(FeatureSet.TunableWhite.LightOutputOverTc);
            tunableWhiteModel.LightOutputOverTc.Value = table.Rows[0].Field<byte>(FeatureSet.TunableWhite.LightOutputOverTc);

            // PowerOnTc is guarded like the other version-4 Tc fields, unlike the rated values
            // above it.
            table = Script.GetData(FeatureSet.TunableWhite.PowerOnTc);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.PowerOnTc.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.PowerOnTc);
            }

            var data = Script.GetData(FeatureSet.TunableWhite.CoolAOC);
            tunableWhiteModel.CoolAOC.Value = data.Rows[0].Field<ushort>(FeatureSet.TunableWhite.CoolAOC);
            data = Script.GetData(FeatureSet.TunableWhite.WarmAOC);
            tunableWhiteModel.WarmAOC.Value = data.Rows[0].Field<ushort>(FeatureSet.TunableWhite.WarmAOC);

            // The duty cycles are rebuilt with whatever FlexTuneProperties value the temporary
            // model currently holds.
            data = Script.GetData(FeatureSet.TunableWhite.DutyCycles);

            ConvertDutyCycleData(data, tunableWhiteModel);

            var tcCoolestTable = Script.GetData(FeatureSet.TunableWhite.TcCoolest);

            if (tcCoolestTable.Rows.Count > 0)
            {
                tunableWhiteModel.TcCoolest.Value = tcCoolestTable.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcCoolest);
            }

            table = Script.GetData(FeatureSet.TunableWhite.TcWarmest);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.TcWarmest.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.TcWarmest);
            }

            table = Script.GetData(FeatureSet.TunableWhite.SystemFailureTc);

            if (table.Rows.Count > 0)
            {
                tunableWhiteModel.SystemFailureTc.Value = table.Rows[0].Field<ushort>(FeatureSet.TunableWhite.SystemFailureTc);
            }

            // Limits are refreshed last, once the physical warmest and coolest values received
            // above are in place.
            UpdateLimits(tunableWhiteModel);
        }

        /// <summary>
        /// Converts the received TC offset value into the temporary model.
        /// </summary>
        private void ConvertReceivedTcOffsetValues()
        {
            var table = Script.GetData(FeatureSet.TunableWhite.TcOffset);
            // This read is unguarded, so an empty TcOffset table throws; the cell must hold a
            // short.
            tempVm.TcOffset.Value = table.Rows[0].Field<short>(FeatureSet.TunableWhite.TcOffset);
        }

        /// <summary>
        /// Writes the calibration values and duty cycles to the device.
        /// </summary>
        private void WriteCalibrationData()
        {
            var script = (TunableWhiteScript)Script;
            // The fixed part of the layout takes 34 bytes: one byte, ten words, one byte and six
            // more words. That leaves 97 − 34 = 63 bytes, which is room for 21 duty-cycle entries
            // of three bytes each (one byte plus one word).
            var values = new byte[97];
            var index = 0;

            // The local function captures values and index, writing two bytes from the big-endian
            // helper and advancing index by 2; for example, 6500 (0x1964) is stored as 0x19 then
            // 0x64.
            void AddWord(ushort value)
            {
                var bytes = Conversion.ToBigEndianByteArray(value);
                values[index++] = bytes[0];
                values[index++] = bytes[1];
            }

            // The order of these writes defines the payload layout; reordering, adding or removing
            // a field shifts every byte that follows.
            values[index++] = vm.ConfigurationMethod.Value;
            AddWord(vm.CoolX.Value);
            AddWord(vm.CoolY.Value);
            // In an unchecked context, the explicit cast keeps only the low 16 bits of the int, so
            // 70000 would be written as 4464.
            AddWord((ushort)vm.TcPhysicalCoolest.Value);
            AddWord((ushort)vm.CoolRatedLm.Value);
            AddWord((ushort)vm.CoolRatedCurrent.Value);
            AddWord(vm.WarmX.Value);
            AddWord(vm.WarmY.Value);
            AddWord((ushort)vm.TcPhysicalWarmest.Value);
            AddWord((ushort)vm.WarmRatedLm.Value);
            AddWord((ushort)vm.WarmRatedCurrent.Value);
            values[index++] = vm.LightOutputOverTc.Value;
            // Unlike the file path, the device payload always carries these four Tc words,
            // whatever the feature version.
            AddWord(vm.PowerOnTc.Value);
            AddWord(vm.TcCoolest.Value);
            AddWord(vm.TcWarmest.Value);
            AddWord(vm.SystemFailureTc.Value);
            AddWord(vm.CoolAOC.Value);
            AddWord(vm.WarmAOC.Value);

            // Parameters are indexed directly, so the list must hold at least NUM_DUTY_CYCLES
            // entries, and each one adds three bytes to the buffer.
            for (var i = 0; i < TunableWhiteDefaults.NUM_DUTY_CYCLES; i++)
            {
                values[index++] = vm.DutyCycles.Parameters[i].DutyCycle.Value;
                AddWord(vm.DutyCycles.Parameters[i].Mirek.Value);
            }

            // This is queued under the same Values command name that ReadConfiguration uses for
            // calibration data.
            ExecuteReadWriteFunction(() => script.QueueValuesWrite(values, WriteNode), FeatureSet.TunableWhite.Values);
        }

        /// <summary>
        /// Writes the TC offset value to the device.
        /// </summary>
        private void WriteTcOffsetData()
        {
            var script = (TunableWhiteScript)Script;
            // The signed offset goes through the same big-endian helper as the calibration words
            // and is sent as its own command.
            var values = Conversion.ToBigEndianByteArray(vm.TcOffset.Value);

            ExecuteReadWriteFunction(() => script.QueueTcOffsetValuesWrite(values, WriteNode), FeatureSet.TunableWhite.TcOffsetValues);
        }

        /// <summary>
        /// Checks, if the received data has the correct FeatureVersion and converts it.
        /// </summary>
        private bool Convert(FeatureData data, int targetVersion)
        {
            // A new converter is created on each call; it decides whether the version step is
            // supported and performs it in place on data.
            IFeatureConversion conversion = new FeatureVersionConverter();

            // If the converter rejects the version pair, the unsupported-version message is
            // raised, naming both this feature and the data's version.
            if (conversion.ConversionPossible(data, targetVersion))
            {
                var errors = new List<string>();

                try
                {
                    // Tracing the two checks: any data up to version 4 is refused for target 2,
                    // including 2 → 2, and version 2 data is refused for any target up to 4. So 3
                    // → 4 reaches ConvertData, while 2 → 4 stops at the second check.
                    if ((data.FeatureVersion <= 4) && (targetVersion == 2))
                    {
                        InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);

                        return false;
                    }

                    if ((data.FeatureVersion == 2) && (targetVersion <= 4))
                    {
                        InvokeErrorMessage(string.Format(FeatureGenerics.FeatureGenericStrings.Invalid_Feature_Data_Loaded, data.FeatureId), null);

                        return false;
                    }

                    // Any exception thrown while converting is turned into the loaded-data-invalid
                    // message and a false return, so callers only ever see true or false.
                    conversion.ConvertData(data, targetVersion, errors);
                }
                catch (Exception)
                {
                    InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);

                    return false;
                }
            }
            else
            {
                InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_UnsupportedDataVersion, FeatureId, data.FeatureVersion), null);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Updates the minimum and maximum limits of the view model values.
        /// </summary>
        /// <param name="model">The view model.</param>
        private void UpdateLimits(TunableWhiteViewModelData model)
        {
            // The AOC bounds come from the model's CCT values and are applied for every version;
            // the Tc bounds below apply only to version 4.
            model.CoolAOC.Max = model.CctMaximumAoc;
            model.WarmAOC.Max = model.CctMaximumAoc;
            model.CoolAOC.Min = model.CctMinimumAoc;
            model.WarmAOC.Min = model.CctMinimumAoc;

            if (model.FeatureVersion != 4)
            {
                return;
            }

            // The int is round-tripped through text so that a value outside 0–65535 (negative, or
            // 70000, for example) fails to parse. When it fails, the method returns early and
            // leaves all Tc limits as they were.
            if (!ushort.TryParse(model.TcPhysicalWarmest.Value.ToString(), out ushort warmest))
            {
                return;
            }

            if (!ushort.TryParse(model.TcPhysicalCoolest.Value.ToString(), out ushort coolest))
            {
                return;
            }

            // The four configurable Tc values share one range, with the physical warmest value as
            // Min and the physical coolest as Max. For example, warmest 2700 and coolest 6500
            // bound PowerOnTc, SystemFailureTc, TcCoolest and TcWarmest to 2700–6500.
            model.PowerOnTc.Min = warmest;
            model.PowerOnTc.Max = coolest;
            model.SystemFailureTc.Min = warmest;
            model.SystemFailureTc.Max = coolest;
            model.TcCoolest.Min = warmest;
            model.TcCoolest.Max = coolest;
            model.TcWarmest.Min = warmest;
            model.TcWarmest.Max = coolest;
        }

        /// <summary>
        /// Converts the duty cycle data into the corresponding view model.
        /// </summary>
        /// <param name="data">The duty cycle data.</param>
        /// <param name="viewModel">The view model.</param>
        private void ConvertDutyCycleData(DataTable data, TunableWhiteViewModelData viewModel)
        {
            // The list is cleared first, so an empty table leaves no duty cycles. Column 0 is
            // unboxed as a byte and column 1 as a ushort, read by position, and the model's
            // current FlexTuneProperties value is passed into every new parameter.
            viewModel.DutyCycles.Parameters.Clear();

            foreach (DataRow row in data.Rows)
            {
                var parameter = new DutyCyclesParameter((byte)row[0], (ushort)row[1], viewModel.FlexTuneProperties.Value);
                viewModel.DutyCycles.Parameters.Add(parameter);
            }
        }

        #endregion
    }
}
