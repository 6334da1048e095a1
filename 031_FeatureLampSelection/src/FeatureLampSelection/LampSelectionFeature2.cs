/*
 * Builds two DataTables, one listing the lamps a network node reports and one holding its selected
 * lamp, and keeps them filled by reading the node's memory bank. Entering a node clears the
 * available-lamps table and queues a read of the lamp table count; that response stores the count
 * in _numberOfLampTables and starts a chain of lamp-type reads, each adding one row. Exiting a
 * node clears the selected-lamp table and queues one read whose response adds the selected id and
 * version. Choosing a lamp checks the id against _lampTypes, then queues a command write carrying
 * the id and version bytes.
 */
using CommLayer;
using System.Collections.Generic;
using CommLayerInterface;
using System;
using System.Linq;
using Utility;
using NetworkLayout;
using System.Data;

namespace FeatureLampSelection
{
    /// <summary>
    /// Fills the generic lamp selection tables through the callbacks of LampSelectionScriptBase and
    /// the memory bank reads of this class.
    /// </summary>
    class LampSelectionFeature2 : LampSelectionScriptBase //Generic Lamp Selection
    {
        const ushort FEATURE_MB = 51213;
        const byte LAMP_SELECTED_ADDR = 7;
        const byte LAMP_TYPE_ADDR = 9;
        const byte NUMBER_OF_LAMP_TABLES_ADDR = 6;
        const ushort GENERIC_CMD_MB = 51202;
        const byte VALUES_CMD = 10;
    private
        int _numberOfLampTables;
        /// <summary>
        /// Maps a lamp id to its type name; its keys are the only ids HandleLampSelected accepts,
        /// and HandleLampType uses it to name the lamps a node reports.
        /// </summary>
        readonly Dictionary<int, string> _lampTypes = new Dictionary<int, string>();

    public LampSelectionFeature2(ICommunicationManager commManager)
        :
            base(commManager)
        {
            _lampTypes.Add(ConstantTable.my(1), ParameterKeys.mv(36738));
            _lampTypes.Add(ConstantTable.my(0), ParameterKeys.mv(36785));
            _lampTypes.Add(ConstantTable.my(4), ParameterKeys.mv(36798));
            _lampTypes.Add(ConstantTable.my(5), ParameterKeys.mv(34896));
            _lampTypes.Add(ConstantTable.my(6), ParameterKeys.mv(34880));
            _lampTypes.Add(ConstantTable.my(7), ParameterKeys.mv(34895));
            _lampTypes.Add(ConstantTable.my(8), ParameterKeys.mv(34938));
            _lampTypes.Add(ConstantTable.my(17), ParameterKeys.mv(34921));
            _lampTypes.Add(ConstantTable.my(18), ParameterKeys.mv(34841));
            _lampTypes.Add(ConstantTable.my(2), ParameterKeys.mv(34824));
            _lampTypes.Add(ConstantTable.my(3), ParameterKeys.mv(34867));
            _lampTypes.Add(ConstantTable.my(15), ParameterKeys.mv(34879));
            _lampTypes.Add(ConstantTable.my(16), ParameterKeys.mv(34862));
            _lampTypes.Add(ConstantTable.my(13), ParameterKeys.mv(35038));
            _lampTypes.Add(ConstantTable.my(14), ParameterKeys.mv(35067));
            _lampTypes.Add(ConstantTable.my(9), ParameterKeys.mv(35047));
            _lampTypes.Add(ConstantTable.my(10), ParameterKeys.mv(34962));
            _lampTypes.Add(ConstantTable.my(11), ParameterKeys.mv(34953));
            _lampTypes.Add(ConstantTable.my(12), ParameterKeys.mv(34996));

            // Rows.Add fills columns by position, so the order of these three columns must match
            // the array indexes that HandleLampAdded writes.
            var availableLamps = new DataTable(FeatureSet.GenericLampSelection.AvailableLamps);
            availableLamps.Columns.Add(ParameterKeys.mv(36781), typeof(int));
            availableLamps.Columns.Add(ParameterKeys.mv(34979), typeof(string));
            availableLamps.Columns.Add(ParameterKeys.mv(34945), typeof(int));
            FeatureData.Add(FeatureSet.GenericLampSelection.AvailableLamps, availableLamps);

            // Has the same id and version columns as the available-lamps table, without the
            // type-name column; HandleLampChanged writes its rows by position.
            var selectedLamp = new DataTable(FeatureSet.GenericLampSelection.SelectedLamp);
            selectedLamp.Columns.Add(ParameterKeys.mv(36781), typeof(int));
            selectedLamp.Columns.Add(ParameterKeys.mv(34945), typeof(int));
            FeatureData.Add(FeatureSet.GenericLampSelection.SelectedLamp, selectedLamp);
        }

        public override List<ushort> UsedMemoryBanks()
        {
            return new List<ushort> { (ushort)ConstantTable.my(49) };
        }

        //Get Network Lamp Tables
        internal override void HandleNodeEntered(NetworkNode node)
        {
            // Cleared before the read is queued because HandleLampAdded only appends, so rows from
            // an earlier node would otherwise stay in the table.
            FeatureData[FeatureSet.GenericLampSelection.AvailableLamps].Clear();
            QueueAction(() => OnNodeActivated(node), FeatureSet.GenericLampSelection.AvailableLamps, (ReadWriteStatus)ConstantTable.my(3), node);
        }

        //Get Network Lamp Table
        internal override void HandleNodeExited(NetworkNode node)
        {
            // Cleared here so the row added by HandleSelectedLamp replaces the previous selection
            // instead of adding to it.
            FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Clear();
            QueueAction(() => OnNodeDeactivated(node), FeatureSet.GenericLampSelection.SelectedLamp, (ReadWriteStatus)ConstantTable.my(3), node);
        }

        //Set Network Lamp Table
        internal override void HandleLampSelected(int selectedLampId, int selectedLampVersion, NetworkNode node)
        {
            // The check runs before the table is cleared or anything is queued, so an unknown id
            // throws and leaves the current selection untouched.
            if (!_lampTypes.ContainsKey(selectedLampId))
                throw new ArgumentException(Strings.LabelText);

            FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Clear();
            QueueAction(() => UpdateLampSelectionInformationInDatabase(selectedLampId, selectedLampVersion, node), FeatureSet.GenericLampSelection.SelectedLamp, (ReadWriteStatus)ConstantTable.my(4), node);
        }

        protected override void HandleLampAdded(int lampNumber, string lampType, int lampVersion)
        {
            // The three positions receive number, type name and version, which must match the
            // column order set in the constructor.
            var row = new object[ConstantTable.my(0)];
            row[ConstantTable.my(1)] = lampNumber;
            row[ConstantTable.my(2)] = lampType;
            row[ConstantTable.my(3)] = lampVersion;
            FeatureData[FeatureSet.GenericLampSelection.AvailableLamps].Rows.Add(row);
        }

        protected override void HandleLampChanged(int selectedLampId, int selectedLampVersion)
        {
            var row = new object[ConstantTable.my(3)];
            row[ConstantTable.my(1)] = selectedLampId;
            row[ConstantTable.my(2)] = selectedLampVersion;
            FeatureData[FeatureSet.GenericLampSelection.SelectedLamp].Rows.Add(row);
        }

        protected override void OnNodeActivated(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.my(49), (byte)ConstantTable.my(6), (byte)ConstantTable.my(2), message => HandleLampTableCount(message, node), node);
        }

        protected override void OnNodeDeactivated(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.my(49), (byte)ConstantTable.my(7), (byte)ConstantTable.my(3), HandleSelectedLamp, node);
        }

        /// <summary>
        /// Packs the id and the version into one byte each; Convert.ToByte throws OverflowException
        /// for values outside 0 to 255.
        /// </summary>
        protected override void UpdateLampSelectionInformationInDatabase(int lampId, int lampVersion, NetworkNode node)
        {
            var lampParams = new byte[ConstantTable.my(3)];

            lampParams[ConstantTable.my(1)] = Convert.ToByte(lampId);
            lampParams[ConstantTable.my(2)] = Convert.ToByte(lampVersion);

            // Reversing the array swaps the two bytes, so they are sent in the opposite order to
            // the one in which they were filled.
            Array.Reverse(lampParams);

            // The last argument is a bool made by comparing a table value with zero.
            WriteCommandEntry((ushort)ConstantTable.my(50), (byte)ConstantTable.my(10), lampParams, node, ConstantTable.my(2) != 0);
        }

        private void RequestLampType(NetworkNode node)
        {
            ReadMemoryBank((ushort)ConstantTable.my(49), (byte)ConstantTable.my(9), (byte)ConstantTable.my(3), message => HandleLampType(message, node), node);
        }

        private void HandleLampTableCount(CommunicationMessage message, NetworkNode node)
        {
            // The count is stored and the lamp-type chain starts only when the result matches; any
            // other result leaves the available-lamps table empty.
            if ((int)message.Result == ConstantTable.my(2))
            {
                _numberOfLampTables = message.Data[ConstantTable.my(1)];

                RequestLampType(node);
            }
        }

        private void HandleSelectedLamp(CommunicationMessage message)
        {
            // A response with any other result adds no row, so the selected-lamp table stays empty
            // after the clear in HandleNodeExited.
            if ((int)message.Result != ConstantTable.my(2)) { return; }
            int id = message.Data[ConstantTable.my(1)];
            int version = message.Data[ConstantTable.my(2)];

            HandleLampChanged(id, version);
        }

        //Get Network Lamp Table -> Get Generic Lamp Type
        private void HandleLampType(CommunicationMessage message, NetworkNode node)
        {
            if ((int)message.Result != ConstantTable.my(2)) { return; }
            int lampId = message.Data[ConstantTable.my(1)];

            // An id missing from _lampTypes gets a fallback type name and is still added, whereas
            // HandleLampSelected throws for the same id.
            var lampType = _lampTypes.ContainsKey(lampId) ? _lampTypes[lampId] : ParameterKeys.mv(34984);

            int lampVersion = message.Data[ConstantTable.my(2)];

            if ((int)message.Result == ConstantTable.my(2))
            {
                HandleLampAdded(lampId, lampType, lampVersion);

                // Each new read is sent from the handler of the previous response, so the
                // lamp-type reads run one after another and each adds one row until the counter
                // reaches the compared value.
                if (_numberOfLampTables > ConstantTable.my(1))
                {
                    _numberOfLampTables -= ConstantTable.my(2);

                    RequestLampType(node);
                }
            }
        }
    }
}
