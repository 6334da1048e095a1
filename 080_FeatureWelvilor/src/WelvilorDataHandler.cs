/*
 * Connects a Welvilor view model to a device script. It packs model state into FeatureData tables
 * for saving, loads stored FeatureData back into a cloned model, and drives script reads and
 * writes of the enabled flag, the enabled feature list and a four-byte key. The feature version
 * picks the layout: versions up to 2 store one boolean enabled item, and later versions store a
 * list of enabled feature ids. Reads and writes go through ExecuteReadWriteFunction, and their
 * results are handled in HandleFeatureDataReceived, which copies them into TempData.
 * WriteConfiguration can first start a read of the enabled features and set
 * _validateBeforeWriteAction, so that the callback finishes the write once the device state is
 * known.
 */
using ConversionWrapper;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureWelvilor;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Utility;

#region DataHandler

/// <summary>
/// inherited from the base data handler class. Which holds the link between model
/// and script
/// </summary>
internal class WelvilorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// WriteConfiguration sets this when it delays the write until the enabled features have been
    /// read. HandleFeatureDataReceived clears it and then finishes the write. ReadEnabled also
    /// clears it, so a plain read result is not taken for that pending check.
    /// </summary>
    private bool _validateBeforeWriteAction;

    /// <summary>
    /// Supplies the write-permission flags passed to the script in WriteEnabled and
    /// WriteMasterKeys. It is stored as given and is null when the caller passes none.
    /// </summary>
    private readonly PrivilegesData _privilegesData;

    /// <summary>
    /// Typed views of the base Model and TempModel. Both casts expect the base to hold Welvilor
    /// view model data.
    /// </summary>
    private WelvilorViewModelData Data => (WelvilorViewModelData)Model;
    private WelvilorViewModelData TempData => (WelvilorViewModelData)TempModel;

    #region Con-/Destructors

    public WelvilorDataHandler(WelvilorViewModel model, PrivilegesData privilegesData = null)
        : base(model, FeatureSet.Welvilor)
    {
        _privilegesData = privilegesData;
    }

    #endregion

    #region Events

    #endregion

    #region Properties

    #endregion        

    #region Public methods

    #region data checking

    /// <summary>
    /// Saving depends only on the model's own validation result; no other check is made here.
    /// </summary>
    public bool IsDataValidForSaving()
    {
        return Model.IsValid;
    }

    #endregion

    #region data exchange

    /// <summary>
    /// assembles the feature data for saving
    /// </summary>
    /// <returns></returns>
    public FeatureData GetFeatureData(bool allowSaving)
    {
        // The returned object always carries the id, extension and version. It has no item data
        // when the model is invalid or saving is not allowed.
        var featureData = new FeatureData(FeatureId,
                                          Model.FeatureIdExtension,
                                          Model.FeatureVersion);

        //check which data can be saved
        if (!Model.IsValid) //data is not valid for saving
        {
            //does not contain the configuration itself
            //is needed for logging purpose
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);

            // Invalid data only raises an error message; the caller still gets a FeatureData with
            // no items.
            InvokeErrorMessage(message, null);
        }
        else if (allowSaving)
        {
            // Versions 3 and above store the list of selected feature ids. Versions 2 and below
            // store only the boolean enabled flag.
            if (Model.FeatureVersion > 2)
            {
                //feature CONFIG
                var table = new DataTable(FeatureSet.Welvilor.EnabledFeatures);
                table.Columns.Add(FeatureSet.Welvilor.EnabledFeatures, typeof(string));

                // Each selected feature adds one row holding its id. The AloMin feature is left
                // out of the stored list even when it is selected.
                foreach (var facFeature in Data.Features)
                {
                    if (facFeature.Selected)
                    {
                        if (facFeature.FeatureId != FeatureSet.AloMin.FeatureId)
                        {
                            table.Rows.Add(facFeature.FeatureId);
                        }
                    }
                }

                var facConfigData = new FeatureItemData { ItemName = FeatureSet.Welvilor.EnabledFeatures, FeatureData = table };
                featureData.ItemData.Add(facConfigData.ItemName, facConfigData);

                // Save adds the key item, so version 3 and later data always holds both the
                // feature list and the key.
                Save(featureData);
            }
            else
            {
                //feature DATA
                var table = new DataTable(FeatureSet.Welvilor.Enabled);
                table.Columns.Add(FeatureSet.Welvilor.Enabled, typeof(bool));
                // One row with the enabled flag.
                table.Rows.Add(Data.FeatureEnabled);

                var facFeatureData = new FeatureItemData { ItemName = FeatureSet.Welvilor.Enabled, FeatureData = table };
                featureData.ItemData.Add(facFeatureData.ItemName, facFeatureData);

                // In this layout the key item is added only when the feature is enabled. This
                // matches Load_v0X_v8, which reads the key only for an enabled model.
                if (Data.FeatureEnabled)
                {
                    Save(featureData);
                }
            }
        }

        return featureData;
    }

    /// <summary>
    /// converts feature data into model data
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public FeatureViewModel SetFeatureData(FeatureData data,
                                           bool allowLoadingEnabled,
                                           bool allowLoadingConfiguration)
    {
        var featureVersion = Model.FeatureVersion;

        //First, make sure the conversion is possible. Ie. Do we support this conversion
        IFeatureConversion conversion = new WelvilorFeatureConverter();
        // Support for the stored version is checked before any conversion runs, so an unsupported
        // pair fails with an error and returns null before the data is changed.
        var conversionPossible = conversion.ConversionPossible(data, featureVersion);

        if (!conversionPossible)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
            return null;
        }

        var messageParameters = new List<string>();

        //Conversion is here. Let's do it!
        try
        {
            // Any exception thrown while converting is reported as invalid loaded data, and null
            // is returned.
            conversion.ConvertData(data, featureVersion, messageParameters);
        }
        catch (Exception)
        {
            InvokeErrorMessage(string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
            return null;
        }

        // Loading works on a clone, so a failed load leaves Model untouched. On success the caller
        // gets the clone.
        var model = (WelvilorViewModelData)Model.Clone();

        // The loader is chosen by the version read from data after conversion: 2 or lower uses the
        // enabled-flag layout, and anything higher uses the feature-list layout.
        if (data.FeatureVersion <= 2)
        {
            if (!Load_v0X_v8(model, data, allowLoadingEnabled, allowLoadingConfiguration))
            {
                return null;
            }
        }
        else
        {
            if (!Load(model, data, allowLoadingConfiguration))
            {
                return null;
            }
        }

        // Validation runs after loading, so the returned model's state matches the loaded values.
        model.Validate();

        return model;
    }

    #endregion

    #region Reading

    public override void ReadEnabled()
    {
        // Clearing the flag here makes HandleFeatureDataReceived treat the next result as a normal
        // read and not as the check before a write.
        _validateBeforeWriteAction = false;

        // When Script is not a WelvilorScriptV1, nothing is read and no callback is expected.
        var welvilorScript = Script as WelvilorScriptV1;

        if (welvilorScript != null)
        {
            ExecuteReadWriteFunction(() => welvilorScript.ReadEnabled(ReadNode), FeatureSet.Welvilor.Enabled);
        }
    }

    public override void ReadConfiguration()
    {
        // Only a WelvilorScriptV2 reads the feature list. Data.Features is passed along with the
        // read node.
        var welvilorScript = Script as WelvilorScriptV2;

        if (welvilorScript != null)
        {
            ExecuteReadWriteFunction(() => welvilorScript.ReadEnabledFeatures(ReadNode, Data.Features), FeatureSet.Welvilor.EnabledFeatures);
        }
    }

    #endregion

    #region Writing

    public override void WriteEnabled()
    {
        var script = Script as WelvilorScriptV1;

        if (script != null)
        {
            // The result is tagged with the Enabled name, which HandleFeatureDataReceived uses to
            // pick the branch that sets TempData.FeatureEnabled.
            ExecuteReadWriteFunction(() => script.WriteEnabled(Model.FeatureEnabled,
                                                                      WriteNode,
                                                                      _privilegesData.AllowConfigurationWrite),
                                     FeatureSet.Welvilor.Enabled);
        }
    }

    public override void WriteConfiguration()
    {
        var concreteModel = (WelvilorViewModel)Model;

        // For a V1 script with the feature enabled, the master keys are written first. The V2
        // check below then decides whether the feature list is written too.
        if (Script is WelvilorScriptV1 && concreteModel.FeatureEnabled)
        {
            WriteMasterKeys((WelvilorViewModelData)concreteModel);
        }

        var welvilorScript = Script as WelvilorScriptV2;
        if (welvilorScript == null)
        {
            return;
        }

        //the enabled features are read first and checked before the configuration is written
        if (!concreteModel.EnabledIsRead &&
            !CheckMasterKeys((WelvilorViewModelData)concreteModel) &&
            concreteModel.Features.Any(f => f.Selected))
        {
            // This branch runs when the device state is not yet known, the key set is incomplete
            // and at least one feature is selected. The write is put off: the enabled features are
            // read, and the callback later calls WriteConfiguration(Data). For example, with
            // EnabledIsRead false, Password2 empty and one feature selected, only the read happens
            // now.
            _validateBeforeWriteAction = true;
            ExecuteReadWriteFunction(() => welvilorScript.ReadEnabledFeatures(ReadNode,
                                                                         concreteModel.Features),
                                     FeatureSet.Welvilor.EnabledFeatures);
            return;
        }

        // The device state is already known, or the keys are complete, or nothing is selected, so
        // the write goes ahead at once.
        WriteConfiguration((WelvilorViewModelData)concreteModel);
    }

    #endregion

    #region Error handling

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Gets the table the script produced for the named item. The branches below assume it has
        // the rows and column for that name.
        var table = Script.GetData(featureName);

        if (_validateBeforeWriteAction)
        {
            // The flag is cleared before processing, so only this one callback finishes the
            // delayed write. A result under any other name clears it and does nothing more.
            _validateBeforeWriteAction = false;

            if (featureName == FeatureSet.Welvilor.EnabledFeatures)
            {
                var enabledFeatures = new List<string>();
                for (var i = 0; i < table.Rows.Count; i++)
                {
                    // Each row's cell holds a List<string>, and all lists are joined. The feature
                    // counts as enabled in the driver when at least one id came back.
                    enabledFeatures.AddRange((List<string>)table.Rows[i][FeatureSet.Welvilor.EnabledFeatures]);
                }

                SetEnabledInDriver(enabledFeatures.Any());

                // Validation runs again before WriteConfiguration, which returns at once when Data
                // is invalid.
                Data.Validate();
                WriteConfiguration(Data);
            }
        }
        else if (featureName == FeatureSet.Welvilor.Enabled)
        {
            var value = (bool)table.Rows[0][FeatureSet.Welvilor.Enabled];

            // Read results go into TempData, not into Data.
            TempData.FeatureEnabled = value;
            SetEnabledInDriver(value);
        }
        else if (featureName == FeatureSet.Welvilor.EnabledFeatures)
        {
            var enabledFeatures = new List<string>();
            for (var i = 0; i < table.Rows.Count; i++)
            {
                // Rows are joined the same way as in the pending-write branch, but here the ids
                // update TempData and no write follows.
                enabledFeatures.AddRange((List<string>)table.Rows[i][FeatureSet.Welvilor.EnabledFeatures]);
            }

            TempData.SetEnabledFeatures(enabledFeatures, true);
            SetEnabledInDriver(enabledFeatures.Any());
        }
        else if (featureName == FeatureSet.Welvilor.Password)
        {
            // The key comes back as four bytes. Each becomes decimal text, for example byte 7
            // gives "7".
            var passwordArray = (byte[])table.Rows[0][FeatureSet.Welvilor.Password];

            TempData.Password0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
            TempData.Password1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
            TempData.Password2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
            TempData.Password3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
        }
    }

    #endregion

    #endregion
    #region Non-public methods

    # region data check

    /// <summary>
    /// True only when none of the four key parts is null or empty.
    /// </summary>
    private static bool CheckMasterKeys(WelvilorViewModelData model)
    {
        return !string.IsNullOrEmpty(model.Password0.Value) &&
               !string.IsNullOrEmpty(model.Password1.Value) &&
               !string.IsNullOrEmpty(model.Password2.Value) &&
               !string.IsNullOrEmpty(model.Password3.Value);
    }

    /// <summary>
    /// The chained ORs return true when at least one of the four parts differs from string.Empty.
    /// For example, only Password3 set to "5" gives true, and all four empty gives false. A null
    /// part also counts as set, because null is not equal to string.Empty.
    /// </summary>
    private static bool CheckForEmptyViewModelData(WelvilorViewModelData model)
    {
        var nonEmptyPassword0 = model.Password0.Value != string.Empty;
        var nonEmptyPassword1 = model.Password1.Value != string.Empty || nonEmptyPassword0;
        var nonEmptyPassword2 = model.Password2.Value != string.Empty || nonEmptyPassword1;

        return model.Password3.Value != string.Empty || nonEmptyPassword2;
    }

    private void SetEnabledInDriver(bool isEnabled)
    {
        // TempData is changed only when the base reports that the last read or write succeeded. A
        // failed read leaves EnabledIsRead as it was.
        if (ReadWriteResult)
        {
            TempData.IsEnabledInDriver = isEnabled;
            TempData.EnabledIsRead = true;
        }
    }
    #endregion

    #region save

    private void WriteConfiguration(WelvilorViewModelData concreteModel)
    {
        // Nothing is written when Data is invalid. The checks below look at Data, and only the
        // empty-key test uses the parameter.
        if (!Data.IsValid)
        {
            return;
        }

        var welvilorScript = (WelvilorScriptV2)Script;
        if (welvilorScript == null)
        {
            return;
        }

        // Keys are written when a feature is selected and either all four parts are filled or the
        // driver does not report the feature as enabled, and only if at least one part is set.
        // Otherwise EnabledIsRead is reset, so the next WriteConfiguration reads the device state
        // again.
        if (Data.Features.Any(f => f.Selected) &&
            (CheckMasterKeys(Data) || !Data.IsEnabledInDriver))
        {
            if (CheckForEmptyViewModelData(concreteModel))
            {
                WriteMasterKeys(Data);
            }
        }
        else
        {
            Data.EnabledIsRead = false;
        }

        // The feature list is written every time the validity and script checks pass, whether or
        // not keys were written.
        ExecuteReadWriteFunction(() => welvilorScript.WriteEnabledFeatures(Data.Features, WriteNode),
                                 FeatureSet.Welvilor.EnabledFeatures);

        // An extra multi-channel write runs when any feature id, trimmed and lowercased, ends with
        // one of the two suffixes from MessageResolver. All features are checked, selected or not.
        if (Data.Features.Any(f => f.FeatureId.Trim().ToLower().EndsWith(MessageResolver.po(4756)) ||
                                   f.FeatureId.Trim().ToLower().EndsWith(MessageResolver.po(4777))))
        {
            ExecuteReadWriteFunction(() => welvilorScript.WriteMultiChannelEnabledFeatures(Data.Features, WriteNode),
                                     FeatureSet.Welvilor.EnabledFeatures);
        }
    }

    /// <summary>
    /// Gets the keys from the model and writes them to the device.
    /// </summary>
    private void WriteMasterKeys(WelvilorViewModelData viewModel)
    {
        // Each part is parsed as a byte, and an empty or null part becomes 0. For example, "12",
        // "", "3", "" gives {12, 0, 3, 0}. byte.Parse throws for text that is not a number from 0
        // to 255.
        var password = new byte[4];

        password[0] = (byte)(string.IsNullOrEmpty(viewModel.Password0.Value)
                            ? 0
                            : byte.Parse(viewModel.Password0.Value));
        password[1] = (byte)(string.IsNullOrEmpty(viewModel.Password1.Value)
                            ? 0
                            : byte.Parse(viewModel.Password1.Value));
        password[2] = (byte)(string.IsNullOrEmpty(viewModel.Password2.Value)
                            ? 0
                            : byte.Parse(viewModel.Password2.Value));
        password[3] = (byte)(string.IsNullOrEmpty(viewModel.Password3.Value)
                            ? 0
                            : byte.Parse(viewModel.Password3.Value));

        // Script must be a WelvilorScript for this call. The result is tagged with the Password
        // name.
        ExecuteReadWriteFunction(() => ((WelvilorScript)Script).WritePassword(password, WriteNode, _privilegesData.AllowEnabledWrite),
                                FeatureSet.Welvilor.Password);
    }

    private void Save(FeatureData data)
    {
        // The key is stored as one string cell: the converted bytes when any part is set, or an
        // empty string when none is.
        var table = new DataTable(FeatureSet.Welvilor.Password);
        table.Columns.Add(FeatureSet.Welvilor.Password, typeof(string));

        // Once any part is set, all four are parsed directly, so each part must then hold a number
        // from 0 to 255; empty parts are not turned into 0 here.
        if (!(Data.Password0.Value.Equals(string.Empty) &&
              Data.Password1.Value.Equals(string.Empty) &&
              Data.Password2.Value.Equals(string.Empty) &&
              Data.Password3.Value.Equals(string.Empty)))
        {
            var password = new byte[4];
            password[0] = byte.Parse(Data.Password0.Value);
            password[1] = byte.Parse(Data.Password1.Value);
            password[2] = byte.Parse(Data.Password2.Value);
            password[3] = byte.Parse(Data.Password3.Value);
            table.Rows.Add(ConversionDllWrapper.Convert(password));
        }
        else
        {
            // An empty string marks that there is no key. Both loaders check for it and skip
            // decoding.
            table.Rows.Add(string.Empty);
        }

        var passwordFeatureData = new FeatureItemData
        {
            ItemName = FeatureSet.Welvilor.Password,
            FeatureData = table
        };
        data.ItemData.Add(passwordFeatureData.ItemName, passwordFeatureData);
    }

    #endregion

    #region load

    /// <summary>
    /// converts feature data into model data
    /// </summary>
    /// <param name="tempModel"> </param>
    /// <param name="data"></param>
    private bool Load_v0X_v8(WelvilorViewModelData tempModel,
                            FeatureData data,
                            bool allowLoadingEnabled,
                            bool allowLoadingConfiguration)
    {
        // The Enabled item is required in the old layout. Without it the load reports an error and
        // SetFeatureData returns null.
        if (!data.ItemData.ContainsKey(FeatureSet.Welvilor.Enabled))
        {
            var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(message, null);

            return false;
        }

        if (allowLoadingEnabled)
        {
            var enableData = data.ItemData[FeatureSet.Welvilor.Enabled];

            // Loading the flag also clears the keys and their verify copies, so values from the
            // cloned model do not carry over.
            tempModel.FeatureEnabled = (bool)enableData.FeatureData.Rows[0][FeatureSet.Welvilor.Enabled];

            //keys have no default value
            tempModel.Password0.Value = string.Empty;
            tempModel.Password1.Value = string.Empty;
            tempModel.Password2.Value = string.Empty;
            tempModel.Password3.Value = string.Empty;

            tempModel.Verify0.Value = string.Empty;
            tempModel.Verify1.Value = string.Empty;
            tempModel.Verify2.Value = string.Empty;
            tempModel.Verify3.Value = string.Empty;
        }

        // The key is read only when loading configuration is allowed and the model is enabled.
        // When allowLoadingEnabled is false, that enabled value comes from the cloned model, not
        // from data.
        if (allowLoadingConfiguration && tempModel.FeatureEnabled)
        {
            if (!data.ItemData.ContainsKey(FeatureSet.Welvilor.Password))
            {
                var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                InvokeErrorMessage(message, null);

                return false;
            }

            var passwordData = data.ItemData[FeatureSet.Welvilor.Password];
            var passwordString = (string)passwordData.FeatureData.Rows[0][FeatureSet.Welvilor.Password];

            // An empty stored key is not decoded into zeros.
            if (passwordString != string.Empty)
            {
                // The decoded bytes fill the key fields and the verify fields with the same
                // decimal text, so each pair matches after loading.
                var passwordArray = ConversionDllWrapper.DeConvert(passwordString);

                tempModel.Password0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                tempModel.Password1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                tempModel.Password2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                tempModel.Password3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);

                tempModel.Verify0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                tempModel.Verify3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
            }
        }

        return true;
    }

    private bool Load(WelvilorViewModelData tempModel, FeatureData data, bool allowLoadingConfiguration)
    {
        if (allowLoadingConfiguration)
        {
            // A model with no features loads nothing and reports success, the same as when loading
            // configuration is not allowed.
            if (tempModel.Features.Any())
            {
                // Only the key item's presence is checked. The EnabledFeatures item is then read
                // from the dictionary directly.
                if (data.ItemData.ContainsKey(FeatureSet.Welvilor.Password))
                {
                    //overrides the current settings (selections) with default settings before
                    //These values will, very likely, be overwritten when data from the device will be loaded

                    var configFeatureData = data.ItemData[FeatureSet.Welvilor.EnabledFeatures];
                    //get data
                    var enabledFeatures = (from DataRow row in configFeatureData.FeatureData.Rows
                                           select row.Field<string>(FeatureSet.Welvilor.EnabledFeatures)).ToList();
                    //sets them in the Model -> force update
                    tempModel.SetEnabledFeatures(enabledFeatures, false);
                                          
                    //keys have no default value
                    tempModel.Password0.Value = string.Empty;
                    tempModel.Password1.Value = string.Empty;
                    tempModel.Password2.Value = string.Empty;
                    tempModel.Password3.Value = string.Empty;

                    tempModel.Verify0.Value = string.Empty;
                    tempModel.Verify1.Value = string.Empty;
                    tempModel.Verify2.Value = string.Empty;
                    tempModel.Verify3.Value = string.Empty;

                    //gets settings of the device
                    var passwordData = data.ItemData[FeatureSet.Welvilor.Password];
                    // The key row is read after all eight fields were cleared, so an empty stored
                    // key leaves them all empty.
                    var passwordString = (string)passwordData.FeatureData.Rows[0][FeatureSet.Welvilor.Password];

                    if (passwordString != string.Empty)
                    {
                        //initializes the model for the password
                        //field this means - data is set at least once from device
                        var passwordArray = ConversionDllWrapper.DeConvert(passwordString);

                        tempModel.Password0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                        tempModel.Password1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                        tempModel.Password2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                        tempModel.Password3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);

                        tempModel.Verify0.Value = passwordArray[0].ToString(CultureInfo.InvariantCulture);
                        tempModel.Verify1.Value = passwordArray[1].ToString(CultureInfo.InvariantCulture);
                        tempModel.Verify2.Value = passwordArray[2].ToString(CultureInfo.InvariantCulture);
                        tempModel.Verify3.Value = passwordArray[3].ToString(CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    // A missing key item fails the whole load when the model has features, and
                    // SetFeatureData then returns null.
                    var message = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
                    InvokeErrorMessage(message, null);

                    return false;
                }
            }
        }

        // Reached when nothing needed loading or the feature-list layout loaded fully.
        return true;
    }

    #endregion

    #endregion


}
#endregion
