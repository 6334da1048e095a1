using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
	/// <summary>
	/// Serialized version of a <see cref="Parameter">Feature Item</see>, represented as a <see cref="Dictionary{TKey, TValue}"/>
	/// </summary>
	public class SerializedFeatureItemData
	{
		/// <summary>
		/// Initializes a <see cref="SerializedFeatureItemData"/> with the provided name, value, and unit
		/// </summary>
		/// <param name="name">The Readable name of the parameter</param>
		/// <param name="value">The value of the parameter</param>
		/// <param name="unit">The unit of the parameter</param>
		/// <param name="itemValues">The collection of serialized item values in the composite parameter</param>
		public SerializedFeatureItemData(string name, string value = "", string unit = "", List<SerializedFeatureItemData> itemValues = null)
		{
			ItemName = name;
			ItemValue = value;
			ItemUnit = unit;
			// Always non-null, so callers can add children without a null check; leaf items keep
			// it empty.
			ItemValues = itemValues ?? new List<SerializedFeatureItemData>();
		}

		/// <summary>
		/// Gets the item values, in the case of a Composite feature item. Otherwise, this Dictionary is empty
		/// </summary>
		public List<SerializedFeatureItemData> ItemValues { get; private set; }

		/// <summary>
		/// Gets the item name
		/// </summary>
		public string ItemName { get; set; }

		/// <summary>
		/// Gets the value of the feature item
		/// </summary>
		public string ItemValue { get; private set; }

		/// <summary>
		/// Gets the unit of the feature
		/// </summary>
		public string ItemUnit { get; private set; }
	}
}
