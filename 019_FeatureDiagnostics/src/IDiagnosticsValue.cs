using System;

/// <summary>
/// A diagnostics value that also holds its reading as a typed value.
/// </summary>
internal interface IDiagnosticsValue
{
    object GetValueObject();

    Type GetValueType();
}
