namespace FeatureInterfaceSelection
{
    /// <summary>
    /// Interface values the device stores in its interface selection byte. Terminal is the last
    /// value the device knows (the validator flags every value above 4); a byte above it is read
    /// as -1.
    /// </summary>
    internal enum InterfacesRosemont
    {
        Terminal = 4
    }
}
