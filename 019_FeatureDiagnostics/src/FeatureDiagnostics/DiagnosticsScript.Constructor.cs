using System.Collections.Generic;
using System.Linq;
using CommLayer;

namespace FeatureDiagnostics
{
    public abstract partial class DiagnosticsScript
    {
        /// <summary>
        /// The value lists start out empty, so a read only adds to them.
        /// </summary>
        protected DiagnosticsScript(ICommunicationManager commManager)
            : base(commManager)
        {
            SingleDiagnosticsValues = new List<SingleDiagnosticsValue>();
            TimeDiagnosticsValues = new List<TimeDiagnosticsValue>();
            BitDiagnosticsValues = new List<BitDiagnosticsValue>();
            ListDiagnosticsValues = new List<ListDiagnosticsValue>();
        }

        /// <summary>
        /// Values count as available when every one of them is known.
        /// </summary>
        protected bool FeatureAvailable(params int?[] values)
        {
            return values.All(value => value.HasValue);
        }
    }
}
