using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommLayerInterface;
using DatabaseHandler;
using IOLab.Dali;
using IOLab.Generic;
using Utility.Extensions;
using Utility.IO;
using BusResults = IOLab.BusResults;
using BusStatus = IOLab.Dali.BusStatus;
using DaliBuster2CommStack = IOLab.DaliBuster2.Driver.DaliBuster2CommStack;
using DaliCommands = IOLab.Dali.DaliCommands;
using DaliFrame = IOLab.DaliBuster2.Driver.DaliFrame;
using Dialogs = IOLab.UI_Elements.Dialogs;
using FrameErrors = IOLab.DaliBuster2.Driver.FrameErrors;

namespace DaliCommunicationModule
{
    /// <summary>
    /// Implements Commands and defines the DALI communication layer on top of which all dali
    /// communications are implemented.
    /// </summary>
    internal class DaliController : DaliCommLayerBase
    {
        #region Constants

        private const string ANSWER_WRITE = "Write";
        private const string ANSWER_READ = "Read";
        private const string ANSWER_ERROR = "Error";

        #endregion Constants

        #region Fields

        private readonly string _settingsFile = string.Format ("{0}\\{1}", Path.GetDirectoryName (Application.ExecutablePath), "DALI.xml");
        private readonly DaliSettings _daliSettings = new DaliSettings ();
        private IDali _dali;
        private static ulong _startTime;
        private bool _sniffing;
        private Thread _sniffingThread;

        #endregion Fields

        #region Events

        /// <summary>
        /// Occurs when on logging event.
        /// </summary>
        public override event EventHandler<LoggingEventArgs> LoggingEvent;

        /// <summary>
        /// Occurs when on sniffing data event.
        /// </summary>
        public override event EventHandler<SniffingEventArgs> SniffingDataEvent;

        /// <summary>
        /// Occurs when on commissioning event.
        /// </summary>
        public override event EventHandler<DiscoverEventArgs> CommissioningEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the value set by the last attempt to start the interface.
        /// </summary>
        public bool HasConnectionError { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the selected DALIBuster2 interface is running.
        /// </summary>
        public bool IsInterfaceUnavailable
        {
            get
            {
                // only at the start-up
                if (_daliSettings.SelectedInterface == null)
                {
                    return false;
                }

                // The leading space in " DALIBuster2" is part of the match, so only descriptions
                // that contain the name after a space count.
                if (_daliSettings.SelectedInterface.Contains (" DALIBuster2"))
                {
                    return HasConnectionError;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is DALI buster.
        /// </summary>
        public bool IsDaliBuster
        {
            get
            {
                return string.IsNullOrEmpty (_daliSettings.SelectedInterface) ? false : _daliSettings.SelectedInterface.Contains ("USB");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the selected interface is a known interface type.
        /// </summary>
        public bool IsInterfaceKnown
        {
            get
            {
                if (string.IsNullOrWhiteSpace (SelectedInterface))
                {
                    return false;
                }

                // search the buster / HID
                if (SelectedInterface.Contains ('|')) // new HID naming convention contains the interface type
                {
                    // For names that contain '|', the part before the first '|' is matched against
                    // the interface type keys.
                    var selectedItfType = SelectedInterface.Split ('|') [0];
                    return GetInterfaceTypes ().Any (x => x.Key.Equals (selectedItfType));
                }

                // DALIBUSTER1 or 2 (old HID naming convention), USB HID
                return GetInterfaceTypes ().Any (x => x.Value.Equals (SelectedInterface) || x.Key.Equals (SelectedInterface));
            }
        }

        /// <summary>
        /// Gets or sets the selected interface.
        /// </summary>
        public override string SelectedInterface
        {
            get { return _daliSettings.SelectedInterface; }
            set { _daliSettings.SelectedInterface = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this controller serves the selected interface: one of its
        /// interface types, or none selected yet.
        /// </summary>
        public override bool IsActive
        {
            get { return SelectedInterface == null || IsInterfaceKnown; }
        }

        /// <summary>
        /// Gets a value indicating whether the selected interface was started.
        /// </summary>
        public override bool IsConnected
        {
            get { return HasConnectionError; }
        }

        /// <summary>
        /// Gets a value indicating whether frames can be sniffed: only a running DALIBuster2 collects them.
        /// </summary>
        public override bool SnifferAvailable
        {
            get { return IsInterfaceUnavailable; }
        }

        /// <summary>
        /// Gets a value indicating whether the bus power supply can be switched; no interface type of
        /// this controller offers that.
        /// </summary>
        public override bool PowerSwitchAvailable
        {
            get { return false; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="DaliController" /> class.</summary>
        public DaliController ()
        {
            Logger.Instance.AddSink (LogWriter);
            ConnectDali ();
        }

        /// <summary>Initializes a new instance of the <see cref="DaliController" /> class.</summary>
        /// <param name="dali">The dali.</param>
        public DaliController (IDali dali)
        {
            // This constructor reads its settings from Rotary.xml, uses the supplied interface as
            // it is, and does not connect or register the log sink.
            _settingsFile = string.Format ("{0}\\{1}", Path.GetDirectoryName (Application.ExecutablePath), "Rotary.xml");
            _daliSettings = new DaliSettings ();
            _dali = dali;
        }

        #endregion Constructors

        #region Destructors

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="DaliController" /> is reclaimed by garbage collection.
        /// </summary>
        ~DaliController ()
        {
            // The sniffing flag is cleared before Join so that the worker loop can exit; otherwise
            // Join would wait forever.
            ResetSniffingState ();
            if (_sniffingThread != null)
            {
                _sniffingThread.Join ();
            }

            DisconnectDali ();
        }

        #endregion Destructors

        #region Methods

        #region Public methods

        /// <summary>
        /// Gets the commands.
        /// </summary>
        /// <returns>
        /// Commands.
        /// </returns>
        public override CommLayerInterface.Commands GetCommands ()
        {
            const string CMD_NAME_COLUMN = @"cmdName";
            const string CMD_ID_COLUMN = @"cmdId";
            const string CMD_TYPE_COLUMN = @"cmdType";
            const string CMD_ADDRESS_COLUMN = @"cmdAddress";

            var commandsTable = new DataTable ("Commands");
            commandsTable.Columns.Add (CMD_ID_COLUMN, typeof (int));
            commandsTable.Columns.Add (CMD_NAME_COLUMN, typeof (string));
            commandsTable.Columns.Add (CMD_TYPE_COLUMN, typeof (string));
            commandsTable.Columns.Add (CMD_ADDRESS_COLUMN, typeof (int));

            var commandNames = Enum.GetNames (typeof (DaliCommands));
            for (var index = 0; index < commandNames.Length; ++index)
            {
                var commandName = commandNames [index];
                var commandObject = DaliUtils.Convert (commandName);
                if (commandObject == null)
                {
                    continue;
                }
                var commandType = commandObject.Type;
                var commandTypeString = commandType.ToString ();

                // The last column is 2 when the command has an entry in ResultCodeMap and 1 when
                // it does not. Enum names that DaliUtils cannot convert are skipped.
                commandsTable.Rows.Add ((int) Enum.Parse (typeof (DaliCommands), commandName), commandName, commandTypeString,
                    ResultCodeMap.CodeTable.ContainsKey (commandName) ? 2 : 1);
            }

            return CreateCommands (commandsTable);
        }

        /// <summary>
        /// Selects the interface.
        /// </summary>
        public override void SelectInterface ()
        {
            if (_dali != null)
            {
                var result = _dali.Stop ();

                //Don´t care about result
            }

            var dialogResult = Dialogs.DaliSelectionDialog (_settingsFile, ref _dali);
            if (dialogResult != DialogResult.OK)
            {
                return;
            }

            _daliSettings.SelectedInterface = _dali.ResourceDescription;
            ConnectDali ();
        }

        /// <summary>
        /// Gets the available devices or ports for the given interface type.
        /// </summary>
        /// <param name="selectedInterface">The selected interface.</param>
        /// <returns>List of device strings that has been found.</returns>
        public override Dictionary<string, string> GetAvailablePorts (string selectedInterface)
        {
            var itfTypes = new Dictionary<string, string> ();
            if (selectedInterface == "DALIBUSTER2")
            {
                var devices = DaliBuster2CommStack.GetHidDevices ();
                for (var i = 0; i < devices.Length; i++)
                {
                    // A device key that repeats is skipped. A notice is shown unless the current
                    // process name contains "galahad".
                    if (itfTypes.ContainsKey (devices [i].Key.ToString (CultureInfo.InvariantCulture)))
                    {
                        if (!Process.GetCurrentProcess ().ProcessName.Trim ().ToLower ().Contains ("galahad"))
                        {
                            MessageBox.Show ("New devices are supported, please check the Tools menu.");
                        }
                        continue;
                    }
                    // Only HID devices whose description contains "DaliBuster2Interface" are
                    // listed, keyed by the device id in invariant culture.
                    if (!devices [i].Value.Contains ("DaliBuster2Interface"))
                    {
                        continue;
                    }
                    var serialNumber = GetSerialNumberById (devices [i].Key);
                    itfTypes.Add (devices [i].Key.ToString (CultureInfo.InvariantCulture), serialNumber);
                }
            }
            else
            {
                var portNames = SerialPort.GetPortNames ();
                for (var i = 0; i < portNames.Length; i++)
                {
                    var name = portNames [i];
                    if (itfTypes.ContainsKey (name))
                    {
                        if (!Process.GetCurrentProcess ().ProcessName.Trim ().ToLower ().Contains ("galahad"))
                        {
                            MessageBox.Show ("New devices are supported, please check the Tools menu.");
                        }
                        continue;
                    }
                    itfTypes.Add (name, name);
                }
            }
            return itfTypes;
        }

        /// <summary>
        /// Gets the interface types.
        /// </summary>
        /// <returns>List of device strings that has been found.</returns>
        public override Dictionary<string, string> GetInterfaceTypes ()
        {
            var interfaceTypes = new Dictionary<string, string>
                                     {
                                         {
                                             "DALIBUSTER1", DaliBuster2CommStack.DALIBUSTER1_USB_HID_NAME
                                         },
                                         {
                                             "DALIBUSTER2", DaliBuster2CommStack.DALIBUSTER2_USB_HID_NAME
                                         },
                                         {
                                             "RS232 MPS2 (MERLIN)", DaliBuster2CommStack.RS232OLD
                                         },
                                         {
                                             "RS232 MPS2.1 (GALAHAD)", DaliBuster2CommStack.RS232NEW
                                         },
                                         {
                                             "VERIFICATION BOARD", "-"
                                         }
                                     };
            return interfaceTypes;
        }

        /// <summary>
        /// Connects the selected interface.
        /// </summary>
        public override void ConnectDali ()
        {
            var itfTypeStr = _daliSettings == null ? null : _daliSettings.SelectedInterface;
            if (itfTypeStr == null)
            {
                // With no interface selected yet, no connection is attempted and the flag is
                // cleared.
                HasConnectionError = false;
                return;
            }

            var result = BusResults.Fail;
            // Any interface already held in _dali is replaced here. If the factory returns a
            // running instance, it is stopped first so that Start begins from a known state.
            _dali = DaliFactory.Instance.GetIDali (_daliSettings.SelectedInterface);
            if (_dali != null)
            {
                if (_dali.BusStatus == BusStatus.Running)
                {
                    _dali.Stop ();
                }

                result = _dali.Start ();
            }

            // HasConnectionError is true when the start did not fail, so it is set on success.
            // IsInterfaceUnavailable and StartSniffing depend on this meaning.
            HasConnectionError = result != BusResults.Fail;
        }

        /// <summary>
        /// Disconnects the interface.
        /// </summary>
        public override void DisconnectDali ()
        {
            if (_dali != null)
            {
                var busResult = _dali.Stop ();
                _dali = null;
            }
            HasConnectionError = false;
            ResetSniffingState ();
        }

        /// <summary>
        /// Read from DALI a given command using the given short interface address.
        /// In this method values returned by reading have been parsed to extract data bytes. Furthermore,
        /// each command byte had the 8th bit ignored, which is required only to send command bytes.
        /// </summary>
        /// <param name="shortAddress">Short address of the device.</param>
        /// <param name="cmd">DALI command.</param>
        /// <param name="data">The reference to a byte variable to be filled with information.</param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        public override DaliResults Read (byte shortAddress, IDaliObject cmd, ref byte data)
        {
            if (_dali == null)
            {
                // With no interface connected, the result is reported as a timeout so callers
                // treat it in the same way as a device that does not answer.
                return DaliResults.RecvTimeout;
            }

            // The caller's short address is converted into the address byte of the frame. The
            // incoming value of data is used as the opcode, and data is overwritten only when the
            // read returns Ok.
            cmd.Address = DaliCommandTypeConversion (shortAddress);
            DaliResults result;
            try
            {
                cmd.Opcode = data;
                result = cmd.Read (_dali);
            }
            catch (InvalidOperationException)
            {
                return DaliResults.RecvTimeout;
            }
            catch (TimeoutException)
            {
                return DaliResults.RecvTimeout;
            }

            if (result == DaliResults.Ok)
            {
                data = cmd.Value;
            }

            return result;
        }

        /// <summary>
        /// Write to DALI a given command using the given short interface address.
        /// </summary>
        /// <param name="shortAddress">Short address of the device.</param>
        /// <param name="cmd">DALI command.</param>
        /// <param name="data">Byte containing the DALI-command</param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        public override DaliResults Write (byte shortAddress, IDaliObject cmd, byte data)
        {
            // Stays at RecvTimeout when no interface is connected, while address and opcode are
            // still written into cmd.
            var returnValue = DaliResults.RecvTimeout;
            cmd.Address = DaliCommandTypeConversion (shortAddress);
            cmd.Opcode = data;
            if (_dali != null)
            {
                try
                {
                    returnValue = cmd.Write (_dali);
                }
                catch (TimeoutException)
                {
                    returnValue = DaliResults.RecvTimeout;
                }
                catch (InvalidOperationException)
                {
                    returnValue = DaliResults.RecvTimeout;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Starts the sniffing.
        /// Sniffing func. Buildup thread
        /// </summary>
        /// <returns>
        /// TRUE if started.
        /// </returns>
        public override bool StartSniffing ()
        {
            // Prevent starting if done already
            if (IsInterfaceUnavailable)
            {
                if (!_sniffing)
                {
                    _startTime = 0;
                    _sniffing = true;

                    _sniffingThread = new Thread (SniffingThreadWorker);
                    _sniffingThread.Start ();
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stops the sniffing.
        /// </summary>
        public override void ResetSniffingState ()
        {
            // Only clears the flag the worker loop polls. The worker thread detaches and stops the
            // sniffer on its next pass, and this call does not wait for it.
            _sniffing = false;
            _startTime = 0;
        }

        /// <summary>
        ///  Switch Frame collection ON/OFF. Enable sniffing
        ///  ON: buffered in Buster
        ///  OFF: direct transmit
        /// </summary>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public void SetFrameCollection (bool on)
        {
            var switchValue = on ? (byte) 1 : (byte) 0;
            // Register 30 toggles buffering of frames in the interface; 1 turns it on and 0 turns
            // it off.
            DaliBuster2CommStack.Instance (GetDaliBusterId ()).WriteByte (30, 0, 0, switchValue);
        }

        /// <summary>
        /// Writes to the DALIBUSTER flash.
        /// </summary>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public override void SetRecordingFlag (bool on)
        {
            DaliBuster2CommStack.Instance (GetDaliBusterId ()).WriteUInt32 (31, 0, 25, Convert.ToUInt32 (on));
        }

        /// <summary>
        /// Get serial number from interface definition string
        /// </summary>
        /// <returns>Serial part of string (or null in case of error)</returns>
        public override string ReadSerialNumber ()
        {
            string data;
            var result = DaliBuster2CommStack.Instance (GetDaliBusterId ()).ReadString (11, 0, 0, out data);
            // When the read fails, "SIMULATED" is returned instead of null. Null is returned only
            // when the read succeeds with an empty string.
            if (!result)
            {
                data = "SIMULATED";
            }
            if (string.IsNullOrEmpty (data))
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public override string GetSerialNumberById (int? id = null)
        {
            var deviceId = id ?? GetDaliBusterId ();

            try
            {
                // The serial is cut at the first NUL character. A missing serial, which surfaces
                // as a null reference here, gives null.
                return DaliBuster2CommStack.GetSerialNumber (deviceId).Split (new char [1]) [0];
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the firmware version from interface definition string.
        /// </summary>
        /// <returns>Firmware part of string (or null in case of error)</returns>
        public override string ReadDeviceString ()
        {
            string data;
            DaliBuster2CommStack.Instance (GetDaliBusterId ()).ReadString (11, 0, 1, out data);
            return data;
        }

        /// <summary>
        /// Gets the hardware version from interface definition string.
        /// </summary>
        /// <returns>Interface type part of string (or null in case of error)</returns>
        public override byte? ReadDeviceByte ()
        {
            var version = 0;
            // A failed read gives 0 rather than null, so the nullable return value is never null.
            if (DaliBuster2CommStack.Instance (GetDaliBusterId ()).ReadByte (11, 0, 12, out var hardwareVersion))
            {
                version = hardwareVersion;
            }

            return (byte?) version;
        }

        /// <summary>
        /// Commissions the devices.
        /// </summary>
        /// <param name="keepShortAddress">if set to <c>true</c> [keep short address].</param>
        /// <param name="automatic">if set to <c>true</c> [automatic].</param>
        /// <returns>List with results</returns>
        public override List<byte> CommissionDevices (bool keepShortAddress, bool automatic)
        {
            var search = new DaliAddress[0];
            var func = new DaliFunctional (_dali);
            func.CommissioningStatusEvent += OnCommissioningStatusEvent;
            try
            {
                func.StartCommissioning (!keepShortAddress, !automatic, true, ref search);
            }
            catch (Exception)
            {
                return new List<byte> ();
            }
            // StartCommissioning fills search through the ref parameter. Any exception gives an
            // empty list instead of a partial result.
            return search.Select (x => (byte) x).ToList ();
        }

        /// <summary>
        /// Searches the devices.
        /// </summary>
        /// <returns></returns>
        public override List<byte> GetShortAddresses ()
        {
            DaliAddress[] search;
            try
            {
                // Runs the search with the second checking phase turned on. Any exception gives an
                // empty list.
                AddrDiscoverySearch (true, out search);
            }
            catch (Exception)
            {
                return new List<byte> ();
            }
            return search.Select (x => (byte) x).ToList ();
        }

        /// <summary>
        /// Determines whether [is mini usb attached].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is mini usb attached]; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsUsbConnected ()
        {
            ushort[] ids = { 8406, 3 };
            var connection = new UsbDetector (ids[0], ids[1]);
            return connection.IsConnected ();
        }

        /// <summary>
        /// Switches the bus power supply, which none of the interface types of this controller has.
        /// </summary>
        /// <param name="on">if set to <c>true</c> [on].</param>
        public override void SwitchPowerSupply (bool on)
        {
            throw new NotSupportedException ("The selected DALI interface has no switchable power supply.");
        }

        #endregion Public methods

        #region Private Methods

        /// <summary>
        /// Creates the commands.
        /// </summary>
        /// <param name="commandsTable">The commands table.</param>
        /// <returns>
        /// Commands.
        /// </returns>
        private static CommLayerInterface.DaliCommands CreateCommands (DataTable commandsTable)
        {
            var commands = new CommLayerInterface.DaliCommands (commandsTable);
            commands.ControlDevice.Inhibit = (int) DaliCommands.CTRLD_INHIBIT;
            commands.ControlDevice.ReLight = (int) DaliCommands.CTRLD_RELIGHT;
            commands.ControlDevice.Rest = (int) DaliCommands.CTRLD_RESET;
            commands.ControlDevice.StartDurationTest = (int) DaliCommands.CTRLD_START_DURATION_TEST;
            commands.ControlDevice.StartFunctionTest = (int) DaliCommands.CTRLD_START_FUNC_TEST;
            commands.ControlDevice.StopTest = (int) DaliCommands.CTRLD_STOP_TEST;

            commands.DtrToPowerOnLevel = (int) DaliCommands.DTR_TO_POWER_ON_LEVEL;
            commands.DtrToFadeTime = (int) DaliCommands.DTR_TO_FADE_TIME;
            commands.DtrToFadeRate = (int) DaliCommands.DTR_TO_FADE_RATE;
            commands.DtrToSystemFailLevel = (int) DaliCommands.DTR_TO_SYSTEM_FAIL_LEVEL;
            commands.ActualLevelToDtr = (int) DaliCommands.ACTUAL_LEVEL_TO_DTR;
            commands.Reset = (int) DaliCommands.RESET;
            commands.StepUp = 3;
            commands.StepDown = 4;

            commands.LightControl.Up = 1;
            commands.LightControl.Down = 2;
            commands.LightControl.On = 8;
            commands.LightControl.Off = 0;
            commands.LightControl.Max = 5;
            commands.LightControl.Min = 6;
            commands.LightControl.DirectArcPower = (int) DaliCommands.LC_DIRECT_ARC_POWER;
            commands.LightControl.QueryActualLevel = (int) DaliCommands.LC_QUERY_ACTUAL_LEVEL;

            commands.GetDtr = (int) DaliCommands.GET_DTR;
            commands.GetDtr1 = (int) DaliCommands.GET_DTR1;
            commands.GetDtr2 = (int) DaliCommands.GET_DTR2;
            commands.SetDtr = (int) DaliCommands.SET_DTR;
            commands.SetDtr1 = (int) DaliCommands.SET_DTR1;
            commands.SetDtr2 = (int) DaliCommands.SET_DTR2;
            commands.DtrToMaxLevel = (int) DaliCommands.DTR_TO_MAX_LEVEL;
            commands.DtrToMinLevel = (int) DaliCommands.DTR_TO_MIN_LEVEL;

            commands.ProlongTime = (int) DaliCommands.PROLONG_TIME;
            commands.FunctionTestInterval = (int) DaliCommands.FUNC_TEST_INTERVAL;
            commands.DurationTestInterval = (int) DaliCommands.DUR_TEST_INTERVAL;
            commands.TestDelayTimeHigh = (int) DaliCommands.TEST_DELAY_TIME_HIGH;
            commands.TestDelayTimeLow = (int) DaliCommands.TEST_DELAY_TIME_LOW;
            commands.TestExecTimeout = (int) DaliCommands.TEST_EXEC_TIMEOUT;
            return commands;
        }

        /// <summary>
        /// Converts a DALI <see cref="DaliAddress" /> address to an internal interface (like bus switch)
        /// address byte.
        /// </summary>
        /// <param name="address">DALI address to be converted.</param>
        /// <returns>
        /// Internal interface address.
        /// </returns>
        private static byte DaliCommandTypeConversion (DaliAddress address)
        {
            // Reverses the byte overload below: it masks bits 1 to 6 and shifts them right, so
            // 0x0B becomes 5.
            return (byte) (((byte) address & 0x7e) >> 1);
        }

        /// <summary>
        /// Converts short address to interface (like bus switch) address.
        /// </summary>
        /// <param name="shortAddress">The short address.</param>
        /// <returns>
        /// Internal interface address.
        /// </returns>
        private static byte DaliCommandTypeConversion (byte shortAddress)
        {
            // Puts the 6-bit short address in bits 1 to 6 and sets bit 0, which marks a command
            // frame; short address 5 becomes 0x0B.
            return (byte) ((shortAddress << 1) + 1);
        }

        private int GetDaliBusterId ()
        {
            if (_dali == null)
            {
                // Device id 1 is used when no interface is set or when the interface is not a
                // DaliBuster2.
                return 1;
            }
            var busterDali = _dali as DaliBuster2Dali;
            return busterDali?.DeviceId ?? 1;
        }

        /// <summary>
        /// Creates a data row of a sniffed DALI command.
        /// </summary>
        /// <param name="address">The DALI-Address within the frame.</param>
        /// <param name="cmd">The DALI-Command within ta frame.</param>
        /// <returns>
        /// The row for commands.
        /// </returns>
        private DataRow CreateCommandsRow (byte address, byte cmd)
        {
            const string CMD_NAME_COLUMN = @"cmdName";
            const string CMD_ID_COLUMN = @"cmdId";
            const string CMD_TYPE_COLUMN = @"cmdType";
            const string CMD_ADDRESS_COLUMN = @"cmdAddress";

            var commandsTable = new DataTable ("Commands");
            commandsTable.Columns.Add (CMD_ID_COLUMN, typeof (int));
            commandsTable.Columns.Add (CMD_NAME_COLUMN, typeof (string));
            commandsTable.Columns.Add (CMD_TYPE_COLUMN, typeof (string));
            commandsTable.Columns.Add (CMD_ADDRESS_COLUMN, typeof (string));

            string addressText;

            var value = DaliUtils.Convert (address, cmd); // Get string command type
            if (value == null)
            {
                commandsTable.Rows.Add (-1, "-", "-", "-");
            }
            else
            {
                var type = value.Type;
                var typestring = type.ToString ();
                addressText = "-";

                DaliAddress addr = 0;
                if (DaliUtils.GetDaliAddress (value, ref addr))
                {
                    addressText = addr.ToString ();
                }

                commandsTable.Rows.Add ((int) Enum.Parse (typeof (DaliCommands), value.Command.ToString ()), value.Command.ToString (), typestring, addressText);
            }

            // The table holds exactly one row, so row 0 is always the row created here; an unknown
            // frame gives id -1 and "-" in every other column.
            return commandsTable.Rows [0];
        }

        /// <summary>
        /// Worker method to run within the application sniffing thread
        /// Reads the collected frames and creates an entry for each frame which is send by event.
        /// </summary>
        private void SniffingThreadWorker ()
        {
            // The cast assumes a DaliBuster2 interface; StartSniffing allows this worker to start
            // only when the selected interface description names one.
            var handle = new IOLab.DaliBuster2.DaliBuster2 (((DaliBuster2Dali) _dali).DeviceId);
            var sniffer = handle.FrameScope;
            sniffer.Start ();
            var id = sniffer.Attach ();

            // Read until cancelled
            while (_sniffing)
            {
                var frames = sniffer.GetObjects (id);

                foreach (var daliFrame in frames)
                {
                    var eventArgs = new SniffingEventArgs ();
                    var dumpString = new System.Text.StringBuilder ("0x");
                    if (daliFrame.NumberOfBytes > 0)
                    {
                        for (var ii = 0; ii < daliFrame.NumberOfBytes; ++ii)
                        {
                            dumpString.Append (daliFrame.Data [ii].ToString ("X2"));
                        }
                    }
                    else
                    {
                        dumpString.Append ("Empty");
                    }

                    eventArgs.Data = dumpString.ToString ();

                    eventArgs.ErrorCode = daliFrame.ErrorCode;
                    eventArgs.TimeStamp = daliFrame.Time.ToString ("yyyy-MM-dd HH:mm:ss.fff");

                    // Error codes that FrameErrors does not define produce a null message.
                    eventArgs.ErrorMessage = Enum.GetName (typeof (FrameErrors), (FrameErrors) daliFrame.ErrorCode);

                    // parse error
                    if (daliFrame.ErrorCode == 0)
                    {
                        if (!daliFrame.IsAnswer ())
                        {
                            eventArgs.IsAnswer = ANSWER_WRITE;
                            var rowData = CreateCommandsRow (daliFrame.Data0, daliFrame.Data1);
                            eventArgs.CommandName = rowData.Field<string> ("cmdName");
                            var rowId = rowData.Field<int> ("cmdId");
                            // Unknown frames and direct arc power frames have no fixed command id,
                            // so the data byte is appended to the name instead. For example, arc
                            // power level 254 is shown with 254 after the name.
                            if (rowId == -1 || rowId == (int) DaliCommands.LC_DIRECT_ARC_POWER)
                            {
                                eventArgs.CommandName = eventArgs.CommandName + " " + daliFrame.Data1.ToString (CultureInfo.InvariantCulture);
                                eventArgs.CommandId = "-";
                            }
                            else if (rowId < 256) // DALI specific
                            {
                                eventArgs.CommandId = "0x" + rowId.ToString ("X2");
                            }
                            else
                            {
                                // Ids of 256 and above are taken to be extended commands and are
                                // shown as the low byte only; an id of 0x1A5 is shown as 0xA5.
                                eventArgs.CommandName = "DALI_Q_" + (rowId & 0xff);
                                eventArgs.CommandId = "0x" + (rowId & 0xff).ToString ("X2");
                            }

                            eventArgs.CommandType = rowData.Field<string> ("cmdType");
                            eventArgs.CommandAddress = rowData.Field<string> ("cmdAddress");
                        }
                        else
                        {
                            eventArgs.IsAnswer = ANSWER_READ;
                            eventArgs.CommandName = daliFrame.Data0.ToString (CultureInfo.InvariantCulture);
                            eventArgs.CommandId = "-";
                            eventArgs.CommandType = "-";
                            eventArgs.CommandAddress = "-";
                        }
                    }
                    else
                    {
                        eventArgs.IsAnswer = ANSWER_ERROR;
                        eventArgs.CommandName = "-";
                        eventArgs.CommandId = "-";
                        eventArgs.CommandType = "-";
                        eventArgs.CommandAddress = "-";
                    }

                    // Each frame's timestamp is reported relative to the one before it. The first
                    // frame after a reset, when _startTime is 0, reports "0", and later frames
                    // report the difference.
                    var diff = daliFrame.Timestamp - _startTime;
                    eventArgs.FrameTimeStamp = _startTime > 0 ? diff.ToString (CultureInfo.InvariantCulture) : _startTime.ToString (CultureInfo.InvariantCulture);
                    OnSniffingDataEventRaise (eventArgs);
                    _startTime = daliFrame.Timestamp;
                }

                Thread.Sleep (1);
            }

            sniffer.Detach (id); // Detach sniff frame
            sniffer.Stop ();
        }

        /// <summary>
        /// Raises the <see cref="E:LoggingEvent" /> event.
        /// </summary>
        /// <param name="e">The <see cref="LoggingEventArgs" /> instance containing the event data.</param>
        private void OnLoggingEventRaise (LoggingEventArgs e)
        {
            var handler = LoggingEvent;
            handler?.Invoke (this, e);
        }

        /// <summary>
        /// Raises the <see cref="E:SniffingDataEvent" /> event.
        /// </summary>
        /// <param name="e">The <see cref="SniffingEventArgs" /> instance containing the event data.</param>
        private void OnSniffingDataEventRaise (SniffingEventArgs e)
        {
            var handler = SniffingDataEvent;
            handler?.Invoke (this, e);
        }

        /// <summary>
        /// Log writer.
        /// </summary>
        /// <param name="severity">The severity.</param>
        /// <param name="origin">The origin.</param>
        /// <param name="logMessage">The log message.</param>
        private void LogWriter (Severity severity, string origin, string logMessage)
        {
            var eventArgs = new LoggingEventArgs ();
            eventArgs.Message = severity + " : " + origin + " : " + logMessage;
            eventArgs.TimeStamp = DateTime.Now;
            OnLoggingEventRaise (eventArgs);
        }

        private bool AddrDiscoverySearch (bool extraSafe, out DaliAddress[] shortAddressList)
        {
            // The global default address is switched to broadcast for the whole search and put
            // back after the first phase, or before an early return on RecvTimeout inside the
            // search loop.
            var defaultAddress = DaliObjectBase.DefaultAddress;
            DaliObjectBase.DefaultAddress = DaliObjectBase.BROADCAST_ADDRESS;

            var returnValue = false;
            uint previousFaddress = 0;
            var repeat = true;
            var found = false;
            var foundAddresses = new List<DaliAddress> ();
            // shortAddressList is assigned up front so every early return false still hands back
            // an empty array rather than an unassigned out value.
            shortAddressList = foundAddresses.ToArray ();

            // TERMINATE, INITIALISE with 0xFF and RANDOMISE must run in this order so every device
            // takes part in the search with a fresh random address; the 100 ms sleep gives the
            // devices time to generate it before the first compare.
            new Dali_TERMINATE ().Write (_dali);
            DaliUtils.SetOpcode ((IDaliObject) new Dali_INITIALISE (), 0xFF).Write (_dali);
            new Dali_RANDOMISE ().Write (_dali);
            Thread.Sleep (100);

            DaliResults result;
            IDaliObject search;
            while (!found && repeat)
            {
                // Binary search over the 24-bit random address, most significant bit first. Each
                // bit is cleared, and set back only when no device answers COMPARE, so the loop
                // ends on the lowest random address still present on the bus.
                uint faddress = 0xFFFFFF;
                for (var l = 23; l >= 0; --l) // 24 Bit Search Address
                {
                    // Pumps the message queue so the UI stays responsive during the 24 rounds of
                    // three search-address writes plus a compare.
                    Application.DoEvents ();

                    // Step 1. Clear the current bit of the search address
                    faddress &= ~(1u << (l & 31));

                    search = new Dali_SEARCH_ADDRESS_H ();
                    // The 24-bit search address goes out as three bytes, high, middle and low; for
                    // example 0x12ABCD is sent as 0x12, 0xAB and 0xCD.
                    search.Opcode = (byte) ((faddress >> 16) & 0xFF);
                    search.Write (_dali);

                    search = new Dali_SEARCH_ADDRESS_M ();
                    search.Opcode = (byte) ((faddress >> 8) & 0xFF);
                    search.Write (_dali);

                    search = new Dali_SEARCH_ADDRESS_L ();
                    search.Opcode = (byte) (faddress & 0xFF);
                    search.Write (_dali);

                    // Step 2. Compare
                    result = new Dali_COMPARE ().Read (_dali);
                    // A receive timeout means the interface itself did not respond, so the whole
                    // discovery is abandoned rather than treated as an empty bus.
                    if (result == DaliResults.RecvTimeout)
                    {
                        DaliObjectBase.DefaultAddress = defaultAddress;
                        return false;
                    }

                    //If nothing answered set current bit again
                    if (result == DaliResults.NoDataAvail)
                    {
                        faddress |= 1u << (l & 31);
                    }
                }

                //Wrap up
                search = new Dali_SEARCH_ADDRESS_H ();
                search.Opcode = (byte) ((faddress >> 16) & 0xFF);
                search.Write (_dali);

                search = new Dali_SEARCH_ADDRESS_M ();
                search.Opcode = (byte) ((faddress >> 8) & 0xFF);
                search.Write (_dali);

                search = new Dali_SEARCH_ADDRESS_L ();
                search.Opcode = (byte) (faddress & 0xFF);
                search.Write (_dali);

                search = new Dali_COMPARE ();
                result = search.Read (_dali);

                // Any result other than Ok with 0xFF ends the outer loop; this is the normal way
                // out when no unaddressed device is left.
                if (result != DaliResults.Ok || search.Value != 0xFF)
                {
                    repeat = false;
                }
                else
                {
                    //Early out if we find adress twice (prevent bus from flooding badly)
                    if (faddress == previousFaddress)
                    {
                        found = true;
                    }
                    else
                    {
                        // new address found -> remember this address.
                        previousFaddress = faddress;
                    }

                    if (!found)
                    {
                        // Write short to the control gear
                        DaliUtils.SetOpcode ((IDaliObject) new Dali_PROGRAM_SHORT_ADDRESS (), 0x00).Write (_dali);

                        //Read the short at the control gear itself
                        search = new Dali_QUERY_SHORT_ADDRESS ();
                        result = DaliUtils.SetOpcode (search, 0x00).Read (_dali);
                        if (result == DaliResults.Ok)
                        {
                            // A nonzero address field means the program step did not take effect
                            // on this device, so the search is stopped instead of recording it.
                            if ((search.Value & 0x7E) != 0)
                            {
                                found = true;
                            }
                            else
                            {
                                foundAddresses.Add (0);
                                returnValue = true;
                                var eventArgs = new CommissioningEventArgs ();
                                eventArgs.LastDaliAddressFound = 0;
                                eventArgs.NumberOfFoundDevices = foundAddresses.Count;
                                OnCommissioningStatusEvent (null, eventArgs);
                            }
                        }

                        // WITHDRAW removes the addressed device from later compares. The break
                        // leaves the bit loop and the while loop goes round again to search for
                        // the next device.
                        if (!found)
                        {
                            //Send withdraw
                            new Dali_WITHDRAW ().Write (_dali);
                            break;
                        }
                    }
                }
            }

            // Restore the initial default address selection.
            new Dali_TERMINATE ().Write (_dali);
            DaliObjectBase.DefaultAddress = defaultAddress;

            // Second phase.
            if (extraSafe)
            {
                var invalidAddresses = new List<DaliAddress> ();
                foreach (var s in foundAddresses)
                {
                    // The INITIALISE opcode is the low bit of the found address. For the addresses
                    // this search records, which are always 0, that opcode is 0.
                    DaliUtils.SetOpcode ((IDaliObject) new Dali_INITIALISE (), (byte) ((byte) s & 1)).Write (_dali);
                    new Dali_RANDOMISE ().Write (_dali);

                    // Query the random address directly at the control device.
                    result = DaliUtils.SetAddress ((IDaliObject) new Dali_QUERY_RANDOM_ADDRESS_H (), (byte) s).Read (_dali);
                    if (result == DaliResults.RecvTimeout)
                    {
                        return false;
                    }

                    // The H, M and L queries stop at the first failure; a timeout at any stage
                    // aborts the whole search and returns false.
                    var isInvalid = result != DaliResults.Ok;
                    if (!isInvalid)
                    {
                        result = DaliUtils.SetAddress ((IDaliObject) new Dali_QUERY_RANDOM_ADDRESS_M (), (byte) s).Read (_dali);
                        if (result == DaliResults.RecvTimeout)
                        {
                            return false;
                        }

                        isInvalid = result != DaliResults.Ok;
                    }

                    if (!isInvalid)
                    {
                        result = DaliUtils.SetAddress ((IDaliObject) new Dali_QUERY_RANDOM_ADDRESS_L (), (byte) s).Read (_dali);
                        if (result == DaliResults.RecvTimeout)
                        {
                            return false;
                        }

                        isInvalid = result != DaliResults.Ok;
                    }

                    if (isInvalid)
                    {
                        invalidAddresses.Add (s);
                    }
                    new Dali_TERMINATE ().Write (_dali);
                }

                if (invalidAddresses.Count > 0)
                {
                    //Remove them
                    foreach (var s in invalidAddresses)
                    {
                        // Storing 0xFF through the DTR as the short address clears it on the
                        // device, so that device will take part again in the next search.
                        DaliUtils.SetOpcode ((IDaliObject) new Dali_DATA_TRANSFER_REGISTER (), 0xFF).Write (_dali);
                        DaliUtils.SetAddress ((IDaliObject) new Dali_STORE_DTR_AS_SHORT_ADDRESS (), (byte) s).Write (_dali);
                        foundAddresses.Remove (s);
                    }

                    // Are there more left?
                    if (foundAddresses.Count == 0)
                    {
                        // returnValue is set to true again below if the new search finds anything.
                        returnValue = false;
                    }

                    // Search again for the removed devices
                    if (AddrDiscoverySearch (true, out var additionalAddresses))
                    {
                        // Append the result.
                        foundAddresses.AddRange (additionalAddresses);
                        returnValue = true;
                    }
                }
            }

            shortAddressList = foundAddresses.ToArray ();
            return returnValue;
        }

        /// <summary>
        /// Called when [commissioning status event].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IOLab.Dali.CommissioningEventArgs" /> instance containing the event data.</param>
        private void OnCommissioningStatusEvent (object sender, CommissioningEventArgs e)
        {
            CommissioningStatusEvent (e.NumberOfFoundDevices);
        }

        /// <summary>
        /// Commissioning status.
        /// </summary>
        /// <param name="numberOfDevices">The number of devices.</param>
        private void CommissioningStatusEvent (int numberOfDevices)
        {
            var handler = CommissioningEvent; // Take local copy to avoid race condition (serialization)
            handler?.Invoke (this, new DiscoverEventArgs ("Searching", numberOfDevices));
        }

        #endregion Private Methods

        #endregion Methods
    }
}
