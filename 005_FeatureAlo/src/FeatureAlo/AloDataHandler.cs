using System.Collections.Generic;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAlo
{
   /// <summary>
   /// Handler for reading and writing all configuration (including enabled) that AOC plus PWM feature supports.
   /// Also, supports sending and receiving data to and from the user interface.
   /// </summary>
   internal class AloDataHandler : FeatureDataHandlerBase, IFileDataHandler
   {
      #region Fields

      /// <summary>
      /// Static, so one value is shared by every AloDataHandler instance rather than held per
      /// handler.
      /// </summary>
      private static int activeIndex;

      #endregion

      #region Constructors

      /// <summary>
      /// Initialize an AloDataHandler instance.
      /// </summary>
      /// <param name="model">ViewModel of the ALO feature needed to initialze FeatureDataHandlerBase</param>
      public AloDataHandler(AloViewModel model) : base(model, FeatureSet.Alo) { }

      #endregion

      #region Properties

      /// <summary>
      /// Gets or sets the active index for Automatic Luminance Optimization feature.
      /// </summary>
      public static int ActiveIndex
      {
         get { return activeIndex; }
         set { activeIndex = value; }
      }

      #endregion

      #region Private Properties

      /// <summary>
      /// Gets the ViewModel instance that is currently used in the DataHandler.
      /// </summary>
      private AloViewModelData IViewModelData
      {
         get
         {
            // Direct cast, so an InvalidCastException is thrown if Model is not an
            // AloViewModelData.
            return (AloViewModelData)this.Model;
         }
      }


      /// <summary>
      /// Gets the temporary ViewModel instance that is currently used in the DataHandler.
      /// </summary>
      private AloViewModelData TempViewModelData
      {
         get
         {
            // Same rule as the live model: TempModel must be an AloViewModelData or this cast
            // throws.
            return (AloViewModelData)this.TempModel;
         }
      }

      #endregion

      #region IFileDataHandler Members

      /// <summary>
      /// Checks if the current Feature ViewModel contains valid data for saving (according to the validation rules)
      /// </summary>
      /// <returns>Indication of whether it is valid or not</returns>
      public bool IsDataValidForSaving()
      {
         // Validity is taken as the model currently reports it; nothing is re-validated here.
         return this.Model.IsValid;
      }

      /// <summary>
      /// Gets the current FeatureData that is stored inside the ViewModel.
      /// </summary>
      /// <param name="allowSaving">Allow this Featue to save the data in the FeatureData</param>
      /// <returns>FeatureData which was asked for, by using the current configuration inside a FeatureViewModel</returns>
      public FeatureData GetFeatureData(bool allowSaving)
      {
         // Created before the validity check, so an invalid model still yields a FeatureData, only
         // with no items, never null.
         FeatureData returnValue = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);
         bool isValid = this.Model.IsValid;

         if (isValid == false)
         {
            string text = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
            // The caller sees the failure through this message and the empty ItemData, not through
            // an exception.
            this.InvokeErrorMessage(text, null);
            return returnValue;
         }
         else
         {
            /* Create a dataset that will be added to the Outer Data Table */
            DataTable featureData = new DataTable(FeatureSet.Alo.Value);
            /* Define the Columns in the Dataset */
            featureData.Columns.Add(FeatureSet.Alo.Value, typeof(int));

            /* Set only the values that have been set and validated to the Outer Data Table */
            featureData.Rows.Add(this.IViewModelData.AloValue.Value);

            /* Put it in a container to be able to put in the FeatureData */
            FeatureItemData dataToWrite = new FeatureItemData();
            // The table name, column name and item key are all FeatureSet.Alo.Value;
            // SetFeatureData looks the value up by that same key and column.
            dataToWrite.ItemName = FeatureSet.Alo.Value;
            dataToWrite.FeatureData = featureData;

            /* Create a FeatureItemData Dictionary that will carry the ItemName of the Subfeature and the current DataSet for this Sub Feature. */
            returnValue.ItemData.Add(dataToWrite.ItemName, dataToWrite);

            /* ---------------------Setup the Enabled-Status data---------------------- */

            /* Create a dataset that will be added to the Outer Data Table */
            DataTable featureEnabledData = new DataTable(FeatureSet.Alo.Enabled);
            /* Define the Columns in the Dataset */
            featureEnabledData.Columns.Add(FeatureSet.Alo.Enabled, typeof(bool));

            /* Set only the values that have been set and validated to the Outer Data Table */
            featureEnabledData.Rows.Add(this.Model.FeatureEnabled);

            /* Put it in a container to be able to put in the FeatureData */
            dataToWrite = new FeatureItemData();
            // Stored under FeatureSet.Alo.Enabled, the key SetFeatureData requires alongside the
            // value item.
            dataToWrite.ItemName = FeatureSet.Alo.Enabled;
            dataToWrite.FeatureData = featureEnabledData;

            /* Create a FeatureItemData Dictionary that will carry the ItemName of the Subfeature and the current DataSet for this Sub Feature. */
            returnValue.ItemData.Add(dataToWrite.ItemName, dataToWrite);

            return returnValue;
         }
      }

      /// <summary>
      /// Sets the received data to the ALO feature. Also check the received data for validation.
      /// This method updates the ViewModel AND the UI
      /// </summary>
      /// <param name="data">Data to set</param>
      /// <param name="allowLoadingEnabled">Load the Enabled status from file</param>
      /// <param name="allowLoadingConfiguration">Load the Configuration status from file</param>
      /// <returns>Returns the ViewModel with the new Data from the datahandler. In case of an error, a null ViewModel is returned</returns>
      public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
      {
         // Both items must be present even when only one of them is allowed to load; a missing key
         // returns null instead of a partial load.
         if ((data.ItemData.ContainsKey(FeatureSet.Alo.Enabled) == false) || (data.ItemData.ContainsKey(FeatureSet.Alo.Value) == false))
         {
            string text = string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
            this.InvokeErrorMessage(text, null);

            return null;
         }
         else
         {

            /* Because we cant modify the whole class itself we have to clone this and then validate that clone and when its valid back to this one */
            AloViewModelData newData = (AloViewModelData)this.Model.Clone();

            /* Load the Enabled status for the Feature, when set to do so */
            if (allowLoadingEnabled == true)
            {
               FeatureItemData serializedFeatureItemData = data.ItemData[FeatureSet.Alo.Enabled];
               // Reads only the first row; an empty table throws, and a cell that is not a bool
               // throws on the cast.
               newData.FeatureEnabled = (bool)serializedFeatureItemData.FeatureData.Rows[0][FeatureSet.Alo.Enabled];
            }

            if ((allowLoadingConfiguration == true) && (data.ItemData.ContainsKey(FeatureSet.Alo.Value) == true))
            {
               FeatureItemData serializedFeatureItemData = data.ItemData[FeatureSet.Alo.Value];

               // The first row must hold an int under FeatureSet.Alo.Value, or the cast throws.
               newData.AloValue.Value = (int)serializedFeatureItemData.FeatureData.Rows[0][FeatureSet.Alo.Value];

               // PWM enabled follows the clone's AOC flag, which comes from the current model, not
               // from the file.
               newData.PwmEnabled = newData.AocEnabled;

               // Must stay after the value is assigned, since the width is calculated from newData
               // as it stands then.
               newData.PwmWidth = AloUtility.CalculatePwmWidthValue(newData);
            }

            // Runs whether or not anything was loaded, so flags and width derived above are
            // validated together.
            newData.Validate();

            return newData;
         }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Each script type is checked separately; if Script matches neither, nothing is read and no
      /// error is raised.
      /// </summary>
      public override void ReadEnabled()
      {
         AloFeatureScript2 aloScript = this.Script as AloFeatureScript2;

         if (aloScript != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloScript.RefreshEnabled(this.ReadNode);
            }, FeatureSet.Alo.Enabled);
         }

         // This check does not depend on the one above, so a script matching both types is read
         // twice.
         AloFeatureScript aloPwmScript = this.Script as AloFeatureScript;

         if (aloPwmScript != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloPwmScript.SendEnabledState(this.ReadNode);
            }, FeatureSet.Alo.Enabled);
         }

      }

      public override void ReadConfiguration()
      {
         AloFeatureScript2 aloScript = this.Script as AloFeatureScript2;

         if (aloScript != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloScript.RefreshValue(this.ReadNode);
            }, FeatureSet.Alo.Value);
         }

         // Reads AOC state, value and PWM state as three separate requests, each tagged with its
         // own item name.
         AloFeatureNode aloPwmScriptV1 = this.Script as AloFeatureNode;

         if (aloPwmScriptV1 != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloPwmScriptV1.SendAocState(this.ReadNode);
            }, FeatureSet.Alo.AocEnabled);

            this.ExecuteReadWriteFunction(() =>
            {
               aloPwmScriptV1.SendValueState(this.ReadNode);
            }, FeatureSet.Alo.Value);

            this.ExecuteReadWriteFunction(() =>
            {
               aloPwmScriptV1.SendPwmState(this.ReadNode);
            }, FeatureSet.Alo.PwmCtrl);
         }
      }

      public override void WriteConfiguration()
      {
         // Captured before queuing, so the value writes use these values even if the model changes
         // before the lambdas run.
         bool enabled = this.IViewModelData.FeatureEnabled;
         int aloValue = this.IViewModelData.AloValue.Value;

         AloFeatureScript2 aloScript = this.Script as AloFeatureScript2;

         bool isAloWrite = this.IViewModelData.IsAloWrite;

         if (aloScript != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloScript.QueueWrite(enabled, aloValue, this.WriteNode);
            }, FeatureSet.Alo.Value);
         }

         AloFeatureNode aloPwmScriptV1 = this.Script as AloFeatureNode;

         if (aloPwmScriptV1 != null)
         {
            this.ExecuteReadWriteFunction(() =>
            {
               aloPwmScriptV1.SendValueUpdate(enabled, aloValue, this.WriteNode);
            }, FeatureSet.Alo.Value);

            // PWM control is only sent when IsAloWrite is set; otherwise only enabled and value
            // are written.
            if (isAloWrite == true)
            {
               this.ExecuteReadWriteFunction(() =>
               {
                  // Unlike enabled and aloValue, AocEnabled and PwmWidth are read from the model
                  // when the lambda runs, not beforehand.
                  aloPwmScriptV1.SendPwmControlUpdate(this.IViewModelData.AocEnabled, this.IViewModelData.PwmWidth, this.WriteNode);
               }, FeatureSet.Alo.PwmCtrl);
            }
         }
      }

      #endregion

      #region FeatureDataHandlerBase Members

      /// <summary>
      /// This function handles the data receiving in a temporary dataset.
      /// This then can be collected by the application and formed into a new FeatureData
      /// </summary>
      /// <param name="featureName">Received FeatureItem from the device</param>
      public override void HandleFeatureDataReceived(string featureName)
      {
         if (featureName == FeatureSet.Alo.Enabled)
         {
            // While IsAloWrite is set, received enabled state is ignored so the temporary model
            // keeps its own values.
            if (this.TempViewModelData.IsAloWrite == false)
            {
               DataTable dataTable = this.Script.GetData(featureName);
               this.TempViewModelData.FeatureEnabled = (bool)dataTable.Rows[0][FeatureSet.Alo.Enabled];
            }
         }
         else if (featureName == FeatureSet.Alo.Value)
         {
            // Same rule as for the enabled state: received values are dropped while IsAloWrite is
            // set.
            if (this.TempViewModelData.IsAloWrite == false)
            {
               DataTable dataTable = this.Script.GetData(featureName);

               this.TempViewModelData.AloValue.Value = (int)dataTable.Rows[0][FeatureSet.Alo.Value];
            }
         }
         else if (featureName == FeatureSet.Alo.PwmCtrl)
         {
            // Period and pulse width are each read from their own table.
            DataTable dataTable = this.Script.GetData(FeatureSet.Alo.PwmPeriod);
            
            this.TempViewModelData.PwmPeriod = (int)dataTable.Rows[0][FeatureSet.Alo.PwmPeriod];

            dataTable = this.Script.GetData(FeatureSet.Alo.PwmPulseWidth);
            this.TempViewModelData.PwmWidth = (int)dataTable.Rows[0][FeatureSet.Alo.PwmPulseWidth];

            dataTable = this.Script.GetData(FeatureSet.Alo.PwmEnabled);
            // The enabled flag comes from its own table, read by the PwmEnabled name.
            this.TempViewModelData.PwmEnabled = (bool)dataTable.Rows[0][FeatureSet.Alo.PwmEnabled];
         }
         else if (featureName == FeatureSet.Alo.AocValue)
         {
            // AOC value and AOC enabled are stored whatever IsAloWrite says, unlike enabled state
            // and value.
            DataTable dataTable = this.Script.GetData(featureName);

            this.TempViewModelData.AocValue = (int)dataTable.Rows[0][FeatureSet.Alo.AocValue];
         }
         else if (featureName == FeatureSet.Alo.AocEnabled)
         {
            DataTable dataTable = this.Script.GetData(featureName);

            this.TempViewModelData.AocEnabled = (bool)dataTable.Rows[0][FeatureSet.Alo.AocEnabled];
         }
      }

      #endregion
   }
}
