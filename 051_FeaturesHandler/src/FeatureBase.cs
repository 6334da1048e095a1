using CommLayer;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// A script that writes the programmer's session data to a device and reads back its
/// traceability log.
/// </summary>
internal abstract class FeatureBase : FeatureScript
{
    internal FeatureBase(ICommunicationManager commManager) : base(commManager) { }

    /// <summary>
    /// The log as far as it has been read.
    /// </summary>
    internal abstract FeaturesHandler.TraceabilityData Traceability { get; }

    internal abstract void WriteProgrammerInfo(int programmerType, int interfaceType, long userId, SimpleVersion programmerVersion, int timeStamp, NetworkNode node);

    internal abstract void ReadTraceabilityLog(NetworkNode node);
}
