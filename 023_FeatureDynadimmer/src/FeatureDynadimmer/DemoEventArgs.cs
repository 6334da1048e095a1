/*
 * Event arguments that carry a single integer light level to handlers.
 */
using System;

namespace FeatureDynadimmer
{
    public class DemoEventArgs: EventArgs
    {
        public int LightLevel { get; set; }
    }
}
