/*
 * Abstract base for schedule entries, stored as XML attributes. The XmlInclude list lets the XML
 * serializer read and write the four derived item types through this base type. PropertyChanged
 * subscriptions live in one delegate field that is updated without locks, and
 * InvokePropertyChanged raises it for any sender.
 */
namespace Scheduler
{
    using System;
    using System.Threading;
    using System.Xml.Serialization;
    using NetworkLayout;

    [XmlInclude(typeof(CmdItem))]
    [XmlInclude(typeof(BeginForItem))]
    [XmlInclude(typeof(EndForItem))]
    [XmlInclude(typeof(DcItem))]
    public abstract class ScheduleItem
    {
        private EventHandler _onPropertyChangedHandler;

        protected ScheduleItem()
        {
            // The XML serializer builds the object before it sets attributes, so an attribute
            // missing from a file keeps these defaults.
            TimeOut = 100;
            Address = string.Empty;
            AddressType = AddressType.Unknown;
        }

        [XmlAttribute(AttributeName = "UseStartTime")]
        public bool UseStartTime { get; set; }

        [XmlAttribute(AttributeName = "StartTime")]
        public DateTime StartTime { get; set; }

        [XmlAttribute(AttributeName = "TimeOut")]
        public int TimeOut { get; set; }

        [XmlAttribute(AttributeName = "Address")]
        public string Address { get; set; }

        [XmlAttribute(AttributeName = "AddressType")]
        public AddressType AddressType { get; set; }

        /// <summary>
        /// Response is neither saved nor loaded.
        /// </summary>
        [XmlIgnore]
        public string Response { get; set; }

        public event EventHandler PropertyChanged
        {
            add
            {
                EventHandler oldOnPropertyChanged, newOnPropertyChanged;
                // Compare-and-swap loop: build a combined delegate from the current one and store
                // it only if no other thread changed the field in the meantime; otherwise retry
                // with the fresh value.
                do
                {
                    oldOnPropertyChanged = _onPropertyChangedHandler;
                    newOnPropertyChanged = (EventHandler)Delegate.Combine(oldOnPropertyChanged, value);
                }
                while (Interlocked.CompareExchange<EventHandler>(ref _onPropertyChangedHandler, newOnPropertyChanged, oldOnPropertyChanged) != oldOnPropertyChanged);
            }
            remove
            {
                EventHandler oldOnPropertyChanged, newOnPropertyChanged;
                do
                {
                    oldOnPropertyChanged = _onPropertyChangedHandler;
                    // Delegate.Remove returns null once the last handler is gone, which leaves the
                    // event with no subscribers.
                    newOnPropertyChanged = (EventHandler)Delegate.Remove(oldOnPropertyChanged, value);
                }
                while (Interlocked.CompareExchange<EventHandler>(ref _onPropertyChangedHandler, newOnPropertyChanged, oldOnPropertyChanged) != oldOnPropertyChanged);
            }
        }

        /// <summary>
        /// The base type accepts every item; derived types may override this.
        /// </summary>
        public virtual bool IsValid()
        {
            return true;
        }

        public void InvokePropertyChanged(object sender, EventArgs e)
        {
            // The local copy keeps a concurrent removal from nulling the field between the check
            // and the call.
            var handler = _onPropertyChangedHandler;
            if (handler != null)
            {
                handler(sender, e);
            }
        }
    }
}
