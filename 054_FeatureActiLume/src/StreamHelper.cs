using System;
using System.IO;

/// <summary>
/// A utility class focused on working with streams.
/// </summary>
internal sealed class StreamHelper
{
    /// <summary>
    /// Wraps the given stream.
    /// </summary>
    /// <param name="arbitraryStream">The stream to wrap</param>
    /// <returns>The wrapping stream.</returns>
    internal static Stream WrapStream(Stream arbitraryStream)
    {
        if (arbitraryStream == null)
        {
            throw new InvalidOperationException(
                "The \"arbitraryStream\" parameter cannot be null or Nothing (VB.NET).");
        }

        return StreamFactory.ass(arbitraryStream);
    }
}
