using System;
using System.Xml.Serialization;

namespace Scheduler
{
    /// <summary>
    /// Opens a loop: the items up to the matching <see cref="EndForItem"/> run MaxCount times.
    /// </summary>
    public class BeginForItem : ScheduleItem
    {
        private int
            _maxCount;

        [XmlAttribute("MaxCount")]
        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                _maxCount = value;
                InvokePropertyChanged( this, new EventArgs() );
            }
        }

        /// <summary>
        /// The passes made so far in the running schedule; never saved.
        /// </summary>
        [XmlIgnore]
        public int CurrCount { get; set; }
    }

    /// <summary>
    /// Closes the loop of the nearest open <see cref="BeginForItem"/> above it.
    /// </summary>
    public class EndForItem : ScheduleItem
    {
    }
}
