/*
 * Writes a tree of feature items to a CSV file as three lines: item names, units and values. The
 * public Export resets three StringBuilder fields, fills them through the recursive private
 * Export, then appends the lines to the file, so one instance serves one export at a time.
 */
using FeatureGenerics.ViewModel;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WorkflowDataHandler
{
    public class SerializedFeatureItemDataCsvExporter : ISerializedFeatureItemDataExporter
    {
        private const string FILE_EXTENSION = ".csv";
        private const char SEPARATOR = ',';
        private StringBuilder _nameHeader = null;
        private StringBuilder _unitHeader = null;
        private StringBuilder _data = null;

        public void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath)
        {
            string fullPath = exportFilePath;
            _nameHeader = new StringBuilder(string.Empty);
            _unitHeader = new StringBuilder(string.Empty);
            _data = new StringBuilder(string.Empty);
            // The extension is always added, e.g. "logs/run1" becomes "logs/run1.csv"; the writer
            // opens in append mode, so repeated exports add lines to an existing file.
            fullPath = string.Format("{0}{1}", exportFilePath, FILE_EXTENSION);
            Export(string.Empty, serializedFeatureItemDatas);
            using (StreamWriter sw = new StreamWriter(fullPath, true, Encoding.UTF8))
            {
                sw.WriteLine(_nameHeader.ToString());
                sw.WriteLine(_unitHeader.ToString());
                sw.WriteLine(_data.ToString());
                sw.Close();
            }
        }        

        /// <summary>
        /// Items with children are descended into, and items without children each become one
        /// column. Only the top-level group name is used as prefix, and deeper groups keep it:
        /// group A holding leaf B=5 V and group C with leaf D=1 gives names "A::B,A::D,", units
        /// "V,," and values "5,1,".
        /// </summary>
        private void Export(string prefix, List<SerializedFeatureItemData> serializedFeatureItemDatas)
        {            
            foreach (SerializedFeatureItemData item in serializedFeatureItemDatas)
            {
                if (item.ItemValues.Count > 0)
                {
                    if (!string.IsNullOrEmpty(prefix))
                    {
                        Export(prefix, item.ItemValues);
                    }
                    else 
                    {
                        Export(item.ItemName, item.ItemValues);
                    }
                }
                else
                {                    
                    string itemUnit = string.Empty;
                    if (!string.IsNullOrEmpty(item.ItemUnit))
                    {
                        itemUnit =  item.ItemUnit;
                    }
                    if (string.IsNullOrEmpty(prefix) == false)
                    {
                        _nameHeader.Append(prefix + "::" + item.ItemName + SEPARATOR);
                    }
                    else
                    {
                        _nameHeader.Append(item.ItemName + SEPARATOR);
                    }                   
                    _unitHeader.Append(itemUnit + SEPARATOR);                 
                    // Every cell is followed by a separator, so each line ends with a trailing
                    // comma.
                    _data.Append(item.ItemValue + SEPARATOR);
                }
            }
        }
    }
}
