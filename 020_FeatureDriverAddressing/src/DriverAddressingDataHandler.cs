/*
 * Maps the driver addressing feature between three forms: the view model, the FeatureData tables
 * saved to and loaded from files, and device reads and writes through the feature script.
 * GetFeatureData builds one single-row table per item from Data when the model is valid and saving
 * is allowed. SetFeatureData runs the reverse path: it first brings file data to the model's
 * feature version through DriverAddressingConverter, then fills a clone of the model.
 * ReadConfiguration and WriteConfiguration queue script requests per item, and
 * HandleFeatureDataReceived copies each reply into TempModel rather than Model. Personality takes
 * part in these paths only when the model reports HasPersonality or the file contains it.
 */
using System;
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Interfaces;
using System.Collections.Generic;
using FeatureDriverAddressing;
using Utility;

    class DriverAddressingDataHandler : FeatureDataHandlerBase, IFileDataHandler
    {
		public DriverAddressingDataHandler(DriverAddressingViewModel model) : base(model, FeatureSet.DriverAddressing)
		{
		}

		/// <summary>
		/// Both properties cast on every access, so Model and TempModel must be
		/// DriverAddressingViewModelData instances, or an InvalidCastException is thrown.
		/// </summary>
		private DriverAddressingViewModelData Data => (DriverAddressingViewModelData)Model;
		private DriverAddressingViewModelData TempData => (DriverAddressingViewModelData)TempModel;

		public bool	IsDataValidForSaving()
		{
			// Saving depends only on the model's own validation; no value is checked here.
			return Model.IsValid;
		}
		
        public FeatureData GetFeatureData(bool allowSaving)
		{
			// The result carries the model's id, extension and version even when it holds no
			// items, which happens when allowSaving is false or the model is invalid.
			FeatureData featureData = new FeatureData(this.FeatureId, this.Model.FeatureIdExtension, this.Model.FeatureVersion);			

			if (Model.IsValid)
			{
				if (allowSaving)
				{
					// Driver Addressing
					DataTable nvPersonality = new DataTable(FeatureSet.DriverAddressing.DmxAddress);
					nvPersonality.Columns.Add(FeatureSet.DriverAddressing.DmxAddress, typeof(int));
					// Each item is a one-row table whose columns are named after the values;
					// SetFeatureData reads row 0 by the same names, so the names must stay in
					// step.
					nvPersonality.Rows.Add(Data.DmxAddress.Value);

					FeatureItemData personalityDataItem = new FeatureItemData()
					{
                        ItemName = FeatureSet.DriverAddressing.DmxAddress,
						FeatureData = nvPersonality
					};
					featureData.ItemData.Add(personalityDataItem.ItemName, personalityDataItem);

					// Personality
					if (Data.HasPersonality)
					{
						// Written only when the model has a personality, so files saved from such
						// a model hold three items and otherwise two.
						DataTable personality = new DataTable(FeatureSet.DriverAddressing.Personality);
                        personality.Columns.Add(FeatureSet.DriverAddressing.Personality, typeof(byte));
						personality.Rows.Add(Data.Personality.Value);

						FeatureItemData featureItemData = new FeatureItemData()
						{
							ItemName = FeatureSet.DriverAddressing.Personality,
							FeatureData = personality
						};
						featureData.ItemData.Add(featureItemData.ItemName, featureItemData);
					}

					// Grouping
					DataTable grouping = new DataTable(FeatureSet.DriverAddressing.Grouping);
					grouping.Columns.Add(FeatureSet.DriverAddressing.GroupSize, typeof(int));
					grouping.Columns.Add(FeatureSet.DriverAddressing.GroupAddress, typeof(int));
					// Size and address share one row so they are loaded and written together.
					grouping.Rows.Add(Data.GroupSize.Value, Data.GroupAddress.Value);

					FeatureItemData groupingDataItem = new FeatureItemData()
					{
                        ItemName = FeatureSet.DriverAddressing.Grouping,
						FeatureData = grouping
					};
					featureData.ItemData.Add(groupingDataItem.ItemName, groupingDataItem);
				}
			}
			else
			{
				// On an invalid model an error is raised, but an empty FeatureData is still
				// returned, not null.
				string message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, this.FeatureId);
				string details = null;
				InvokeErrorMessage(message, details);
			}

			return featureData;
		}

		public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
        {
			FeatureViewModel model = null;

			// The target is the model's version, so file data is converted to what the loaded page
			// expects.
			int version = this.Model.FeatureVersion;

			// Try to convert the data to the expected version
			IFeatureConversion featureVersionConverter = new DriverAddressingConverter();
			// Versions 1 and 2 convert into each other; data already at the model version needs
			// no conversion, and ConvertData leaves it untouched.
			if (data.FeatureVersion == version || featureVersionConverter.ConversionPossible(data, version))
			{
				List<string> warnings = new List<string>();
				try
				{
					// The converter changes data in place and updates its FeatureVersion. For
					// example, a version 1 file loaded into a version 2 model gains a Personality
					// item with value 1 if it lacked one, while a version 2 file loaded into a
					// version 1 model loses its Personality item. Warnings are collected but not
					// shown.
					featureVersionConverter.ConvertData(data, version, warnings);
				}
				catch (Exception)
				{
					// There was an issue when trying to go from one version to the other
					string message = String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId);
					InvokeErrorMessage(message, null);
					return null;
				}
			}
			else
			{
				// The data is not valid
				string message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion);
				// Reached for any version pair the converter rejects, including a version 1 file
				// whose Personality exceeds 3 when the model is version 2.
				InvokeErrorMessage(message, null);
				return null;
			}

			// At this point, the data should be valid, but check to be sure...
			if (!data.ItemData.ContainsKey(FeatureSet.DriverAddressing.DmxAddress) ||
                !data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Grouping))
			{
				// Invalid
				string message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, this.FeatureId);
				InvokeErrorMessage(message, null);
				return null;
			}

			// Values go into a clone so the current model stays unchanged if loading stops early;
			// the clone is returned for the caller to apply.
			model = (DriverAddressingViewModelData)Model.Clone();

			// Load in values
			if (allowLoadingConfiguration)
			{
                // DMX Address
                FeatureItemData nvPersonalityDataItem = data.ItemData[FeatureSet.DriverAddressing.DmxAddress];
				((DriverAddressingViewModelData)model).DmxAddress.Value = (int)nvPersonalityDataItem.FeatureData.Rows[0][FeatureSet.DriverAddressing.DmxAddress];
								
                // Grouping
                FeatureItemData groupingDataItem = data.ItemData[FeatureSet.DriverAddressing.Grouping];
                ((DriverAddressingViewModelData)model).GroupSize.Value = (int)groupingDataItem.FeatureData.Rows[0][FeatureSet.DriverAddressing.GroupSize];
                ((DriverAddressingViewModelData)model).GroupAddress.Value = (int)groupingDataItem.FeatureData.Rows[0][FeatureSet.DriverAddressing.GroupAddress];

                // Personality data is optional, depending on version
                if (data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
				{
                    // The direct cast unboxes the cell, so the column must hold a byte, as the
                    // tables built by GetFeatureData and the converter do.
                    FeatureItemData personalityDataItem = data.ItemData[FeatureSet.DriverAddressing.Personality];
					((DriverAddressingViewModelData)model).Personality.Value = (byte)personalityDataItem.FeatureData.Rows[0][FeatureSet.DriverAddressing.Personality];                    
				}
			}

			// We do not read model validity for read-only, since the data
			// will still be displayed (and may be editable depending on the model)

			model.Validate();

			// Validate runs whether or not configuration was loaded, so the returned model
			// reflects validation of its current values.
			return model;
		}

        public override void	ReadConfiguration()
		{
			// Driver Addressing

            DriverAddressingScript addressingScript = (DriverAddressingScript)Script;
            // Requests are queued in the order DMX address, personality, grouping, each tagged
            // with its item name.
            ExecuteReadWriteFunction(() => addressingScript.RequestDmxAddress(ReadNode), FeatureSet.DriverAddressing.DmxAddress);
            // Personality is skipped when the model has none, matching GetFeatureData.
            if (Data.HasPersonality)
			{
                ExecuteReadWriteFunction(() => addressingScript.RequestPersonality(ReadNode), FeatureSet.DriverAddressing.Personality);
            }

            ExecuteReadWriteFunction(() => addressingScript.RequestGrouping(ReadNode), FeatureSet.DriverAddressing.Grouping);
        }

		public override void	WriteConfiguration()
		{
			// Driver Addressing
			DriverAddressingScript addressingScript = (DriverAddressingScript)Script;

			// Values from Data are read when each lambda runs, not when it is created.
			ExecuteReadWriteFunction(() => addressingScript.RequestSetDmxAddress(Data.DmxAddress.Value, WriteNode), FeatureSet.DriverAddressing.DmxAddress);
            if (Data.HasPersonality)
            {
                ExecuteReadWriteFunction(() => addressingScript.RequestSetPersonality(Data.Personality.Value, WriteNode), FeatureSet.DriverAddressing.Personality);
            }
            ExecuteReadWriteFunction(() => addressingScript.RequestSetGrouping(Data.GroupSize.Value, Data.GroupAddress.Value, WriteNode), FeatureSet.DriverAddressing.Grouping);
        }

		public override void	HandleFeatureDataReceived(string featureName)
		{
			// A reply table may hold any subset of the columns. Each column present sets the
			// matching TempData value from row 0, and absent ones leave TempData as it was. For
			// example, a grouping reply updates both group fields, while a DMX reply updates only
			// the address.
			DataTable nvValues = Script.GetData(featureName);

			// Directly set the NVs in the TempModel
			if( nvValues.Columns.Contains( FeatureSet.DriverAddressing.DmxAddress ))
			{ 
				TempData.DmxAddress.Value = (int)nvValues.Rows[0][FeatureSet.DriverAddressing.DmxAddress];
            }
			if( nvValues.Columns.Contains( FeatureSet.DriverAddressing.Personality ) )
			{ 
				TempData.Personality.Value = (byte)nvValues.Rows[0][FeatureSet.DriverAddressing.Personality];
			}
			if( nvValues.Columns.Contains( FeatureSet.DriverAddressing.GroupSize ) )
			{ 
				TempData.GroupSize.Value = (int)nvValues.Rows[0][FeatureSet.DriverAddressing.GroupSize];
			}
			if( nvValues.Columns.Contains( FeatureSet.DriverAddressing.GroupAddress ) )
			{ 
				TempData.GroupAddress.Value = (int)nvValues.Rows[0][FeatureSet.DriverAddressing.GroupAddress];
			}
		}
    }
