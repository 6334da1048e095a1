using ActivitiesInterface;
using CommLayer;
using DeviceLayerInterface;

namespace Traceability.Activity
{
    /// <summary>
    /// What <see cref="TraceabilityActivity"/> reads from the workflow storage.
    /// </summary>
    public interface ITraceabilityActivityContent : IActivityContent
    {
        ICommunicationManager CommunicationManager { get; }

        /// <summary>
        /// The device the session is written to; null writes it to the selected node of the network.
        /// </summary>
        IDevice WriteDevice { get; }
    }
}
