using System;

namespace NetworkLayout
{
    /// <summary>
    /// Lookup of hidden numbers: the read status a feature's queued reads are marked with. It holds
    /// no table: every member throws, naming itself.
    /// </summary>
    public static class AmbiguousProgramsHandler
    {
        public static class ResolveAmbiguousValueData
        {
            public static int DiagnosticsMotorController => throw new NotSupportedException("AmbiguousProgramsHandler.ResolveAmbiguousValueData.DiagnosticsMotorController");
        }
    }
}
