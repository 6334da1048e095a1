/*
 * Starts and stops the sniffer of one protocol at a time and relays its captured data as this
 * proxy's SniffingDataEvent. The active sniffer is kept in a field between calls. StartSniffing
 * stops and unhooks a previous sniffer of a different protocol before hooking the new one.
 * StopSniffing acts on whichever sniffer was stored last.
 */
using CommLayerInterface;
using NetworkLayout;
using System;

namespace CommLayer.InterfaceProxy
{
    public class SniffingProxy
    {
        private readonly ICommunicationManager _commManager;
        private ISniffer _sniffer;

        public SniffingProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        public event EventHandler<SniffingDataEventArgs> SniffingDataEvent;

        /// <summary>
        /// Returns false without subscribing when the protocol has no sniffer. A sniffer started
        /// before for another protocol is stopped first; a repeated start subscribes only once.
        /// </summary>
        public bool StartSniffing(ProtocolType type)
        {
            var sniffer = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(type)) as ISniffer;
            if (_sniffer != null && _sniffer != sniffer)
            {
                StopSniffing();
            }

            // A failed start also stores null, so the earlier sniffer, already stopped above, is
            // forgotten.
            _sniffer = sniffer;
            if (_sniffer == null)
            {
                return false;
            }

            _sniffer.SniffingDataEvent -= _sniffer_SniffingDataEvent;
            _sniffer.SniffingDataEvent += _sniffer_SniffingDataEvent;
            _sniffer.StartSniffer();

            return true;
        }

        /// <summary>
        /// This needs a sniffer stored by a successful StartSniffing. The field is not cleared, so
        /// a second call stops the same sniffer again.
        /// </summary>
        public void StopSniffing()
        {
            _sniffer.SniffingDataEvent -= _sniffer_SniffingDataEvent;
            _sniffer.StopSniffer();
        }

        /// <summary>
        /// The data is passed on unchanged, with this proxy as the sender.
        /// </summary>
        private void _sniffer_SniffingDataEvent(object sender, SniffingDataEventArgs eventArgs)
        {
            SniffingDataEvent?.Invoke(this, eventArgs);
        }
    }
}
