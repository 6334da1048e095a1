/*
 * Immutable pair of a transaction id and a schedule item, both fixed at construction.
 */
namespace Scheduler
{
    public class TransactionIdData
    {
        public TransactionIdData(int transactionId, ScheduleItem item)
        {
            TransactionId = transactionId;
            TransactionItem = item;
        }

        public int TransactionId { get; }

        public ScheduleItem TransactionItem { get; }
    }
}
