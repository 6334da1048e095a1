namespace FeatureControlsInterfaceSelection
{
    /// <summary>
    /// The control interfaces a device can select. None must stay the default (0): a name the data
    /// handler cannot find maps to it. Names the scripts spell differently for the same interface
    /// share one value.
    /// </summary>
    public enum Interfaces
    {
        None,
        Undefined,
        Unknown,
        ControlsOff,
        Others,
        ALL,
        AmpDim,
        AmpliDim = AmpDim,
        CodedMains,
        Dynadim,
        DynaDimmerEnabled = Dynadim,
        DynamicControl = Dynadim,
        DynadimmerDualChannel,
        LineSwitch,
        LumiStep,
        Lumistep = LumiStep,
        MinDim,
        Radiodim,
        Switch,
        TouchAndDim,
        TriacldE14,
        TriacldE27,
        TriacldE40,
        TriacldReed,
        ZTV,
        BackDoor,
        Dashboard,
        GUI,
        CAN,
        DigitalInputOutput,
        LIN,
        J1939,
        ISO,
        DigitalInput,
        Output,
        SecondaryDeviceLayer,
        FlexCAN1,
        FlexCAN2,
        Ethernet,
        PWM,
        Monitor,
        UART1,
        UART2,
        UART3,
        UART4
    }
}
