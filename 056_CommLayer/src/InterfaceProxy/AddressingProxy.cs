/*
 * Forwards address reset and set requests for a network node to the communication handler matching
 * the node's type, and re-raises that handler's completion as this proxy's own event. Each request
 * subscribes a private handler just before calling the communication handler, and that handler
 * unsubscribes itself when the result arrives, so each subscription serves one completion. When
 * the communication handler does not implement IAddressing, the matching event is raised at once
 * with a true result.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility.EventArgs;

namespace CommLayer.InterfaceProxy
{
	public class AddressingProxy
	{
		private readonly ICommunicationManager _commManager;

		public event EventHandler<ResultEventArgs> AllAddressesReset;

        public event EventHandler<ResultEventArgs> AddressReset;

        public event EventHandler<ResultEventArgs> AddressSet;

        public AddressingProxy(ICommunicationManager commManager)
		{
			_commManager = commManager;
		}

		public void ResetAllAddresses(NetworkNode rootNode)
		{
			var rawProxy = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(rootNode.Type));

			if (rawProxy is IAddressing addressing)
            {
				// Subscribing before the call means a completion raised synchronously inside
				// ResetAllAddresses is still caught.
				addressing.AllAddressesReset += OnAllAddressesReset;
				addressing.ResetAllAddresses(rootNode);
			}
			else
            {
				// A handler without addressing support counts as success, so listeners still get a
				// completion.
				OnAllAddressesReset(true);
			}
		}

        public void ResetAddress(NetworkNode nodeToReset)
        {
            var rawProxy = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(nodeToReset.Type));

            if (rawProxy is IAddressing addressing)
            {
                addressing.AddressReset += OnAddressReset;
                addressing.ResetAddress(nodeToReset);
            }
            else
            {
                OnAddressReset(true);
            }
        }

        public void SetAddress(NetworkNode nodeToSet, NetworkAddress addressToSet)
        {
            var rawProxy = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(nodeToSet.Type));

            if (rawProxy is IAddressing addressing)
            {
                addressing.AddressSet += OnAddressSet;
                addressing.SetAddress(nodeToSet, addressToSet);
            }
            else
            {
                OnAddressSet(true);
            }
        }

        private void OnAllAddressesReset(object sender, ResultEventArgs e)
        {
			// The sender must be the IAddressing handler so the subscription can be removed from
			// it, and any other sender throws.
			if (!(sender is IAddressing addressing))
			{
				throw new InvalidCastException(Strings.LocalizedText12);
			}

			// Unsubscribing here keeps repeated requests from stacking handlers and raising the
			// event several times for one completion.
			addressing.AllAddressesReset -= OnAllAddressesReset;

			OnAllAddressesReset(e.Result);
		}

		private void OnAddressReset(object sender, ResultEventArgs e)
        {
			if (!(sender is IAddressing addressing))
			{
				throw new InvalidCastException(Strings.LocalizedText12);
			}

			addressing.AddressReset -= OnAddressReset;

            OnAddressReset(e.Result);
        }

        private void OnAddressSet(object sender, ResultEventArgs e)
        {
			if (!(sender is IAddressing addressing))
			{
				throw new InvalidCastException(Strings.LocalizedText12);
			}

			addressing.AddressSet -= OnAddressSet;

			OnAddressSet(e.Result);
        }

        private void OnAllAddressesReset(bool result)
        {
            // The null-conditional call skips raising the event when nobody is listening.
            AllAddressesReset?.Invoke(this, new ResultEventArgs(result));
		}

        private void OnAddressReset(bool result)
        {
            AddressReset?.Invoke(this, new ResultEventArgs(result));
        }

        private void OnAddressSet(bool result)
        {
            AddressSet?.Invoke(this, new ResultEventArgs(result));
        }
    }
}
