using System;
using FeatureGenerics;

namespace FeatureDiagnostics
{
    /// <summary>
    /// A data handler that reads a device's diagnostics into a <see cref="DiagnosticsViewModel"/>.
    /// </summary>
    public interface IDiagnosticsDataHandler
    {
        /// <summary>
        /// Raised when a read started by <see cref="ReadConfiguration"/> has ended.
        /// </summary>
        event EventHandler<ResultEventArgs> ReadDone;

        DiagnosticsViewModel DiagnosticsViewModel { get; }

        int ScriptVersion { get; }

        void ReadConfiguration();
    }
}
