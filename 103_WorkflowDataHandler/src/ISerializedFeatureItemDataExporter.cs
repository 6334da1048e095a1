using FeatureGenerics.ViewModel;
using System.Collections.Generic;

namespace WorkflowDataHandler
{
    /// <summary>
    /// Writes serialized feature data to a file in one format.
    /// </summary>
    public interface ISerializedFeatureItemDataExporter
    {
        void Export(List<SerializedFeatureItemData> serializedFeatureItemDatas, string exportFilePath);
    }
}
