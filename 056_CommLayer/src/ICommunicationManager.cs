using System;
using System.Collections.Generic;

using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    /// <summary>
    /// The application's single entry to every communication channel, see <see cref="CommunicationManager"/>.
    /// </summary>
    public interface ICommunicationManager
    {
        event EventHandler CommunicationTypeChanged;

        DataCollector Collector { get; }

        CommType CurrentCommType { get; }

        ICommunicationLayer GetCurrentCommunicationLayer { get; }

        List<CommType> GetConnectedInterfaces();

        ICommunicationLayer SwitchToProtocol(CommType protocolType);

        ICommHandler GetCommunicationHandler(CommType type);

        Tuple<CommType, string, string> GetConnectionSettings(Tuple<CommType, string, string> settingsFileInfo);

        void InitProtocol(CommType protocolType, ICommHandler handler, byte? customRootAddress = null);

        void StopServices();

        NetworkLayout.NetworkLayout GetNetworkLayout(CommType type);

        void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void DataContainerRead(NetworkNode node, ushort dc, byte addr, byte numberOffBytes, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler);

        void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void DataContainerWrite(NetworkNode node, ushort dc, byte addr, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler);

        void CmdRead(NetworkNode node, int[] cmdId, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void CmdRead(NetworkNode node, int[] cmdId, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler);

        void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DataCollector.DataChangedHandler dataChangedHandler = null, TransactionIdCallback transactionIdHandler = null);

        void CmdWrite(NetworkNode node, int[] cmdId, byte[] data, DateTime sendTime, DataCollector.DataChangedHandler dataChangedHandler, TransactionIdCallback transactionIdHandler);

        Commands GetCommands(CommType type);

        void AbortCommunication();
    }
}
