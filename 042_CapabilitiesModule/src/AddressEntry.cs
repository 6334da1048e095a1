/*
 * Pairs an address with the list of driver features attached to it; the address is fixed at
 * construction, while the feature list can be replaced freely.
 */
using System.Collections.Generic;


internal class AddressEntry
{
    private int address;
    private List<DriverFeature> capabilities;
    internal AddressEntry(int address)
    {
        Address = address;
    }

    internal int Address
    {
        get { return address; }
        private set { address = value; }
    }

    internal List<DriverFeature> Capabilities
    {
        get { return capabilities; }
        set { capabilities = value; }
    }
}
