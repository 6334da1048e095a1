using System;
using System.Collections.Generic;

using CommLayerInterface;

namespace CommLayer
{
    /// <summary>
    /// One communication channel and its handler, see <see cref="CommunicationLayer"/>.
    /// </summary>
    public interface ICommunicationLayer
    {
        event EventHandler<MessageReceivedEventArgs> MessageReceived;

        event EventHandler<ProgressStatusEventArgs> ProgressReceiver;

        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        event EventHandler<LogEventArgs> LogMessageEvent;

        event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        DataCollector Collector { get; }

        CommType ProtocolType { get; }

        bool SniffingAvailable { get; }

        void SetCommunicationSettings(CommunicationSetting settings);

        CommunicationSetting GetCommunicationSettings();

        void SetProtocol(CommType type, ICommHandler handler);

        void Stop();

        void AbortCommunication();

        void LoggingMessage(CommunicationMessage message);

        void SendControlCommand(byte cmd, byte[] data);

        Commands GetCommands();

        List<string> DeviceAddresses();

        string GetApplication();

        string GetApplicationUniqueId();

        string GetVersion();

        byte? GetHardwareVersion();

        void ShowSettingsWindow();

        void TrackStart(int amountOfFeatures);

        void TrackStart();

        void TrackStopCounting();

        void TrackStop();

        InterfaceConnectionStatus Connect();

        bool Disconnect();

        ConnectionStatus GetConnectionStatus();

        void StartSniffing();

        void StopSniffing();

        ICommHandler GetCommunicationHandler();

        void SendMessage(CommunicationMessage message);
    }
}
