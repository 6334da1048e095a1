using CommLayerInterface;
using FileHandler.MemoryMap;

namespace Scheduler
{
    public partial class ScheduleExecutor
    {
        /// <summary>
        /// A transaction can be reported only while it still refers to the schedule item it was
        /// assigned to.
        /// </summary>
        private static bool IsValidTransactionIdData(TransactionIdData data)
        {
            return data != null && data.TransactionItem != null;
        }

        /// <summary>
        /// Finds how many entries the answered data container field holds, from the device's
        /// memory layout; false when the answer has no data or the field is not in the layout.
        /// </summary>
        private bool FindFieldLength(TransactionIdData data, CommunicationMessage key, out int fieldCount)
        {
            fieldCount = 0;
            DcItem dcItem = data.TransactionItem as DcItem;
            MemoryMapper memoryLayout = _devLayer.MemBankLoader.MemoryLayout;
            if (dcItem == null || key.Data == null || memoryLayout == null)
            {
                return false;
            }

            MemoryMapItem field = memoryLayout.GetItem(dcItem.Dc, dcItem.Field);
            if (field == null || field.Count <= 0)
            {
                return false;
            }

            fieldCount = field.Count;
            return true;
        }
    }
}
