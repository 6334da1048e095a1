/*
 * Relays discovery and identification requests to the current communication handler when that
 * handler implements IDiscover, and re-raises its status and completion events as this proxy's own
 * events, with the proxy as sender. Each Discover or Identify call subscribes the relay handlers
 * to the inner events before starting the work. The matching completion handler removes both
 * subscriptions before passing the result on. When no IDiscover is available, requests finish at
 * once with a FAIL result and abort calls return false.
 */
using System;
using CommLayerInterface;

using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    public class DiscoverProxy
    {

        /// <summary>
        /// Null when the handler for the current communication type does not implement IDiscover;
        /// every public method checks this first.
        /// </summary>
        private readonly IDiscover _discover;

        public DiscoverProxy(ICommunicationManager commManager)
        {
            var commHandler = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            _discover = commHandler as IDiscover;
        }

        /// <summary>
        /// Discover completed event.
        /// If there are already some error, just fire the event to client.
        /// </summary>
        public event EventHandler<DiscoverResultEventArgs> DiscoveryDone;

        /// <summary>
        /// Supported discover status event
        /// </summary>
        public event EventHandler<DiscoverStatusEventArgs> DiscoverStatusEvent;

        /// <summary>
        /// Identify completed event.
        /// If there are already some error, just fire the event to client.
        /// </summary>
        public event EventHandler<IdentifyResultEventArgs> IdentifyDone;

        /// <summary>
        /// Identify status update event
        /// </summary>
        public event EventHandler<IdentifyStatusEventArgs> IdentifyStatusEvent;
        public void Discover(NetworkNode node)
        {
            if (_discover == null)
            {
                FireDoneEvent(new DiscoverResultEventArgs(Status.FAIL));
                return;
            }

            // Subscribing before the work starts means a completion raised right away is still
            // relayed; FireDoneEvent removes both subscriptions again.
            _discover.DiscoverStatusEvent += FireDiscoverStatusEvent;
            _discover.DiscoveryDone += FireDoneEvent;
            Utility.Threading.ThreadedExecution(() =>
            {
                _discover.Discover(node);
            }, StringTable.LookupString(10194));
        }
        public void Identify(NetworkNode node)
        {
            if (_discover == null)
            {
                FireIdentifyDoneEvent(new IdentifyResultEventArgs(Status.FAIL));
                return;
            }

            _discover.IdentifyStatusEvent += FireIdentifyStatusEvent;
            _discover.IdentifyDone += FireIdentifyDoneEvent;
            Utility.Threading.ThreadedExecution(() =>
            {
                _discover.Identify(node);
            }, StringTable.LookupString(10209));
        }

        /// <summary>
        /// Only the status relay is removed, so a completion that the inner object still raises
        /// after the abort reaches DiscoveryDone and clears the remaining subscription.
        /// </summary>
        public bool AbortDiscover()
        {
            if (_discover != null)
            {
                _discover.DiscoverStatusEvent -= FireDiscoverStatusEvent;
                return _discover.AbortDiscover();
            }
            return false;
        }

        public bool AbortIdentify()
        {
            if (_discover != null)
            {
                _discover.IdentifyStatusEvent -= FireIdentifyStatusEvent;
                return _discover.AbortIdentify();
            }
            return false;
        }

        public bool AbortSupported()
        {
            if (_discover != null) return _discover.AbortSupported();
            return false;
        }

        /// <summary>
        /// Unsubscribes before raising so one Discover call relays one result, and the client sees
        /// this proxy rather than the inner object as sender.
        /// </summary>
        private void FireDoneEvent(object sender, DiscoverResultEventArgs eventArgs)
        {
            _discover.DiscoveryDone -= FireDoneEvent;
            _discover.DiscoverStatusEvent -= FireDiscoverStatusEvent;
            FireDoneEvent(eventArgs);
        }

        private void FireDiscoverStatusEvent(object sender, DiscoverStatusEventArgs eventArgs)
        {
            DiscoverStatusEvent?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Shared by the failure path in Discover and the relay above; with no subscribers nothing
        /// happens.
        /// </summary>
        private void FireDoneEvent(DiscoverResultEventArgs args)
        {
            DiscoveryDone?.Invoke(this, args);
        }

        /// <summary>
        /// Identify counterpart of the discovery completion relay, removing both identify
        /// subscriptions before raising IdentifyDone.
        /// </summary>
        private void FireIdentifyDoneEvent(object sender, IdentifyResultEventArgs eventArgs)
        {
            _discover.IdentifyDone -= FireIdentifyDoneEvent;
            _discover.IdentifyStatusEvent -= FireIdentifyStatusEvent;
            FireIdentifyDoneEvent(eventArgs);
        }

        private void FireIdentifyStatusEvent(object sender, IdentifyStatusEventArgs eventArgs)
        {
            IdentifyStatusEvent?.Invoke(this, eventArgs);
        }

        private void FireIdentifyDoneEvent(IdentifyResultEventArgs args)
        {
            IdentifyDone?.Invoke(this, args);
        }
    }
}
