/*
 * Internal holder for one string key, settable after construction.
 */
namespace DeviceLayerInterface
{
    internal class KeyValue
    {
        public string Key { set; get; }

        public KeyValue(string key)
        {
            Key = key;
        }
    }
}
