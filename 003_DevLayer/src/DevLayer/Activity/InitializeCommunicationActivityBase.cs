/*
 * Provides the shared run logic for activities that initialize communication through
 * CommInitializationProxy. RunActivity creates the proxy and asks whether the network layout root
 * needs initialization. If not, it succeeds at once. If so, it subscribes to storage changes and
 * to the proxy's completion event, then starts initialization. A Cancel user action seen on
 * StorageChangedEvent cancels a token whose callback aborts the proxy's initialization. On
 * completion both subscriptions are removed and the status goes to the subclass's
 * OnCommInitializationDone. Dispose releases the token source.
 */
using System;
using System.Threading;
using ActivitiesInterface;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer.Activity.Content;
using Languages;
using NetworkLayout;

namespace DevLayer.Activity
{
    public abstract class InitializeCommunicationActivityBase : ActivitiesInterface.Activity, IDisposable
    {
        #region Member Variable Declarations
        /// <summary>
        /// Created again on every RunActivity. The completion handler and the cancellation callback
        /// both use it.
        /// </summary>
        private CommInitializationProxy _proxy;
        /// <summary>
        /// Only created when initialization is required. Otherwise it stays null, which is why
        /// Dispose uses a null-conditional call.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private CancellationToken _cancellationToken;
        #endregion
        #region Constructors
        protected InitializeCommunicationActivityBase(IInitializeFinalizeCommunicationActivityContent activityContent, bool waitForUserInput) : base(activityContent, waitForUserInput)
        {
            // Keeps the content under its initialize/finalize interface type for this class and
            // its subclasses. The same object is also passed to the base constructor.
            ActivityContent = activityContent;
        }
        #endregion
        #region Properties
        public override string Name => Strings.LocalizedMessage13;

        protected IInitializeFinalizeCommunicationActivityContent ActivityContent { get; }
        #endregion

        #region Methods

        public void Dispose()
        {
            _cancellationTokenSource?.Dispose();
        }

        protected override void ResetActivity() => ActivityContent.SetCurrentStep(nameof(InitializeFinalizeCommunicationActivityStep.Initialize));

        protected override void RunActivity()
        {
            _proxy = new CommInitializationProxy(ActivityContent.CommunicationManager);
            // The proxy checks and initializes the root node of the layout for the configured
            // communication type.
            NetworkNode root = ActivityContent.CommunicationManager.GetNetworkLayout(ActivityContent.CommunicationType).Root;

            if (_proxy.InitializationRequired(root))
                _cancellationTokenSource = new CancellationTokenSource();
            else
            {
                // The activity finishes without subscribing to anything, so
                // OnCommInitializationDone is not called in this case.
                InvokeDone(new SuccessPurpose());
                return;
            }

            // The handler is subscribed before initialization starts, so a user cancel during the
            // run is noticed.
            ActivityContent.StorageChangedEvent += OnStorageChanged;

#pragma warning disable S3655 // Value is verified through IF condition.
            _cancellationToken = _cancellationTokenSource.Token;
#pragma warning restore S3655
            // A cancel from OnStorageChanged aborts the running initialization.
            _cancellationToken.Register(() => _proxy.AbortInitialization(ActivityContent.CommunicationType));
            // The handler is attached before InitializeCommunication, so a completion raised
            // during that call still reaches it.
            _proxy.CommInitializationDone += CommInitializationDone;
            _proxy.InitializeCommunication(root, ActivityContent.ReadWriteStatus, ActivityContent.EnableDeviceSideAuthentication);
        }

        protected abstract void OnCommInitializationDone(StatusEventArgs eventArgs);

        protected void CommInitializationDone(object sender, StatusEventArgs eventArgs)
        {
            // Both handlers are removed before delegating, so later storage changes or completions
            // do not reach a run that has already finished.
            _proxy.CommInitializationDone -= CommInitializationDone;
            ActivityContent.StorageChangedEvent -= OnStorageChanged;
            OnCommInitializationDone(eventArgs);
        }

        private void OnStorageChanged(object sender, EventArgs e)
        {
            // Only a Cancel user action matters. Other storage changes are ignored.
            if (ActivityContent.UserAction == UserAction.Cancel)
            {
                _cancellationTokenSource.Cancel();
            }
        }
        #endregion
    }
}
