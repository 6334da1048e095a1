/*
 * Moves the coded-mains settings between three places: a FeatureData container of single-row
 * DataTables used for files, the CodedMainsViewModelData model, and the CodedMainsFeature2 script
 * that talks to a node. SetFeatureData checks that the required items are present, then copies
 * them into a clone of the model and returns that clone. GetFeatureData does the reverse, building
 * one table per setting. The Read and Write overrides run script sync calls through
 * ExecuteReadWriteFunction under the names Enabled, Override or Values, and
 * HandleFeatureDataReceived branches on those same three names to copy script results into
 * TempModel.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FeatureCodedMains;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Handler for the coded-mains feature, covering both file load and save through IFileDataHandler
/// and node read and write through FeatureDataHandlerBase; every setting it handles is keyed by a
/// FeatureSet.CodedMains name.
/// </summary>
class CodedMainsDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Binds the handler to the view model and to the FeatureSet.CodedMains feature id, which later
    /// appears in the error messages as FeatureId.
    /// </summary>
    public CodedMainsDataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.CodedMains)
    {
    }

    /// <summary>
    /// Typed view of the base model; the cast throws InvalidCastException if the base holds any
    /// other model type.
    /// </summary>
    private CodedMainsViewModelData Model
    {
        get
        {
            return (CodedMainsViewModelData)base.Model;
        }
    }

    /// <summary>
    /// Typed view of the base temporary model, which is the target of HandleFeatureDataReceived;
    /// node reads land here and not in Model.
    /// </summary>
    private CodedMainsViewModelData TempModel
    {
        get
        {
            return (CodedMainsViewModelData)base.TempModel;
        }
    }

    /// <summary>
    /// Reports the same IsValid flag that GetFeatureData checks before it builds any items.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return this.Model.IsValid;
    }

    /// <summary>
    /// Returns a new model built from the file data, or null after an error message when a required
    /// item is missing; allowLoadingEnabled and allowLoadingConfiguration choose which parts are
    /// copied, while the presence checks always run.
    /// </summary>
    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // Works on a clone, so Model itself is never changed here, and an early null return leaves
        // no partial changes behind.
        CodedMainsViewModelData result = (CodedMainsViewModelData)this.Model.Clone();

        // Requires the Enabled item only when the model supports it, so a file without that item
        // is rejected only for models with HasEnabled set.
        if (!DataContainsData(data, result))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
            return null;
        }

        // Same rule for Override, keyed on the clone's HasOverride flag.
        if (!DataContainsOverride(data, result))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
            return null;
        }

        // The static overload requires all seventeen value items, plus Override when HasOverride
        // is set; it is checked even when allowLoadingConfiguration is false.
        if (!DataContainsData(data, result.HasOverride))
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId));
            return null;
        }

        // The key is known to exist here because the check above passed for HasEnabled; the cell
        // is unboxed as bool, so a table that holds another type throws.
        if (this.Model.HasEnabled && allowLoadingEnabled)
        {
            var item = data.ItemData[FeatureSet.CodedMains.Enabled];
            result.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.CodedMains.Enabled];
        }

        // Checks for the key itself rather than HasOverride, so a file that carries Override is
        // loaded into the value even if the model does not declare the item.
        if (data.ItemData.ContainsKey(FeatureSet.CodedMains.Override) && allowLoadingConfiguration)
        {
            var item = data.ItemData[FeatureSet.CodedMains.Override];
            result.SuspendEvents();
            result.Override.Value = (bool)item.FeatureData.Rows[0][FeatureSet.CodedMains.Override];
            result.ResumeEvents();
        }

        // Every value key read below was checked for presence above, so the indexers cannot miss;
        // the assignments run between SuspendEvents and ResumeEvents on the clone.
        if (allowLoadingConfiguration)
        {
            result.SuspendEvents();

            var fadeTime = data.ItemData[FeatureSet.CodedMains.FadeTime];
            // The (byte) cast is an unboxing, so the cell must hold a byte exactly; a value stored
            // as an int, such as 5, throws InvalidCastException even though it would fit.
            result.FadeTime.Value = (byte)fadeTime.FeatureData.Rows[0][FeatureSet.CodedMains.FadeTime];

            var fastFadeTime = data.ItemData[FeatureSet.CodedMains.FastFadeTime];
            result.FastFadeTime.Value = (byte)fastFadeTime.FeatureData.Rows[0][FeatureSet.CodedMains.FastFadeTime];

            var fallbackDetection = data.ItemData[FeatureSet.CodedMains.FallbackDetectionTime];
            result.FallbackDetectionTime.Value = (byte)fallbackDetection.FeatureData.Rows[0][FeatureSet.CodedMains.FallbackDetectionTime];

            var powerOnLevel = data.ItemData[FeatureSet.CodedMains.PowerOnLevel];
            result.PowerOnLevel.Value = (byte)powerOnLevel.FeatureData.Rows[0][FeatureSet.CodedMains.PowerOnLevel];

            // Scenes 0 to 12 give thirteen scene items, each read from row 0 of its own table and
            // column.
            var scene0 = data.ItemData[FeatureSet.CodedMains.Scene0];
            result.Scene0.Value = (byte)scene0.FeatureData.Rows[0][FeatureSet.CodedMains.Scene0];

            var scene1 = data.ItemData[FeatureSet.CodedMains.Scene1];
            result.Scene1.Value = (byte)scene1.FeatureData.Rows[0][FeatureSet.CodedMains.Scene1];

            var scene2 = data.ItemData[FeatureSet.CodedMains.Scene2];
            result.Scene2.Value = (byte)scene2.FeatureData.Rows[0][FeatureSet.CodedMains.Scene2];

            var scene3 = data.ItemData[FeatureSet.CodedMains.Scene3];
            result.Scene3.Value = (byte)scene3.FeatureData.Rows[0][FeatureSet.CodedMains.Scene3];

            var scene4 = data.ItemData[FeatureSet.CodedMains.Scene4];
            result.Scene4.Value = (byte)scene4.FeatureData.Rows[0][FeatureSet.CodedMains.Scene4];

            var scene5 = data.ItemData[FeatureSet.CodedMains.Scene5];
            result.Scene5.Value = (byte)scene5.FeatureData.Rows[0][FeatureSet.CodedMains.Scene5];

            var scene6 = data.ItemData[FeatureSet.CodedMains.Scene6];
            result.Scene6.Value = (byte)scene6.FeatureData.Rows[0][FeatureSet.CodedMains.Scene6];

            var scene7 = data.ItemData[FeatureSet.CodedMains.Scene7];
            result.Scene7.Value = (byte)scene7.FeatureData.Rows[0][FeatureSet.CodedMains.Scene7];

            var scene8 = data.ItemData[FeatureSet.CodedMains.Scene8];
            result.Scene8.Value = (byte)scene8.FeatureData.Rows[0][FeatureSet.CodedMains.Scene8];

            var scene9 = data.ItemData[FeatureSet.CodedMains.Scene9];
            result.Scene9.Value = (byte)scene9.FeatureData.Rows[0][FeatureSet.CodedMains.Scene9];

            var scene10 = data.ItemData[FeatureSet.CodedMains.Scene10];
            result.Scene10.Value = (byte)scene10.FeatureData.Rows[0][FeatureSet.CodedMains.Scene10];

            var scene11 = data.ItemData[FeatureSet.CodedMains.Scene11];
            result.Scene11.Value = (byte)scene11.FeatureData.Rows[0][FeatureSet.CodedMains.Scene11];

            var scene12 = data.ItemData[FeatureSet.CodedMains.Scene12];
            result.Scene12.Value = (byte)scene12.FeatureData.Rows[0][FeatureSet.CodedMains.Scene12];

            result.ResumeEvents();
        }

        // The result is returned after Validate whether or not it turns out valid; only a missing
        // item leads to null.
        result.Validate();

        return result;
    }

    /// <summary>
    /// Always returns a FeatureData, never null; an invalid model yields an error message and a
    /// container with no items, and allowSaving false yields the header only.
    /// </summary>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The header carries the feature id together with the model's id extension and version.
        FeatureData result = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);

        if (!this.Model.IsValid)
        {
            this.InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId));
            return result;
        }

        // When allowSaving is true the items are added in a fixed order: Enabled and Override when
        // supported, then fade times, fallback time, power-on level and scenes 0 to 12.
        if (allowSaving)
        {
            if (this.Model.HasEnabled)
            {
                // Each table is named after its item, has one column with that same name and one
                // row, which is the shape SetFeatureData reads back through Rows[0][name].
                DataTable enabled = new DataTable(FeatureSet.CodedMains.Enabled);
                enabled.Columns.Add(FeatureSet.CodedMains.Enabled, typeof(bool));
                enabled.Rows.Add(this.Model.FeatureEnabled);

                FeatureItemData enabledData = new FeatureItemData
                {
                    ItemName = FeatureSet.CodedMains.Enabled,
                    FeatureData = enabled,
                };

                // ItemData.Add throws on a duplicate key; each item name is added only once per
                // call.
                result.ItemData.Add(enabledData.ItemName, enabledData);
            }

            // Written only when the model declares Override, which matches the items
            // SetFeatureData requires for such a model.
            if (this.Model.HasOverride)
            {
                var table = new DataTable(FeatureSet.CodedMains.Override);
                table.Columns.Add(FeatureSet.CodedMains.Override, typeof(bool));
                table.Rows.Add(this.Model.Override.Value);

                var item = new FeatureItemData
                {
                    ItemName = FeatureSet.CodedMains.Override,
                    FeatureData = table,
                };
                result.ItemData.Add(item.ItemName, item);
            }


            // The value columns are typed byte, so the (byte) unboxing in SetFeatureData succeeds
            // when the file is loaded again.
            DataTable fadeTimeTable = new DataTable(FeatureSet.CodedMains.FadeTime);
            fadeTimeTable.Columns.Add(FeatureSet.CodedMains.FadeTime, typeof(byte));
            fadeTimeTable.Rows.Add(this.Model.FadeTime.Value);

            FeatureItemData fadeTimeData = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.FadeTime,
                FeatureData = fadeTimeTable,
            };

            result.ItemData.Add(fadeTimeData.ItemName, fadeTimeData);

            DataTable tableFastFadeTime = new DataTable(FeatureSet.CodedMains.FastFadeTime);
            tableFastFadeTime.Columns.Add(FeatureSet.CodedMains.FastFadeTime, typeof(byte));
            tableFastFadeTime.Rows.Add(this.Model.FastFadeTime.Value);

            FeatureItemData itemFastFadeTime = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.FastFadeTime,
                FeatureData = tableFastFadeTime,
            };

            result.ItemData.Add(itemFastFadeTime.ItemName, itemFastFadeTime);

            DataTable tableFallbackDetectionTime = new DataTable(FeatureSet.CodedMains.FallbackDetectionTime);
            tableFallbackDetectionTime.Columns.Add(FeatureSet.CodedMains.FallbackDetectionTime, typeof(byte));
            tableFallbackDetectionTime.Rows.Add(this.Model.FallbackDetectionTime.Value);

            FeatureItemData itemFallbackDetectionTime = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.FallbackDetectionTime,
                FeatureData = tableFallbackDetectionTime,
            };

            result.ItemData.Add(itemFallbackDetectionTime.ItemName, itemFallbackDetectionTime);

            DataTable powerOnLevelTable = new DataTable(FeatureSet.CodedMains.PowerOnLevel);
            powerOnLevelTable.Columns.Add(FeatureSet.CodedMains.PowerOnLevel, typeof(byte));
            powerOnLevelTable.Rows.Add(this.Model.PowerOnLevel.Value);

            FeatureItemData powerOnLevelData = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.PowerOnLevel,
                FeatureData = powerOnLevelTable,
            };

            result.ItemData.Add(powerOnLevelData.ItemName, powerOnLevelData);

            // Every scene table follows the same single-column, single-row shape as the tables
            // above.
            var scene0Table = new DataTable(FeatureSet.CodedMains.Scene0);
            scene0Table.Columns.Add(FeatureSet.CodedMains.Scene0, typeof(byte));
            scene0Table.Rows.Add(this.Model.Scene0.Value);
            var scene0 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene0,
                FeatureData = scene0Table,
            };
            result.ItemData.Add(scene0.ItemName, scene0);

            var scene1Table = new DataTable(FeatureSet.CodedMains.Scene1);
            scene1Table.Columns.Add(FeatureSet.CodedMains.Scene1, typeof(byte));
            scene1Table.Rows.Add(this.Model.Scene1.Value);
            var scene1 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene1,
                FeatureData = scene1Table,
            };
            result.ItemData.Add(scene1.ItemName, scene1);

            var scene2Table = new DataTable(FeatureSet.CodedMains.Scene2);
            scene2Table.Columns.Add(FeatureSet.CodedMains.Scene2, typeof(byte));
            scene2Table.Rows.Add(this.Model.Scene2.Value);
            var scene2 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene2,
                FeatureData = scene2Table,
            };
            result.ItemData.Add(scene2.ItemName, scene2);

            var scene3Table = new DataTable(FeatureSet.CodedMains.Scene3);
            scene3Table.Columns.Add(FeatureSet.CodedMains.Scene3, typeof(byte));
            scene3Table.Rows.Add(this.Model.Scene3.Value);
            var scene3 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene3,
                FeatureData = scene3Table,
            };
            result.ItemData.Add(scene3.ItemName, scene3);

            var scene4Table = new DataTable(FeatureSet.CodedMains.Scene4);
            scene4Table.Columns.Add(FeatureSet.CodedMains.Scene4, typeof(byte));
            scene4Table.Rows.Add(this.Model.Scene4.Value);
            var scene4 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene4,
                FeatureData = scene4Table,
            };
            result.ItemData.Add(scene4.ItemName, scene4);

            var scene5Table = new DataTable(FeatureSet.CodedMains.Scene5);
            scene5Table.Columns.Add(FeatureSet.CodedMains.Scene5, typeof(byte));
            scene5Table.Rows.Add(this.Model.Scene5.Value);
            var scene5 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene5,
                FeatureData = scene5Table,
            };
            result.ItemData.Add(scene5.ItemName, scene5);

            var scene6Table = new DataTable(FeatureSet.CodedMains.Scene6);
            scene6Table.Columns.Add(FeatureSet.CodedMains.Scene6, typeof(byte));
            scene6Table.Rows.Add(this.Model.Scene6.Value);
            var scene6 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene6,
                FeatureData = scene6Table,
            };
            result.ItemData.Add(scene6.ItemName, scene6);

            var scene7Table = new DataTable(FeatureSet.CodedMains.Scene7);
            scene7Table.Columns.Add(FeatureSet.CodedMains.Scene7, typeof(byte));
            scene7Table.Rows.Add(this.Model.Scene7.Value);
            var scene7 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene7,
                FeatureData = scene7Table,
            };
            result.ItemData.Add(scene7.ItemName, scene7);

            var scene8Table = new DataTable(FeatureSet.CodedMains.Scene8);
            scene8Table.Columns.Add(FeatureSet.CodedMains.Scene8, typeof(byte));
            scene8Table.Rows.Add(this.Model.Scene8.Value);
            var scene8 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene8,
                FeatureData = scene8Table,
            };
            result.ItemData.Add(scene8.ItemName, scene8);

            var scene9Table = new DataTable(FeatureSet.CodedMains.Scene9);
            scene9Table.Columns.Add(FeatureSet.CodedMains.Scene9, typeof(byte));
            scene9Table.Rows.Add(this.Model.Scene9.Value);
            var scene9 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene9,
                FeatureData = scene9Table,
            };
            result.ItemData.Add(scene9.ItemName, scene9);

            var scene10Table = new DataTable(FeatureSet.CodedMains.Scene10);
            scene10Table.Columns.Add(FeatureSet.CodedMains.Scene10, typeof(byte));
            scene10Table.Rows.Add(this.Model.Scene10.Value);
            var scene10 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene10,
                FeatureData = scene10Table,
            };
            result.ItemData.Add(scene10.ItemName, scene10);

            var scene11Table = new DataTable(FeatureSet.CodedMains.Scene11);
            scene11Table.Columns.Add(FeatureSet.CodedMains.Scene11, typeof(byte));
            scene11Table.Rows.Add(this.Model.Scene11.Value);
            var scene11 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene11,
                FeatureData = scene11Table,
            };
            result.ItemData.Add(scene11.ItemName, scene11);

            var scene12Table = new DataTable(FeatureSet.CodedMains.Scene12);
            scene12Table.Columns.Add(FeatureSet.CodedMains.Scene12, typeof(byte));
            scene12Table.Rows.Add(this.Model.Scene12.Value);
            var scene12 = new FeatureItemData
            {
                ItemName = FeatureSet.CodedMains.Scene12,
                FeatureData = scene12Table,
            };
            // After this, ItemData holds the seventeen value items plus up to two flag items.
            result.ItemData.Add(scene12.ItemName, scene12);
        }

        return result;
    }

    /// <summary>
    /// Copies node data into TempModel according to the name that has just arrived; names other
    /// than Enabled, Override and Values are ignored.
    /// </summary>
    public override void HandleFeatureDataReceived(string featureName)
    {
        if (featureName == FeatureSet.CodedMains.Enabled)
        {
            var data = this.Script.GetData(FeatureSet.CodedMains.Enabled);
            // Field<bool> throws if the cell is DBNull or not a bool, and Rows[0] throws if the
            // script returned an empty table.
            this.TempModel.FeatureEnabled = data.Rows[0].Field<bool>(FeatureSet.CodedMains.Enabled);
        }
        else if (featureName == FeatureSet.CodedMains.Override)
        {
            var data = this.Script.GetData(FeatureSet.CodedMains.Override);
            this.TempModel.Override.Value = data.Rows[0].Field<bool>(FeatureSet.CodedMains.Override);
        }
        else if (featureName == FeatureSet.CodedMains.Values)
        {
            // One Values notification fills all seventeen byte settings, each from its own script
            // table fetched by item name.
            var data = this.Script.GetData(FeatureSet.CodedMains.FadeTime);
            this.TempModel.FadeTime.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.FadeTime);

            data = this.Script.GetData(FeatureSet.CodedMains.FastFadeTime);
            this.TempModel.FastFadeTime.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.FastFadeTime);

            data = this.Script.GetData(FeatureSet.CodedMains.FallbackDetectionTime);
            this.TempModel.FallbackDetectionTime.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.FallbackDetectionTime);

            data = this.Script.GetData(FeatureSet.CodedMains.PowerOnLevel);
            this.TempModel.PowerOnLevel.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.PowerOnLevel);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene0);
            this.TempModel.Scene0.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene0);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene1);
            this.TempModel.Scene1.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene1);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene2);
            this.TempModel.Scene2.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene2);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene3);
            this.TempModel.Scene3.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene3);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene4);
            this.TempModel.Scene4.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene4);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene5);
            this.TempModel.Scene5.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene5);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene6);
            this.TempModel.Scene6.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene6);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene7);
            this.TempModel.Scene7.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene7);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene8);
            this.TempModel.Scene8.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene8);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene9);
            this.TempModel.Scene9.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene9);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene10);
            this.TempModel.Scene10.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene10);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene11);
            this.TempModel.Scene11.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene11);

            data = this.Script.GetData(FeatureSet.CodedMains.Scene12);
            this.TempModel.Scene12.Value = data.Rows[0].Field<byte>(FeatureSet.CodedMains.Scene12);
        }
    }

    /// <summary>
    /// True when the model has no Enabled item; otherwise true only when the file data contains it.
    /// </summary>
    private bool DataContainsData(FeatureData data, CodedMainsViewModelData tempModel)
    {
        if (tempModel.HasEnabled)
        {
            return data.ItemData.ContainsKey(FeatureSet.CodedMains.Enabled) == true;
        }

        return true;
    }

    /// <summary>
    /// True when the model has no Override item; otherwise true only when the file data contains
    /// it.
    /// </summary>
    private bool DataContainsOverride(FeatureData data, CodedMainsViewModelData tempModel)
    {
        if (tempModel.HasOverride)
        {
            return data.ItemData.ContainsKey(FeatureSet.CodedMains.Override) == true;
        }

        return true;
    }

    /// <summary>
    /// Does nothing unless the model supports Enabled; Override is read first, then Enabled, so a
    /// model with Override but without Enabled reads neither here.
    /// </summary>
    public override void ReadEnabled()
    {
        if (this.Model.HasEnabled)
        {
            // The cast throws if the script is not a CodedMainsFeature2; every read and write
            // method depends on this type.
            CodedMainsFeature2 codedMainsScript = (CodedMainsFeature2)this.Script;

            if (this.Model.HasOverride)
            {
                this.ExecuteReadWriteFunction(() =>
                {
                    codedMainsScript.SyncOverrideState(this.ReadNode);
                }, FeatureSet.CodedMains.Override);
            }

            this.ExecuteReadWriteFunction(() =>
            {
                codedMainsScript.SyncEnabledState(this.ReadNode);
            }, FeatureSet.CodedMains.Enabled);
        }
    }

    /// <summary>
    /// Writes only the enabled state; Override is written by WriteConfiguration rather than here.
    /// </summary>
    public override void WriteEnabled()
    {
        if (this.Model.HasEnabled)
        {
            CodedMainsFeature2 codedMainsScript = (CodedMainsFeature2)this.Script;

            this.ExecuteReadWriteFunction(() =>
            {
                codedMainsScript.SyncEnabledState(this.Model.FeatureEnabled, this.WriteNode);
            }, FeatureSet.CodedMains.Enabled);
        }
    }

    /// <summary>
    /// Reads Override first when supported, then all values under the Values name, which
    /// HandleFeatureDataReceived maps to the seventeen byte settings.
    /// </summary>
    public override void ReadConfiguration()
    {
        CodedMainsFeature2 codedMainsScript = (CodedMainsFeature2)this.Script;

        if (this.Model.HasOverride)
        {
            this.ExecuteReadWriteFunction(() =>
            {
                codedMainsScript.SyncOverrideState(this.ReadNode);
            }, FeatureSet.CodedMains.Override);
        }

        this.ExecuteReadWriteFunction(() =>
        {
            codedMainsScript.ResetFeatureData(this.ReadNode);
        }, FeatureSet.CodedMains.Values);
    }

    /// <summary>
    /// Sends the current model to the node: Override first when supported, then the seventeen byte
    /// values in a single SyncValues call.
    /// </summary>
    public override void WriteConfiguration()
    {
        // The values are copied from the model here, before any script call runs, and are keyed by
        // the same item names used for files and reads.
        Dictionary<string, byte> values = new Dictionary<string, byte>()
        {
            { FeatureSet.CodedMains.FadeTime, this.Model.FadeTime.Value },
            { FeatureSet.CodedMains.FastFadeTime, this.Model.FastFadeTime.Value },
            { FeatureSet.CodedMains.FallbackDetectionTime, this.Model.FallbackDetectionTime.Value },
            { FeatureSet.CodedMains.PowerOnLevel, this.Model.PowerOnLevel.Value },
            { FeatureSet.CodedMains.Scene0, this.Model.Scene0.Value },
            { FeatureSet.CodedMains.Scene1, this.Model.Scene1.Value },
            { FeatureSet.CodedMains.Scene2, this.Model.Scene2.Value },
            { FeatureSet.CodedMains.Scene3, this.Model.Scene3.Value },
            { FeatureSet.CodedMains.Scene4, this.Model.Scene4.Value },
            { FeatureSet.CodedMains.Scene5, this.Model.Scene5.Value },
            { FeatureSet.CodedMains.Scene6, this.Model.Scene6.Value },
            { FeatureSet.CodedMains.Scene7, this.Model.Scene7.Value },
            { FeatureSet.CodedMains.Scene8, this.Model.Scene8.Value },
            { FeatureSet.CodedMains.Scene9, this.Model.Scene9.Value },
            { FeatureSet.CodedMains.Scene10, this.Model.Scene10.Value },
            { FeatureSet.CodedMains.Scene11, this.Model.Scene11.Value },
            { FeatureSet.CodedMains.Scene12, this.Model.Scene12.Value },
        };

        CodedMainsFeature2 codedMainsScript = (CodedMainsFeature2)this.Script;

        if (this.Model.HasOverride)
        {
            this.ExecuteReadWriteFunction(() =>
            {
                codedMainsScript.SyncOverrideState(this.Model.Override.Value, this.WriteNode);
            }, FeatureSet.CodedMains.Override);
        }

        this.ExecuteReadWriteFunction(() =>
        {
            codedMainsScript.SyncValues(values, this.WriteNode);
        }, FeatureSet.CodedMains.Values);
    }

    /// <summary>
    /// Lists the seventeen value items that every file must hold and adds Override when asked to.
    /// </summary>
    private static bool DataContainsData(FeatureData data, bool shouldContainOverride)
    {
        var requiredItems = new List<string>
        {
            FeatureSet.CodedMains.FadeTime,
            FeatureSet.CodedMains.FastFadeTime,
            FeatureSet.CodedMains.FallbackDetectionTime,
            FeatureSet.CodedMains.PowerOnLevel,
            FeatureSet.CodedMains.Scene0,
            FeatureSet.CodedMains.Scene1,
            FeatureSet.CodedMains.Scene2,
            FeatureSet.CodedMains.Scene3,
            FeatureSet.CodedMains.Scene4,
            FeatureSet.CodedMains.Scene5,
            FeatureSet.CodedMains.Scene6,
            FeatureSet.CodedMains.Scene7,
            FeatureSet.CodedMains.Scene8,
            FeatureSet.CodedMains.Scene9,
            FeatureSet.CodedMains.Scene10,
            FeatureSet.CodedMains.Scene11,
            FeatureSet.CodedMains.Scene12,
        };

        if (shouldContainOverride)
        {
            requiredItems.Add(FeatureSet.CodedMains.Override);
        }

        // All stops at the first missing key and returns false; the list is never empty, so true
        // means every required item is present.
        return requiredItems.All(x => data.ItemData.ContainsKey(x) == true);
    }
}
