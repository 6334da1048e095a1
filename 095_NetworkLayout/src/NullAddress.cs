/*
 * An address with no value: it prints as empty and compares equal to anything.
 */
namespace NetworkLayout
{
    public class NullAddress : NetworkAddress
    {
        public override string ToString()
        {
            return string.Empty;
        }

        public override int CompareTo(object obj)
        {
            return 0;
        }
    }
}
