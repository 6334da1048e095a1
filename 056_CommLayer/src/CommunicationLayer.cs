using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;
using Utility;

namespace CommLayer
{
    /// <summary>The communication layer, manages the currently used communication handler </summary>
    public class CommunicationLayer : ICommunicationLayer
    {
        /// <summary>Event, wenn eine Nachricht erhalten wurde.</summary>
        public event EventHandler<MessageReceivedEventArgs> MessageReceived;

        /// <summary>Event, wenn sich an den Bearbeitungsfortschritten etwas geändert hat.</summary>
        public event EventHandler<ProgressStatusEventArgs> ProgressReceiver;

        /// <summary>Event, wenn sich an dem Verbindungsstatus etwas geändert hat.</summary>
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>Event, wenn auf dem Kommunikationsport gelauscht Daten detektiert wurden.</summary>
        public event EventHandler<LogEventArgs> LogMessageEvent;

        /// <summary>Event, wenn Nachrichten der Kommunikationsstrecke ausgegeben werden</summary>
        public event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        private ICommHandler _commHandler;

        private MessageSender _sender;

        private MessageReceiver _receiver;

        private int _numberOfMessages;

        private int _numberOfOtherMessages;

        private int _numberOfMessagesBeforeStart;

        private bool _tracking;

        private bool _trackCounting;

        private int _amountOfFeatures;

        private int _currentHandledFeature;

        public DataCollector Collector { get; private set; } = new DataCollector();

        internal CommunicationLayer()
        {
        }

        /// <summary>Ruft den CommType ab oder legt diesen fest.</summary>
        public CommType ProtocolType { get; private set; }

        /// <summary>Prüft ob generell ein Sniffing im zugrunde liegenden Plugin verfügbar ist.</summary>
        public bool SniffingAvailable => _commHandler.SniffingAvailable;

        /// <summary>Legt die Kommunikationseinstellungen im Kommunikationshandler fest.</summary>
        /// <param name="settings">Kommunikationseinstellungen.</param>
        /// <exception cref="NullReferenceException">
        ///     Der Kommunikationseinstellungen können nicht gesetzt werden, wenn der
        ///     CommunicationHandler nicht gesetzt ist.
        /// </exception>
        public void SetCommunicationSettings(CommunicationSetting settings)
        {
            if (_commHandler == null)
            {
                throw new NullReferenceException(Strings.LocalizedText10);
            }

            _commHandler.Settings = settings;
        }

        /// <summary>
        ///     Liest die Kommunikationseinstellungen aus dem Kommunikationshandler aus.
        /// </summary>
        /// <returns>Ausgelesene Kommunikationseinstellungen.</returns>
        /// <exception cref="NullReferenceException">
        ///     Die Kommunikationseinstellungen können nicht ausgelesen werden, wenn der
        ///     CommunicationHandler nicht gesetzt ist.
        /// </exception>
        public CommunicationSetting GetCommunicationSettings()
        {
            if (_commHandler == null)
            {
                throw new NullReferenceException(Strings.LocalizedText10);
            }

            return _commHandler.Settings;
        }

        /// <summary>Legt das zu verwendende Kommunikationsprotokoll fest.</summary>
        /// <param name="type">Type des Kommunikationsprotokolls.</param>
        /// <param name="handler">Zu verwendenes Kommunikationshandler.</param>
        public void SetProtocol(CommType type, ICommHandler handler)
        {
            // Detaches from the previous handler before replacing it, so its events no longer
            // reach this layer.
            if (_commHandler != null)
            {
                UnsubscribeHandlers();
            }

            ProtocolType = type;
            _commHandler = handler;

            // A null handler leaves the layer without a handler. Sender and receiver are not
            // rebuilt, and most calls then return defaults or throw.
            if (_commHandler == null)
            {
                return;
            }

            _commHandler.ConnectionStatusChanged += OnConnectionStatusChanged;
            _commHandler.LogMessageEvent += OnLogMessageEvent;
            // Sender and receiver are created per handler, because they are bound to the handler
            // given here.
            _sender = new MessageSender(_commHandler);
            _receiver = new MessageReceiver(_commHandler);
            _receiver.MessageReceived += OnMessageReceivedEvent;
        }

        /// <summary>Hält die Kommunikation an.</summary>
        public void Stop()
        {
            if (_commHandler == null)
            {
                return;
            }

            // Handlers are detached before the sender and receiver stop, so no more events are
            // passed on during shutdown.
            UnsubscribeHandlers();
            _sender.Running = false;
            _receiver.Running = false;
            StopSniffing();

            // The handler is disposed but the field keeps its reference. A new handler has to be
            // set through SetProtocol before the layer is used again.
            _commHandler?.Dispose();
        }

        /// <summary>Bricht die Kommunikation ab, um z.B. Nachrichten wieder neu zu laden.</summary>
        public void AbortCommunication()
        {
            // The sender is aborted before the handler, so no queued message is handed to a
            // handler that is aborting.
            _sender.Abort();
            _commHandler.AbortCommunication();
        }

        /// <summary>Fügt eine Nachricht zum Loggen hinzu.</summary>
        /// <param name="message">CommunicationMessage, zu loggen.</param>
        public void LoggingMessage(CommunicationMessage message)
        {
            Collector.LoggingMessage(message);
        }

        /// <summary>Sendet eine Steuerungsmeldung an ausgewählte Ziele.</summary>
        /// <param name="cmd">Steuerungsbefehl.</param>
        /// <param name="data">
        ///     Zu sendende Daten, wie die Targetadresse oder die unqiue Node-ID (abhängig vom
        ///     Plugin).
        /// </param>
        public void SendControlCommand(byte cmd, byte[] data)
        {
            // Control commands are sent as direct control messages to a node of the fixed protocol
            // type, and they go through SendMessage so tracking counts them.
            CommunicationMessage cm = new CommunicationMessage
            {
                Type = MessageType.CTL_DIR,
                Cmd = new int[] { cmd },
                Data = data,
                Node = new NetworkNode(NetworkLayout.ProtocolType.TYPE_HOLADIRICKCHEN)
            };

            SendMessage(cm);
        }

        /// <summary>Ruft die Befehle im Kommunikationshandler ab.</summary>
        /// <returns></returns>
        public Commands GetCommands()
        {
            if (_commHandler == null)
            {
                return new Commands();
            }

            Commands commands = _commHandler.GetCommands();
            // An empty table is swapped for a fresh Commands instance, because CopyToDataTable
            // throws on a sequence with no rows.
            if (commands.CommandsTable.Rows.Count == 0)
            {
                return new Commands();
            }
            // Rows are sorted ascending by an integer column whose name comes from the string
            // table. The sorted rows replace the handler's table in the returned object.
            commands.CommandsTable = commands.CommandsTable.AsEnumerable().OrderBy(c => c.Field<int>(StringTable.LookupString(9487))).CopyToDataTable();

            return commands;
        }

        /// <summary>Liest die angeschlossenen Adressen aus.</summary>
        /// <returns></returns>
        public List<string> DeviceAddresses()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetDeviceAddresses();
            }

            return new List<string>();
        }

        /// <summary>Ruft den Namen der Applikation ab.</summary>
        /// <returns></returns>
        public string GetApplication()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetApplication();
            }

            return null;
        }

        /// <summary>Ruft den unqiue Indetifier der Applikation ab</summary>
        /// <returns></returns>
        public string GetApplicationUniqueId()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetApplicationUniqueId();
            }

            return null;
        }

        /// <summary>Ruft die Version des Kommunikationsplugins ab.</summary>
        /// <returns></returns>
        public string GetVersion()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetVersion();
            }

            return null;
        }

        /// <summary>Liest die Hardwareversion laut des Kommunikationsplugins aus.</summary>
        /// <returns></returns>
        public byte? GetHardwareVersion()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetHardwareVersion();
            }

            return null;
        }

        /// <summary>Startet den Settings-Dialog aus dem Kommunikationsplugin.</summary>
        public void ShowSettingsWindow()
        {
            if (_commHandler != null)
            {
                _commHandler.ShowSettingsWindow();
            }
        }

        /// <summary>Startet das Tracking für die angegebene Anzahl von Features.</summary>
        public void TrackStart(int amountOfFeatures)
        {
            // Called first, so the feature count and index are set even if tracking was already
            // running.
            TrackStart();
            _amountOfFeatures = amountOfFeatures;
            _currentHandledFeature = 0;
        }

        /// <summary>Startet das Tracking und setzt den Fortschritt zurück.</summary>
        public void TrackStart()
        {
            // A second start while tracking is running keeps the existing counters and baseline.
            if (_tracking)
            {
                return;
            }

            // Messages already queued are remembered so their replies are not counted as progress
            // of this run.
            _numberOfMessagesBeforeStart = _sender.MessageCount();
            _tracking = true;
            _trackCounting = true;

            if (ProgressReceiver != null)
            {
                var args = new ProgressStatusEventArgs { Progress = 0 };
                ProgressReceiver(this, args);
            }
        }

        /// <summary>Ändert die "_trackCounting"-Variable zum stoppen des Zählens.</summary>
        public void TrackStopCounting()
        {
            _trackCounting = false;
        }

        /// <summary>Beendet das Tracking und setzt die Zähler zurück.</summary>
        public void TrackStop()
        {
            // Resets all counters but not _currentHandledFeature, which only TrackStart(int) sets
            // back to zero.
            TrackStopCounting();
            _tracking = false;
            _numberOfMessages = 0;
            _numberOfOtherMessages = 0;
            _amountOfFeatures = 0;
        }

        /// <summary>Öffnet eine Verbindung zum gewählten Kommunikationsport.</summary>
        /// <returns></returns>
        public InterfaceConnectionStatus Connect()
        {
            if (_commHandler != null)
            {
                return _commHandler.Connect();
            }

            return InterfaceConnectionStatus.Error;
        }

        /// <summary>Schließt eine Verbindung zum gewählten Kommunikationsport.</summary>
        /// <returns></returns>
        public bool Disconnect()
        {
            if (_commHandler != null)
            {
                return _commHandler.Disconnect();
            }

            return false;
        }

        /// <summary>Liest den Verbindungsstatus der Verbindung aus.</summary>
        /// <returns></returns>
        public ConnectionStatus GetConnectionStatus()
        {
            if (_commHandler != null)
            {
                return _commHandler.GetConnectionStatus();
            }

            return new ConnectionStatus(InterfaceConnectionStatus.Error, string.Empty, string.Empty);
        }

        /// <summary>Startet das Sniffing im Plugin.</summary>
        public void StartSniffing()
        {
            // SniffingAvailable reads the handler directly and throws if no handler is set.
            if (!SniffingAvailable)
            {
                return;
            }

            // The handler must also implement ISniffer. Otherwise nothing happens even when
            // sniffing is reported as available.
            if (_commHandler is ISniffer sniffer)
            {
                sniffer.SniffingDataEvent -= OnSniffingDataEvent;
                sniffer.SniffingDataEvent += OnSniffingDataEvent;
                sniffer.StartSniffer();
            }
        }

        /// <summary>Stoppt das Sniffing im Plugin.</summary>
        public void StopSniffing()
        {
            if (!SniffingAvailable)
            {
                return;
            }

            if (_commHandler is ISniffer sniffer)
            {
                // Unsubscribes before stopping so that no data arriving while the sniffer stops is
                // passed on.
                sniffer.SniffingDataEvent -= OnSniffingDataEvent;
                sniffer.StopSniffer();
            }
        }

        /// <summary>
        /// Gibt den ICommHandler zurück, welcher im CommLayer aktuell verwendet wird
        /// </summary>
        /// <returns>ICommHandler</returns>
        public ICommHandler GetCommunicationHandler()
        {
            return _commHandler;
        }

        /// <summary>
        /// Sendet eine Nachricht über den Kommunikationskanal.
        /// </summary>
        /// <param name="message"></param>
        public void SendMessage(CommunicationMessage message)
        {
            // Without a handler the message is answered at once as a failed reply with a one-byte
            // payload, so callers waiting on MessageReceived still get a result.
            if (_commHandler == null)
            {
                message.Result = Result.CommInterfaceError;
                message.Data = new byte[1];
                MessageReceived?.Invoke(this, new MessageReceivedEventArgs { Message = message });
                return;
            }

            _sender.Send(message);

            // While counting, or while features are tracked, every sent message raises the tracked
            // total. Otherwise a message sent during tracking is counted separately and subtracted
            // from the queue when progress is computed.
            if (_tracking && (_trackCounting || _amountOfFeatures > 0))
            {
                _numberOfMessages += 1;
                return;
            }

            if (_tracking)
            {
                _numberOfOtherMessages += 1;
            }
        }

        private void OnSniffingDataEvent(SniffingDataEventArgs e)
        {
            SniffingDataEvent?.Invoke(this, e);
        }

        private void OnSniffingDataEvent(object sender, SniffingDataEventArgs e)
        {
            OnSniffingDataEvent(e);
        }

        private void UnsubscribeHandlers()
        {
            if (_commHandler == null)
            {
                return;
            }

            // Relies on _receiver being set whenever _commHandler is, which holds because
            // SetProtocol creates both together.
            _receiver.MessageReceived -= OnMessageReceivedEvent;
            _commHandler.ConnectionStatusChanged -= OnConnectionStatusChanged;
            _commHandler.LogMessageEvent -= OnLogMessageEvent;
        }

        private void OnMessageReceivedEvent(object sender, MessageReceivedEventArgs e)
        {
            if (_tracking)
            {
                // Progress is reported only once counting has stopped (or features are tracked)
                // and all messages queued before tracking began have been answered, so older
                // replies do not skew the percentage.
                if ((!_trackCounting || _amountOfFeatures > 0) && _numberOfMessagesBeforeStart == 0)
                {
                    // Remaining progress is the sender's queue minus the messages sent outside the
                    // tracked set. For example, 10 tracked, 4 still queued and none other gives
                    // 100 - (4 / 10 * 100) = 60 percent.
                    double countTrackingProgress = _sender.MessageCount() - _numberOfOtherMessages;
                    double progressStatusInPercent;

                    // If no tracked message was sent there is nothing to wait for, so progress
                    // counts as complete instead of dividing by zero.
                    if (_numberOfMessages != 0)
                    {
                        progressStatusInPercent = 100.0 - ((countTrackingProgress / _numberOfMessages) * 100.0);
                    }
                    else
                    {
                        progressStatusInPercent = 100.0;
                    }


                    if (_amountOfFeatures > 0)
                    {
                        // Each feature gets an equal share of the whole. 100 / _amountOfFeatures
                        // is integer division: with 3 features the offsets are 0, 33 and 66, so 60
                        // percent of the second feature gives 20 + 33 = 53.
                        progressStatusInPercent = progressStatusInPercent / _amountOfFeatures + 100 / _amountOfFeatures * _currentHandledFeature;
                        // An empty remaining queue means the current feature is finished, so later
                        // replies are credited to the next feature's share.
                        if (countTrackingProgress == 0)
                        {
                            _currentHandledFeature += 1;
                        }
                    }

                    // Clamped to 0..100 because other messages or an overrun feature index can
                    // push the value outside that range.
                    progressStatusInPercent = Math.Max(0.0, progressStatusInPercent);
                    progressStatusInPercent = Math.Min(100.0, progressStatusInPercent);

                    var args = new ProgressStatusEventArgs { Progress = progressStatusInPercent };

                    ProgressReceiver?.Invoke(this, args);

                    // Anything above 99 percent counts as done and resets tracking, so a further
                    // reply cannot report progress again.
                    if (progressStatusInPercent > 99.0)
                    {
                        TrackStop();
                    }
                }
            }

            // Counts down the replies still owed to messages queued before TrackStart. Progress
            // stays blocked until this reaches zero.
            if (_numberOfMessagesBeforeStart > 0)
            {
                _numberOfMessagesBeforeStart -= 1;
            }

            Collector.MessageReceived(e.Message);
            MessageReceived?.Invoke(this, e);
        }

        private void OnLogMessageEvent(object sender, LogEventArgs e)
        {
            LogMessageEvent?.Invoke(this, e);
        }

        private void OnConnectionStatusChanged(object sender, ConnectionEventArgs e)
        {
            ConnectionStatusChanged?.Invoke(this, e);
        }
    }
}
