using System;
using System.Xml.Serialization;

namespace Scheduler
{
    /// <summary>
    /// A command of the communication layer's command table, sent with its data to the device.
    /// The name is only shown; the schedule refreshes it from the id when loaded.
    /// </summary>
    public class CmdItem : ScheduleItem
    {
        private int
            _cmdId;

        private byte[]
            _dataArray = new byte[ 0 ];

        [XmlAttribute("CmdId")]
        public int CmdId
        {
            get { return _cmdId; }
            set
            {
                _cmdId = value;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        [XmlAttribute("CmdName")]
        public string CmdName { get; set; }

        [XmlAttribute("Data")]
        public byte[] DataArray
        {
            get { return _dataArray; }
            set
            {
                _dataArray = value ?? new byte[ 0 ];
                InvokePropertyChanged( this, new EventArgs() );
            }
        }
    }
}
