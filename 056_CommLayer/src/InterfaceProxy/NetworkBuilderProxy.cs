/*
 * Wraps whichever communication handler is current and forwards its network building operations,
 * re-raising each result as this object's own event. Every operation subscribes to the matching
 * builder event just before starting, and the handler for that event unsubscribes itself when the
 * result arrives. If the handler does not implement INetworkBuilder, each operation raises its
 * failure event at once instead, so callers always get one answer per request. Results are
 * re-raised with this proxy as the sender.
 */
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Runtime.CompilerServices;
using Utility.EventArgs;

namespace CommLayer.InterfaceProxy
{
    public class NetworkBuilderProxy
    {
        /// <summary>
        /// Kept alongside _builder because AddToOpenNetwork also listens to its UpdateProgress
        /// event, which comes from the handler and not the builder.
        /// </summary>
        private readonly ICommHandler _commHandler;
        /// <summary>
        /// Null when the current handler is not an INetworkBuilder; every public method checks this
        /// before using it.
        /// </summary>
        private readonly INetworkBuilder _builder;

        public event EventHandler<ResultEventArgs> AreaScanned;
        public event EventHandler<ResultEventArgs> DeviceAdded;
        public event EventHandler<ResultEventArgs> DeviceJoined;
        public event EventHandler<ResultEventArgs> NetworkClosed;
        public event EventHandler<ResultEventArgs> DeviceRemoved;
        public event EventHandler<AddedToNetworkEventArgs> AddedToOpenNetwork;
        public event EventHandler<StringEventArgs> UpdateWaitForm;

        public NetworkBuilderProxy(ICommunicationManager commManager)
        {
            _commHandler = commManager.GetCommunicationHandler(commManager.CurrentCommType);
            // The as cast yields null rather than throwing, which turns an unsupported handler
            // into the failure paths below.
            _builder = _commHandler as INetworkBuilder;
        }

        public void ScanArea(NetworkNode node)
        {
            if (_builder != null)
            {
                // Subscribed before ScanArea runs, so a result raised during the call is still
                // caught.
                _builder.AreaScanned += OnAreaScanned;
                _builder.ScanArea(node);
            }
            else
            {
                // The failure result is raised synchronously, before ScanArea returns.
                OnAreaScanned(new ResultEventArgs(false, null, null));
            }
        }

        /// <summary>
        /// Without a builder, aborting is reported as unsupported instead of failing.
        /// </summary>
        public bool AbortScanAreaSupported()
        {
            if (_builder == null)
            {
                return false;
            }
            return _builder.AbortScanAreaSupported();
        }

        /// <summary>
        /// Only this method and RemoveFromNetwork reject a null node; the others pass null on to
        /// the builder.
        /// </summary>
        public void OpenNetwork(NetworkNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(Strings.LocalizedText04);
            }
            if (_builder == null)
            {
                // The missing-builder case is reported through NetworkClosed, since that is the
                // event that ends an open session.
                OnNetworkClosed(new ResultEventArgs(false, null, null));
                return;
            }
            // DeviceJoined stays subscribed for the whole session so each joining device is
            // forwarded; both handlers come off together when NetworkClosed arrives.
            _builder.DeviceJoined += OnDeviceJoined;
            _builder.NetworkClosed += OnNetworkClosed;
            _builder.OpenNetwork(node);
        }

        public void AddToNewNetwork(NetworkNode node)
        {
            if (_builder == null)
            {
                OnDeviceAdded(new ResultEventArgs(false, null, null));
                return;
            }
            _builder.DeviceAdded += OnDeviceAdded;
            _builder.AddToNewNetwork(node);
        }

        public void AddToOpenNetwork(NetworkNode node)
        {
            if (_builder == null)
            {
                OnAddedToOpenNetwork(false, AddedToNetworkStep.Error);
                return;
            }
            _builder.AddedToOpenNetwork += OnAddedToOpenNetwork;
            // Progress text from the handler reaches the string overload of OnAreaScanned and is
            // re-raised as UpdateWaitForm.
            _commHandler.UpdateProgress += OnAreaScanned;
            _builder.AddToOpenNetwork(node);
        }

        public void AddToNetwork(NetworkNode node, NetworkNode destinationNetwork)
        {
            if (_builder == null)
            {
                OnDeviceAdded(new ResultEventArgs(false, null, null));
                return;
            }
            _builder.DeviceAdded += OnDeviceAdded;
            _builder.AddToNetwork(node, destinationNetwork);
        }

        public void RemoveFromNetwork(NetworkNode device, NetworkNode networkToRemoveFrom)
        {
            if (device == null || networkToRemoveFrom == null)
            {
                throw new ArgumentNullException(StringTable.LookupString(10224), Strings.LocalizedText02);
            }
            // A device and network of different types fail without calling the builder; this check
            // runs before the builder check, so it applies even when a builder exists.
            if (device.Type != networkToRemoveFrom.Type)
            {
                OnDeviceRemoved(new ResultEventArgs(false, null, null));
                return;
            }
            if (_builder == null)
            {
                OnDeviceRemoved(new ResultEventArgs(false, null, null));
                return;
            }
            _builder.DeviceRemoved += OnDeviceRemoved;
            _builder.RemoveFromNetwork(device, networkToRemoveFrom);
        }

        /// <summary>
        /// Results from a sender that is not an INetworkBuilder are dropped, and the subscription
        /// then stays in place; the other self-removing handlers below behave the same way.
        /// </summary>
        private void OnAddedToOpenNetwork(object sender, AddedToNetworkEventArgs args)
        {
            if (sender is INetworkBuilder networkBuilder)
            {
                networkBuilder.AddedToOpenNetwork -= OnAddedToOpenNetwork;
                OnAddedToOpenNetwork(args.Result, args.CurrentStep);
            }
        }

        private void OnAreaScanned(object sender, StringEventArgs eventArgs)
        {
            UpdateWaitForm?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Handles the builder's AreaScanned event; the one-argument overload below raises the
        /// public event.
        /// </summary>
        private void OnAreaScanned(object sender, ResultEventArgs args)
        {
            if (sender is INetworkBuilder networkBuilder)
            {
                networkBuilder.AreaScanned -= OnAreaScanned;
                OnAreaScanned(args);
            }
        }

        private void OnDeviceRemoved(object sender, ResultEventArgs args)
        {
            if (sender is INetworkBuilder networkBuilder)
            {
                networkBuilder.DeviceRemoved -= OnDeviceRemoved;
                OnDeviceRemoved(args);
            }
        }

        private void OnDeviceAdded(object sender, ResultEventArgs args)
        {
            if (sender is INetworkBuilder networkBuilder)
            {
                networkBuilder.DeviceAdded -= OnDeviceAdded;
                OnDeviceAdded(args);
            }
        }

        /// <summary>
        /// Unlike the other handlers this one neither checks the sender nor unsubscribes, because
        /// one open session can report many joined devices.
        /// </summary>
        private void OnDeviceJoined(object sender, ResultEventArgs args)
        {
            OnDeviceJoined(args);
        }

        private void OnNetworkClosed(object sender, ResultEventArgs args)
        {
            if (sender is INetworkBuilder networkBuilder)
            {
                networkBuilder.DeviceJoined -= OnDeviceJoined;
                networkBuilder.NetworkClosed -= OnNetworkClosed;
                OnNetworkClosed(args);
            }
        }

        private void OnNetworkClosed(ResultEventArgs args)
        {
            NetworkClosed?.Invoke(this, args);
        }

        private void OnDeviceRemoved(ResultEventArgs args)
        {
            DeviceRemoved?.Invoke(this, args);
        }

        private void OnDeviceAdded(ResultEventArgs args)
        {
            DeviceAdded?.Invoke(this, args);
        }

        private void OnDeviceJoined(ResultEventArgs args)
        {
            DeviceJoined?.Invoke(this, args);
        }

        /// <summary>
        /// Builds the event arguments here, so the missing-builder path can report
        /// AddedToNetworkStep.Error without having an event of its own to forward.
        /// </summary>
        private void OnAddedToOpenNetwork(bool result, AddedToNetworkStep step)
        {
            AddedToOpenNetwork?.Invoke(this, new AddedToNetworkEventArgs(result, step));
        }

        private void OnAreaScanned(ResultEventArgs args)
        {
            AreaScanned?.Invoke(this, args);
        }
    }
}
