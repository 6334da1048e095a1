using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureGenerics.Scripts;
using NetworkLayout;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Base for one feature's data handler. Derived classes supply HandleFeatureDataReceived and
    /// may override the read, write and reset methods, which do nothing here.
    /// </summary>
    public abstract class FeatureDataHandlerBase : IFeatureDataHandler
    {
        /// <summary>
        /// Shared by every thread that records pending items, and used as the lock in
        /// ExecuteReadWriteFunction. Any other access must take the same lock.
        /// </summary>
        public List<string> FeaturesPending { get; } = new List<string>();
        public string StatusMessage { get; set; } = string.Empty;

        /// <summary>
        /// The conctructor which handles initialization of common elements.
        /// </summary>
        /// <param name="viewModel">The view model which this data handler is associated with.</param>
        /// <param name="feature">The associated feature which is supported by this data handler instance.</param>
        protected FeatureDataHandlerBase(FeatureViewModel viewModel, Utility.IFeatures feature)
        {
            Model = viewModel;
            // The model is validated before FeatureId is set, so anything Validate raises cannot
            // rely on this handler's feature values.
            Model.Validate();

            // A null feature leaves FeatureId and FeatureLongName null for the life of the
            // handler, since both are get-only.
            if (feature != null)
            {
                FeatureId = feature.FeatureId;
                FeatureLongName = feature.LongName;
            }
        }

        /// <summary>
        /// The event to notify UI to indicate an error has occurred.
        /// </summary>
        public event EventHandler<ResultEventArgs> ErrorMessage;

        /// <summary>
        /// A method to invoke the Error Message event. Allows other evolved
        /// classes of the base to notify UI classes that an
        /// error occured.
        /// </summary>
        /// <param name="message">The message to attach to the event.</param>
        /// <param name="title">The title to attach to the event. A default title is used when none is given.</param>
        public void InvokeErrorMessage(string message, string title = null)
        {
            // The event is raised only when something is subscribed. A null or empty title falls
            // back to Strings.QkViewTitle. Every error is reported as Success.Failed with
            // CommunicationAction.Exception.
            ErrorMessage?.Invoke(this,
                new ResultEventArgs(FeatureId, Success.Failed, message,
                    CommunicationAction.Exception, string.IsNullOrEmpty(title) ? Strings.QkViewTitle : title));
        }

        /// <summary>
        /// The featureId of the feature this handler is associated with.
        /// </summary>
        public string FeatureId { get; }

        /// <summary>
        /// The long name of the feature this handler is associated with.
        /// </summary>
        public string FeatureLongName { get; }

        /// <summary>
        /// The starting node of the operation. The node that initiated the read process.
        /// </summary>
        public NetworkNode ReadNode { get; set; }
        
        /// <summary>
        /// The end node of the operation. The node that the write process is directed towards.
        /// </summary>
        public NetworkNode WriteNode { get; set; }

        /// <summary>
        /// Indicates whether a recoverable read error was encountered during the read process.
        /// This indicates the handler should turn around and write the data back to the device
        /// in hopes the recoverable data can be corrected.
        /// </summary>
        public bool RecoverableErrorDetectedDuringRead { get; set; }

        /// <summary>
        /// Event to be invoked when data for the handler's feature has been
        /// received from a device.
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureDataReceived;

        /// <summary>
        /// Event to be invoked when the feature's data has been reset for the feature
        /// on the box.
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureDataReset;

        /// <summary>
        /// Event to be invoker when the feature data has been written to
        /// the device.
        /// </summary>
        public event EventHandler<FeatureEventArgs> FeatureDataWritten;

        /// <summary>
        /// Read-Only property structure that maintains a link to the FeatureViewModel (MVVM) associated
        /// with this data handler
        /// </summary>
        public FeatureViewModel Model { get; }

        /// <summary>
        /// Read-Only property to retrieve the memory banks the F3E_Feature is
        /// using on the device.
        /// </summary>
        public List<ushort> FeatureMemoryBanks => UsedMemoryBanks();

        /// <summary>
        /// Read-Write property to provide a mechanism for a data handler's script link
        /// </summary>
        public IFeatureScript Script
        {
            // Handlers copied onto the script are the delegates this handler's events hold at the
            // moment of assignment. Subscribers added to FeatureDataReceived, FeatureDataReset or
            // FeatureDataWritten afterwards are not forwarded, so subscribe before assigning
            // Script. An event with no subscribers adds nothing.
            get => _script;
            set
            {
                // The outgoing script is unhooked first so it stops raising this handler's events.
                // A script that was never hooked, or a null one, is skipped.
                if (_script != null)
                {
                    _script.FeatureReceived -= FeatureDataReceived;
                    _script.FeatureReset -= FeatureDataReset;
                    _script.FeatureWritten -= FeatureDataWritten;
                }

                // A null value unhooks the current script's events but does not replace _script or
                // run either hook method.
                if (value != null)
                {
                    // Runs while _script still holds the previous script, so an override can read
                    // Script to undo its own changes on the old script before the new one replaces
                    // it.
                    BeforeDataHandlerSciptChange();

                    _script = value;
                    _script.FeatureReceived += FeatureDataReceived;
                    _script.FeatureReset += FeatureDataReset;
                    _script.FeatureWritten += FeatureDataWritten;

                    // Runs only after the new script is stored and hooked, so an override sees the
                    // new script through Script.
                    SetAdditionalScriptRequirements();
                }
            }
        }

        /// <summary>
        /// Read-Write property which provides the status of the read/write operation.
        /// When reading indicates whether the "process" has completed for the data handler.
        /// When writing indicates whether the write process has completed whether failed or completed. 
        /// </summary>
        public ReadWriteStatus State { get; set; }

        /// <summary>
        /// Read-Write property of a temporarary feature view model associated with this 
        /// data handler.
        /// </summary>
        public FeatureViewModel TempModel { get; set; }

        /// <summary>
        /// Read-Write property that indicates the result of an action. This
        /// property is generally used in conjunction with the StatusMessage
        /// property to communicate internal data handler failures/successes.
        /// </summary>
        public bool ActionResult { get; set; }

        /// <summary>
        /// Read-Write property that indicates the result of a read/write operation.
        /// This is set when the read/write operation is completed by the device
        /// and sent back to the data handler. Indicates whether the read/write operation
        /// was successfully or unsuccesfully handled.
        /// </summary>
        public bool ReadWriteResult { get; set; }

        /// <summary>
        /// A method to enable read channels on the feature.
        /// </summary>
        public virtual void ReadEnabled()
        {

        }

        /// <summary>
        /// A method to read the device/feature configuration from what
        /// is present in the view model associated with this data handler.
        /// </summary>
        public virtual void ReadConfiguration()
        {

        }

        /// <summary>
        /// A method to enable write channels on the feature.
        /// </summary>
        public virtual void WriteEnabled()
        {

        }

        /// <summary>
        /// A method to write the device/feature configuration to what
        /// is present in the view model.
        /// </summary>
        public virtual void WriteConfiguration()
        {

        }

        /// <summary>
        /// A method to set the device/feature back into its default
        /// state.
        /// </summary>
        public virtual void ResetConfiguration()
        {

        }

        /// <summary>
        /// Method to receive feature data iteration from the scripting interface.
        /// </summary>
        /// <param name="featureName">The name of the feature to receive data for.</param>
        public abstract void HandleFeatureDataReceived(string featureName);

        /// <summary>
        /// A method to set the action result properties for a data handler instance.
        /// </summary>
        /// <param name="result">The result of a performed action.</param>
        /// <param name="message">Any status or explaination associated with the result.</param>
        public void SetActionResultStatus(bool result, string message)
        {
            // Both values are set together so StatusMessage always explains the ActionResult last
            // recorded through this method.
            ActionResult = result;
            StatusMessage = message;
        }

        /// <summary>
        /// A method to help with thread safety and FeaturesPending list by utilizing a Monitor lock
        /// </summary>
        /// <param name="functionToExecute">Function body to encapsulate within a monitor lock</param>
        /// <param name="featureItemName">The feature item currently being worked on.</param>
        protected void ExecuteReadWriteFunction(Action functionToExecute, string featureItemName)
        {
            var lockTaken = false;
            try
            {
                // The ref form of Monitor.Enter sets lockTaken only once the lock is held, so the
                // finally block releases only a lock that was actually acquired.
                System.Threading.Monitor.Enter(FeaturesPending, ref lockTaken);
                // Other threads may read or change FeaturesPending, so it serves as the lock
                // object and the list. Nothing here checks for duplicates, so the same item name
                // can be added more than once.
                FeaturesPending.Add(featureItemName);
            }
            finally
            {
                if (lockTaken) System.Threading.Monitor.Exit(FeaturesPending);
            }
            // The work runs after the lock is released, so a long read or write does not block
            // other threads from adding pending items. It also means the list can change while the
            // work runs.
            functionToExecute();
        }

        /// <summary>
        /// A method to return all memory banks the feature requires in order to execute its
        /// script. Non-virtual / pure virtual functions are not allowed in a constructor, so this
        /// function is created in place of those options.
        /// </summary>
        /// <returns>List of ushorts of memory banks to use for memory mapping.</returns>
        protected virtual List<ushort> UsedMemoryBanks()
        {
            // With no script assigned, an empty list is returned rather than null, so callers can
            // iterate the result without a null check.
            return Script != null ? Script.UsedMemoryBanks() : new List<ushort>();
        }

        /// <summary>
        /// Indicates whether or not to perform additional operations on the script
        /// that are unique to a derived class of the data handler.
        /// </summary>
        protected virtual void SetAdditionalScriptRequirements()
        {

        }

        /// <summary>
        /// Indicates whether or not to perform additional operations to remove 
        /// from a script prior to the data handler change.
        /// </summary>
        protected virtual void BeforeDataHandlerSciptChange()
        {

        }

        private IFeatureScript _script;
    }
}
