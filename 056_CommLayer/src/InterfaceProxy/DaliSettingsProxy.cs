/*
 * Forwards a network status check to the communication handler of the manager's current comm type,
 * if that handler implements IDaliSettings. It subscribes to the handler's completion event before
 * starting the check, and on completion unsubscribes and re-raises the result as
 * NetworkStatusChecked.
 */
using System;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer.InterfaceProxy
{
    public class DaliSettingsProxy
    {
        private readonly IDaliSettings _daliSettings;

        public event EventHandler<NetworkStatusEventArgs> NetworkStatusChecked;

        public DaliSettingsProxy(ICommunicationManager commManager)
        {
            var commHandler = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            // Null when the handler does not implement IDaliSettings, in which case
            // CheckNetworkSatus does nothing and NetworkStatusChecked is never raised.
            _daliSettings = commHandler as IDaliSettings;
        }

        public void CheckNetworkSatus(NetworkNode node) 
        {
            if (_daliSettings != null) 
            { 
                // Subscribing before the call also catches a completion raised while
                // CheckNetworkStatus is still running.
                _daliSettings.NetworkStatusCheckDone += OnNetworkStatusStatus;
                _daliSettings.CheckNetworkStatus(node);
            }
        }

        #region Callbacks
        private void OnNetworkStatusStatus(object sender, NetworkStatusEventArgs e)
        {
            if (_daliSettings != null)
            {
                // Removing the handler here means each subscription forwards just one completion.
                _daliSettings.NetworkStatusCheckDone -= OnNetworkStatusStatus;
                OnNetworkStatusChecked(e.Result);
            }
        }
        #endregion

        #region Events

        private void OnNetworkStatusChecked(Result result)
        {         
            if (NetworkStatusChecked != null)
            {
                NetworkStatusChecked(this, new NetworkStatusEventArgs(result));
            }
        }

        #endregion
    }
}
