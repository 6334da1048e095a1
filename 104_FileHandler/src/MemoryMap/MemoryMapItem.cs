namespace FileHandler.MemoryMap
{
    /// <summary>
    /// One field of a data container (memory bank) in a memory map.
    /// </summary>
    public class MemoryMapItem
    {
        /// <summary>
        /// The number of the data container (memory bank) that holds the field.
        /// </summary>
        public int DC { get; internal set; }

        /// <summary>
        /// The name of the data container.
        /// </summary>
        public string DCName { get; internal set; }

        /// <summary>
        /// The name of the field.
        /// </summary>
        public string Identifier { get; internal set; }

        /// <summary>
        /// The address of the field's first byte in the data container.
        /// </summary>
        public int Addr { get; internal set; }

        /// <summary>
        /// The number of bytes of one item of the field.
        /// </summary>
        public int Size { get; internal set; }

        /// <summary>
        /// The number of items in the field, so the field spans Size * Count bytes.
        /// </summary>
        public int Count { get; internal set; }
    }
}
