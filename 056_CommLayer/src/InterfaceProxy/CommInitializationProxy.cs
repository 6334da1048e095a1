/*
 * Routes communication initialization and finalization for a network node to the handler that the
 * communication manager returns for the node's type, used only when that handler implements
 * ICommInitialization. When no such handler exists, queries answer true and initialization or
 * finalization completes at once with StatusEventArgs(true, true). Initialization runs on a worker
 * thread unless the manager's current comm type is ControlNet; finalization always runs on a
 * worker thread. The proxy subscribes to the handler's completion event before starting,
 * unsubscribes when it fires, and raises its own matching event with itself as sender.
 */
namespace CommLayer.InterfaceProxy
{
    using System;
    using CommLayerInterface;
    using NetworkLayout;
    using Utility;

    /// <summary>
    /// Its a wrapper over actual comm type specific handlers. This object is passed to the activities,
    /// which internally use the wrapper object to invoke specific comm type's communication
    /// initialization semantics.
    /// </summary>
    public class CommInitializationProxy
    {
        #region Private Fields

        /// <summary>
        /// Comm manager object.
        /// </summary>
        private readonly ICommunicationManager _commManager;

        #endregion Private Fields

        /// <summary>
        /// The manager is the only source of handlers; each public method looks up a handler on
        /// every call instead of caching one, so a change in the manager applies to the next call.
        /// </summary>
        public CommInitializationProxy(ICommunicationManager commManager)
        {
            _commManager = commManager;
        }

        /// <summary>
        /// The communication initialization complete event handler.
        /// </summary>
        private EventHandler<CommLayerInterface.StatusEventArgs> CommInitDone;

        /// <summary>
        /// Event on communication initialization.
        /// </summary>
        public event EventHandler<CommLayerInterface.StatusEventArgs> CommInitializationDone
        {
            // Lock-free add: it reads the current delegate, builds the combined one and stores it
            // only if the field still holds the value read. Otherwise it retries with the value
            // CompareExchange returned, so concurrent subscribers are not lost.
            add
            {
                EventHandler<CommLayerInterface.StatusEventArgs> commInitDone;
                EventHandler<CommLayerInterface.StatusEventArgs> comparand;

                commInitDone = CommInitDone;
                do
                {
                    comparand = commInitDone;
                    commInitDone = System.Threading.Interlocked.CompareExchange(ref CommInitDone, comparand + value, comparand);
                } while (commInitDone != comparand);
            }
            // Same retry loop for removal; removing a delegate that is not subscribed leaves the
            // list unchanged and the loop ends after one pass.
            remove
            {
                EventHandler<CommLayerInterface.StatusEventArgs> commInitDone;
                EventHandler<CommLayerInterface.StatusEventArgs> comparand;

                commInitDone = CommInitDone;
                do
                {
                    comparand = commInitDone;
                    commInitDone = System.Threading.Interlocked.CompareExchange(ref CommInitDone, comparand - value, comparand);
                } while (commInitDone != comparand);
            }
        }

        /// <summary>
        /// The communication finalization complete event handler.
        /// </summary>
        private EventHandler<CommLayerInterface.StatusEventArgs> CommFinalizeDone;

        /// <summary>
        /// Event on communication finalization.
        /// </summary>
        public event EventHandler<CommLayerInterface.StatusEventArgs> CommFinalizationDone
        {
            // Same compare-exchange add and remove pattern as CommInitializationDone, applied to
            // the finalization delegate.
            add 
            {
                EventHandler<CommLayerInterface.StatusEventArgs> commFinalizationDone;
                EventHandler<CommLayerInterface.StatusEventArgs> comparand;

                commFinalizationDone = CommFinalizeDone;
                do
                {
                    comparand = commFinalizationDone;
                    commFinalizationDone = System.Threading.Interlocked.CompareExchange(ref CommFinalizeDone, comparand + value, comparand);
                } while (commFinalizationDone != comparand);
            }
            remove 
            {
                EventHandler<CommLayerInterface.StatusEventArgs> commFinalizationDone;
                EventHandler<CommLayerInterface.StatusEventArgs> comparand;

                commFinalizationDone = CommFinalizeDone;
                do
                {
                    comparand = commFinalizationDone;
                    commFinalizationDone = System.Threading.Interlocked.CompareExchange(ref CommFinalizeDone, comparand - value, comparand);
                } while (commFinalizationDone != comparand);
            }
        }

        /// <summary>
        /// Return true if initialization requires user action.
        /// </summary>
        public bool InitializationRequiresUserAction(NetworkNode node, out string header, out string text)
        {
            // Out parameters must be assigned on every path; they stay empty when no handler is
            // found.
            header = string.Empty;
            text = string.Empty;

            // The as cast yields null both when no handler is returned and when the handler does
            // not implement ICommInitialization.
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as ICommInitialization;
            if (commInitClass != null)
            {
                return commInitClass.InitializationRequiresUserAction(node, out header, out text);
            }

            // Without a handler the caller is told user action is needed, with an empty header and
            // text.
            return true;
        }

        /// <summary>
        /// Return true if initialization is required.
        /// </summary>
        public bool InitializationRequired(NetworkNode node)
        {
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as ICommInitialization;
            if (commInitClass != null)
            {
                return commInitClass.InitializationRequired(node);
            }

            // Without a handler, initialization is reported as required.
            return true;
        }

        /// <summary>
        /// Method to initialize communications.
        /// </summary>
        public void InitializeCommunication(NetworkNode node, CommLayerInterface.ReadWriteStatus status, bool setFactoryMode = true)
        {
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as ICommInitialization;
            if (commInitClass == null)
            {
                // With no handler, completion is raised synchronously on the caller's thread, so
                // subscribers must attach to CommInitializationDone before calling.
                CommInitializationDoneHandler(new CommLayerInterface.StatusEventArgs(true, true));
                return;
            }

            // Add event handlers.
            commInitClass.CommInitializationDone += CommInitializationDoneHandler;

            // This tests the manager's current comm type, not the node's type. For ControlNet
            // initialization runs on the calling thread, so completion may be raised before this
            // method returns; other types run it on a named worker thread.
            if (_commManager.CurrentCommType == CommLayerInterface.CommType.ControlNet)
            {
                commInitClass.InitializeCommunication(node, status, setFactoryMode);
                return;
            }

            // Launch a thread to do this.
            Utility.Threading.ThreadedExecution(() => commInitClass.InitializeCommunication(node, status, setFactoryMode), "InitializeCommThread");
        }

        /// <summary>
        /// Abort initialization.
        /// </summary>
        public void AbortInitialization(CommLayerInterface.CommType commType)
        {
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(commType) as ICommInitialization;
            if (commInitClass != null)
            {
                // Does nothing when the comm type has no ICommInitialization handler.
                commInitClass.AbortInitialization();
            }
        }

        /// <summary>
        /// Return true if abort of initialization is supported.
        /// </summary>
        public bool AbortInitializationSupported(NetworkNode node)
        {
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as ICommInitialization;
            if (commInitClass != null)
            {
                return commInitClass.AbortInitializationSupported;
            }

            // Without a handler, abort is reported as supported.
            return true;
        }

        /// <summary>
        /// Method to finalize communications.
        /// </summary>
        public void FinalizeCommunication(NetworkNode node)
        {
            ICommInitialization commInitClass = _commManager.GetCommunicationHandler(CommunicationManager.ToCommType(node.Type)) as ICommInitialization;
            // Subscribes, then runs finalization on a named worker thread; the return skips the
            // immediate completion below.
            if (commInitClass != null)
            {
                // Add event handlers.
                commInitClass.CommFinalizationDone += CommFinalizationDoneHandler;

                // Launch a thread to do this.
                Utility.Threading.ThreadedExecution(() => commInitClass.FinalizeCommunication(node), "FinalizeCommThread");
                return;
            }

            // No handler: finalization completes at once, synchronously, with
            // StatusEventArgs(true, true).
            CommFinalizationDoneHandler(new CommLayerInterface.StatusEventArgs(true, true));
        }

        /// <summary>
        /// Event handler on communication initialization.
        /// </summary>
        private void CommInitializationDoneHandler(object sender, CommLayerInterface.StatusEventArgs e)
        {
            // Unsubscribing makes each subscription one-shot, so repeated calls do not stack
            // handlers on the same handler object. If the sender is not an ICommInitialization,
            // the subscription stays in place.
            ICommInitialization commInitClass = sender as ICommInitialization;
            if (commInitClass != null)
            {
                // Remove event handlers.
                commInitClass.CommInitializationDone -= CommInitializationDoneHandler;
            }        

            // Forwards the handler's status unchanged to the proxy's own subscribers.
            CommInitializationDoneHandler(e);
        }

        /// <summary>
        /// Event handler on communication finalization.
        /// </summary>
        private void CommFinalizationDoneHandler(object sender, CommLayerInterface.StatusEventArgs e)
        {
            ICommInitialization commInitClass = sender as ICommInitialization;
            if (commInitClass != null)
            {
                // Remove event handlers.
                commInitClass.CommFinalizationDone -= CommFinalizationDoneHandler;
            }        

            CommFinalizationDoneHandler(e);
        }        

        /// <summary>
        /// Handler on communication initialization complete.
        /// </summary>
        private void CommInitializationDoneHandler(CommLayerInterface.StatusEventArgs result)
        {
            // Copying to a local means a concurrent unsubscribe between the null check and the
            // call cannot make the invoked delegate null.
            EventHandler<CommLayerInterface.StatusEventArgs> handler = CommInitDone;
            if (handler == null)
            {
                return;
            }

            // Subscribers receive the proxy, not the comm-specific handler, as sender.
            handler(this, result);
        }

        /// <summary>
        /// Handler on communication finalization complete.
        /// </summary>
        private void CommFinalizationDoneHandler(CommLayerInterface.StatusEventArgs result)
        {
            // Same snapshot-then-invoke pattern as initialization.
            EventHandler<CommLayerInterface.StatusEventArgs> handler = CommFinalizeDone;
            if (handler == null)
            {
                return;
            }

            // Raised on whichever thread signalled completion, which may be the worker thread.
            handler(this, result);
        }
    }
}
