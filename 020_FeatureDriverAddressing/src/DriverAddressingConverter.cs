using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using Utility;

    /// <summary>
    /// Converts driver addressing feature data between versions 1 and 2; the difference is that
    /// version 2 always carries a Personality item.
    /// </summary>
    class DriverAddressingConverter : IFeatureConversion
	{
		public bool ConversionPossible(FeatureData data, int targetVersion)
		{
			// The feature version can either be 1 or 2, so no other checks needed
			if ((data.FeatureVersion == 1) && (targetVersion == 2))
			{
				// Only the first row of the Personality table is checked, as every writer in this
				// feature stores a single row.
				if (data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
				{
					FeatureItemData personality = data.ItemData[FeatureSet.DriverAddressing.Personality];

					// If any personality value is outside the range 1 -> 3, then we cannot update, since
					// we must keep the value. This is because Personality was renamed from LEVEL to DALI.
					// So, if we allowed conversion to occur, and there was a value higher than 2 in the file,
					// then when loading that file, it would default to 0 and elsewhere in the device the value
					// would remain, leading to the hardware not knowing what personality was to be used.
					// Therefore at this point we say that a conversion is not possible, and the user will then
					// have to use Convert Legacy Configuration in the device actions.
					if (Convert.ToByte(personality.FeatureData.Rows[0][FeatureSet.DriverAddressing.Personality]) > 3)
					{
						return false;
					}
				}

				// No problem in converting to 2
				return true;
			}
			// The Personality item is going away. At this point we will rely on the warnings to let users know that
			// values will be lost if they save their data. That is, if they want to save the params without Personality,
			// we will not prevent that. The Personality item will just be skipped in the feature binary.
			// Note that if the user goes back AFTER conversion to use the file from dn2 and version 1, then 
			// the hardware will ignore the unknown record 
			if ((data.FeatureVersion == 2) && (targetVersion == 1))
			{
				// Good to go
				return true;
			}

			// No other conversions are supported
			return false;
		}

		/// <summary>
		/// Equal versions fall through both branches and leave the data untouched; warnings are
		/// never filled here.
		/// </summary>
		public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
		{
			if (data.FeatureVersion < targetVersion)  // Upgrade
			{
				ConvertUpgrade(data, targetVersion);
			}
			else if (data.FeatureVersion > targetVersion) // Downgrade
			{
				ConvertDowngrade(data, targetVersion);
			}
		}

		#region Private

		private void ConvertUpgrade(FeatureData data, int targetVersion)  // Upgrade
		{
			//If we are going from version 1 to 2
			if ((data.FeatureVersion == 1) && (targetVersion >= 2))
			{
				// Any target of 2 or more goes through the 1 to 2 step, which always stamps
				// version 2, so a higher target ends at version 2.
				this.ConvertFromVersion1To2(data, targetVersion);
			}
		}

		private void ConvertDowngrade(FeatureData data, int targetVersion)  // Downgrade
		{
			// If we are going from version 2 to 1
			if ((data.FeatureVersion == 2) && (targetVersion < 2))
			{
				// Any target below 2 is treated as version 1, including 0 or negative targets.
				this.ConvertFromVersion2To1(data);
			}
		}

		private void	ConvertFromVersion1To2(FeatureData data, int version)
		{
			FeatureItemData featureItemData;  
			if( data.FeatureVersion == 1 )
			{
				if (!data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
				{
					// Version 1 data without a Personality item gets one row holding 1, so code
					// reading version 2 data can rely on the item being there.
					DataTable personalityDataTable = new DataTable(FeatureSet.DriverAddressing.Personality);
					personalityDataTable.Columns.Add(FeatureSet.DriverAddressing.Personality, typeof(byte));
					personalityDataTable.Rows.Add((byte)1);
					featureItemData = new FeatureItemData()
					{
						ItemName = FeatureSet.DriverAddressing.Personality,
						FeatureData = personalityDataTable
					};
					data.ItemData.Add(featureItemData.ItemName, featureItemData);
				}

				// The version is bumped only after the item exists, so a failure while building
				// the table leaves the data still marked version 1.
				data.FeatureVersion = 2; // Set to version 2, conversion is complete.
			}
		}

		private void	ConvertFromVersion2To1(FeatureData data)
		{
			if (data.ItemData.ContainsKey(FeatureSet.DriverAddressing.Personality))
			{ 
				// nothing to convert, remove the personality
				data.ItemData.Remove(FeatureSet.DriverAddressing.Personality); 
			}

			// Set last, so the version matches the items even when no Personality item was present
			// to remove.
			data.FeatureVersion = 1;	// Update the feature version of data so that we can update accordingly the page (AFTER the changes are done)
		}

        #endregion
    }
