/*
 * Network address wrapping a PAN id; PAN 0x1a2b prints as N1a2b.
 */
namespace NetworkLayout
{
    public class ZigbeeNetworkAddress : ZigbeeAddress
    {
        public ZigbeeNetworkAddress(ulong panId)
        {
            Address = panId;
        }

        public override string ToString()
        {
            return string.Format("N{0:x}", Address);
        }
    }
}
