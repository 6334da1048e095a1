/*
 * Generic subclasses that carry a typed Value beside the inherited DriverValue and expose it
 * untyped through IDiagnosticsValue.
 */
using System;

internal class GenericSingleDiagnosticsValue<T0> : FeatureDiagnostics.SingleDiagnosticsValue, IDiagnosticsValue
    where T0 : IComparable, IEquatable<T0>
{
    public T0 Value { get; set; }

    public object GetValueObject()
    {
        // A value-type T0 is boxed here.
        return Value;
    }

    public Type GetValueType()
    {
        // Returns the type argument, so this answers even when Value is null.
        return typeof(T0);
    }
}

internal class GenericBitDiagnosticsValue<T0> : FeatureDiagnostics.BitDiagnosticsValue, IDiagnosticsValue
    where T0 : IComparable, IEquatable<T0>
{
    public T0 Value { get; set; }

    public object GetValueObject()
    {
        return Value;
    }

    public Type GetValueType()
    {
        return typeof(T0);
    }
}
