/*
 * Models the order identifiers held by traceability records, and how each kind prints itself.
 * Every order keeps a numeric id and a ValidOrderIds flag. Regular orders add a sub-order number,
 * alphabetic orders add a letter prefix, and expert orders reuse the alphabetic constructor but
 * format through a fixed message.
 */
namespace Traceability
{
    using System.Globalization;

    public abstract class OrderInformation
    {
        protected OrderInformation(long orderId)
        {
            this.ValidOrderIds = true;
            this.OrderId = orderId;
        }

        /// <summary>
        /// Chains to the single-argument constructor, which sets ValidOrderIds to true, and then
        /// overwrites it with the caller's value.
        /// </summary>
        protected OrderInformation(long orderId, bool validOrderIds) : this(orderId)
        {
            this.ValidOrderIds = validOrderIds;
        }

        public long OrderId { get; }

        public bool ValidOrderIds { get; }
    }

    public class RegularOrderInformation : OrderInformation
    {
        public RegularOrderInformation(long orderId, int subOrderId, bool validOrderIds) : base(orderId, validOrderIds)
        {
            this.SubOrderId = subOrderId;
        }

        public int SubOrderId { get; }

        public override string ToString()
        {
            // A zero sub-order means there is none, so only the invariant id is printed; for
            // example, order 1234 with sub-order 0 gives "1234".
            if (this.SubOrderId == 0)
            {
                return this.OrderId.ToString(CultureInfo.InvariantCulture);
            }

            return string.Format(StringResources.GetString(38875), this.OrderId, this.SubOrderId);
        }
    }

    public class ExpertOrderInformation : AlphabeticOrderInformation
    {
        public ExpertOrderInformation(long orderId, string prefixCharacter) : base(orderId, prefixCharacter)
        {
        }

        public override string ToString()
        {
            // Only OrderId goes into the message, so the prefix this class inherits is not shown.
            return string.Format(TraceabilityStrings.MessageThree, this.OrderId);
        }
    }

    public class AlphabeticOrderInformation : OrderInformation
    {
        public AlphabeticOrderInformation(long orderId, string prefixCharacter) : base(orderId)
        {
            this.PrefixCharacter = prefixCharacter;
        }

        public string PrefixCharacter { get; set; }

        public override string ToString()
        {
            // The prefix is upper-cased with invariant rules; for example, prefix "a" and order 42
            // give "A42".
            return this.PrefixCharacter.ToUpper(CultureInfo.InvariantCulture) + this.OrderId;
        }
    }
}
