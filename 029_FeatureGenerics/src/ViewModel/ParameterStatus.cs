namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// Unknown comes first, so it is the default value of the enum.
    /// A parameter is valid, in error, or changed and not yet validated. The parts name these
    /// states in many ways; each name below has the value of the state it stands for where it is
    /// set or read. Parameter.Status reads back only Valid or the error state, so every name a
    /// part compares a read status with for a failed parameter (Unknown, Modified, IInvalid,
    /// Warning) is the error state.
    /// </summary>
    public enum ParameterStatus
    {
        Unknown,
        Valid,
        NotValidated,

        // The parameter keeps its limits and the feature's rules.
        OK = Valid,
        Ok = Valid,
        Normal = Valid,
        normal = Valid,
        Pass = Valid,
        Accepted = Valid,
        Validated = Valid,
        IValid = Valid,
        ParameterValueOk = Valid,
        Unknow = Valid,
        Stored = Valid,
        Editable = Valid,
        ClampedValue = Valid,
        Hidden = Valid,

        // The parameter breaks its limits or the feature's rules.
        Invalid = Unknown,
        Error = Unknown,
        ERROR = Unknown,
        error = Unknown,
        Errored = Unknown,
        ErrorBigger = Unknown,
        ErrorValue = Unknown,
        IInvalid = Unknown,
        Invalidated = Unknown,
        InvalidValue = Unknown,
        Bad = Unknown,
        Fail = Unknown,
        Rejected = Unknown,
        OutOfRange = Unknown,
        ParameterValueIncorrect = Unknown,
        UnverifiableHighLimit = Unknown,
        Warning = Unknown,
        Changed = Unknown,
        Modified = Unknown,
        Edited = Unknown,
        Locked = Unknown
    }
}
