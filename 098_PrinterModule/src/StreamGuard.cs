/*
 * Wraps a non-null stream using StreamAdapter.Wrap, and throws InvalidOperationException instead
 * when given null.
 */
using System;
using System.IO;

internal sealed class StreamGuard
{
    internal static Stream WrapStream(Stream hostStream)
    {
        if (hostStream == null)
        {
            throw new InvalidOperationException("Wrapped HostStream object can't be NULL");
        }

        return StreamAdapter.Wrap(hostStream);
    }
}
