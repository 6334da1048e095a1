namespace NetworkLayout
{
    /// <summary>
    /// Protocol used in a network to communicate with its nodes. Names the parts spell differently
    /// for the same protocol share one value.
    /// </summary>
    public enum ProtocolType
    {
        DALI = 0,
        Dali = DALI,
        DaliNetwork = DALI,
        DMX,
        DmxNetwork = DMX,
        RdmNetwork,
        DmxLightSetNetwork,
        EmberZNetNetwork,
        UHF,
        Nfc,
        HidPal,
        HidHue,
        HidEvritra,
        HidAtt,
        TYPE_HOLADIRICKCHEN
    }
}
