/*
 * Declares a feature script that raises events when a feature is received, written or reset, holds
 * data tables by feature name, and accesses memory banks on network nodes.
 */
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using System;
using System.Collections.Generic;
using System.Data;

namespace FeatureGenerics.Interfaces
{
    public interface IFeatureScript
    {
        event EventHandler<FeatureEventArgs> FeatureReceived;

        event EventHandler<FeatureEventArgs> FeatureWritten;

        event EventHandler<FeatureEventArgs> FeatureReset;

        Dictionary<string, DataTable> FeatureData { get; }

        DataTable GetData(string featureName);

        List<ushort> UsedMemoryBanks();

        /// <summary>
        /// Read results reach the caller through the callback rather than a return value.
        /// </summary>
        void ReadMemoryBank(ushort memoryBank, byte address, byte numberOfBytes, Action<CommunicationMessage> function, NetworkNode node);

        void WriteMemoryBank(ushort memoryBank, byte address, byte[] data, NetworkNode node);
    }
}
