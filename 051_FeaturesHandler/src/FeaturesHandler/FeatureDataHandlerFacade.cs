/*
 * Groups several script data handlers and file data handlers behind one feature interface. Each
 * Read, Write, Reset or verify request goes out to every script handler, and their completion
 * events come back through this object's own events. The constructor maps feature ids to privilege
 * features and subscribes to each script handler's events. Read, write and reset capability need
 * every script handler to agree, while save and load depend on the privilege set. A private state
 * value, set by each public entry point, decides whether a handler's ReadDone or WriteDone is
 * passed straight on or chained into the next step of a verify sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeaturesHandler.DataHandler;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

namespace FeaturesHandler
{
    public partial class FeatureDataHandlerFacade : IFeatureDataHandlerFacade
    {
        private readonly IPrivilegeSet _privileges;
        /// <summary>
        /// Used for the privilege lookup when there is at most one script handler, and as
        /// FeatureName on every failure result built in this class.
        /// </summary>
        private readonly string _featureId;
        /// <summary>
        /// Kept in constructor order; the names in failure messages and the order of
        /// _writtenViewModels follow it.
        /// </summary>
        private readonly List<IScriptDataHandler> _scriptHandlers = new List<IScriptDataHandler>();
        /// <summary>
        /// Only read by IsDataValidForSaving; no events are subscribed on these handlers.
        /// </summary>
        private readonly List<IFileDataHandler> _fileHandlers = new List<IFileDataHandler>();
        /// <summary>
        /// Filled by the constructor, which adds at least one entry or throws.
        /// </summary>
        private readonly List<Feature2> _privilegesFeatures = new List<Feature2>();

        /// <summary>
        /// Cloned models of the script handlers, one per handler in list order, taken by Write,
        /// WriteAndVerify and Verify.
        /// </summary>
        private readonly List<FeatureViewModel> _writtenViewModels = new List<FeatureViewModel>();

        /// <summary>
        /// Wraps each single handler in a one-element list; with one script handler the privilege
        /// lookup uses featureId, not the handler's own FeatureId.
        /// </summary>
        internal FeatureDataHandlerFacade(string featureId, IScriptDataHandler scriptHandler,
            IFileDataHandler fileHandler, IPrivilegeSet privileges) : this(featureId,
            new List<IScriptDataHandler>() {scriptHandler}, new List<IFileDataHandler>() {fileHandler}, privileges)
        {
        }

        /// <summary>
        /// Throws InvalidOperationException when an id has no matching privilege feature, which can
        /// leave handlers from earlier ids already checked but none subscribed.
        /// </summary>
        internal FeatureDataHandlerFacade(string featureId, IEnumerable<IScriptDataHandler> scriptHandlers,
            IEnumerable<IFileDataHandler> fileHandlers, IPrivilegeSet privileges)
        {
            _featureId = featureId;

            // Turns an id into a privilege feature and records it; a null result from
            // FeatureKeys.ToFeature aborts construction.
            void CheckPrivileges(string featureIdString)
            {
                var privilegesFeature = FeatureKeys.ToFeature(featureIdString);
                if (privilegesFeature == null)
                {
                    throw new InvalidOperationException(DataHandlerStrings.NO_PRIVILEGES_FEATURE_FOR_HANDLER);
                }
                _privilegesFeatures.Add(privilegesFeature.Value);
            }
            
            _privileges = privileges;
            IScriptDataHandler[] scriptHandlersArray;
            // An array is used as it is; any other sequence is copied once with ToArray, so it is
            // enumerated only once.
            if (scriptHandlers is IScriptDataHandler[])
            {
                scriptHandlersArray = (IScriptDataHandler[])scriptHandlers;
            }
            else
            {
                scriptHandlersArray = scriptHandlers.ToArray();
            }
            // With three handlers, all three FeatureIds are checked; with one or zero handlers,
            // only _featureId is checked, so an empty handler list still gets one privilege
            // feature.
            if (scriptHandlersArray.Count() > 1)
            {
                foreach (var scriptHandler in scriptHandlersArray)
                {
                    CheckPrivileges(scriptHandler.FeatureId);
                }
            }
            else
            {
                CheckPrivileges(_featureId);
            }
            _scriptHandlers.AddRange(scriptHandlersArray);
            _fileHandlers.AddRange(fileHandlers);

            // Each handler's completion events feed the listeners below, which route them by
            // _state.
            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.HighLevelLogging += HandlerHighLevelLoggingEventListener;
                scriptHandler.ReadDone += HandlerReadDoneEventListener;
                scriptHandler.WriteDone += HandlerWriteDoneEventListener;
                scriptHandler.ErrorMessage += HandlerErrorMessageEventListener;
            }

            _state = FeatureDataHandlerState.Other;
        }

        public event EventHandler<ResultEventArgs> ReadDone;
        public event EventHandler<ResultEventArgs> WriteDone;
        public event EventHandler<ResultEventArgs> VerifyDone;
        public event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;
        public event EventHandler<ResultEventArgs> ErrorMessage;

        /// <summary>
        /// An empty handler list gives false, so a facade without script handlers reports every
        /// request as failed.
        /// </summary>
        public bool CanRead =>
            _scriptHandlers.Count != 0 && _scriptHandlers.All(scriptHandler => scriptHandler.CanRead());

        public bool CanWrite =>
            _scriptHandlers.Count != 0 && _scriptHandlers.All(scriptHandler => scriptHandler.CanWrite());

        /// <summary>
        /// Save and load depend only on privileges, not on the handlers.
        /// </summary>
        public bool CanSave => CheckCanSave();
        public bool CanLoad => CheckCanLoad();

        public bool CanReset => _scriptHandlers.Count != 0 &&
                                _scriptHandlers.All(scriptHandler => scriptHandler.CanReset());

        /// <summary>
        /// Returns the internal list itself, so changes made by callers affect this facade.
        /// </summary>
        public List<IScriptDataHandler> ScriptHandlers => _scriptHandlers;

        public void Read()
        {
            // Resetting the state makes the read-done listener pass results straight on as
            // ReadDone.
            _state = FeatureDataHandlerState.Other;
            HandlerRead();
        }

        public void Write()
        {
            _state = FeatureDataHandlerState.Other;
            // The snapshot is taken before writing, so it holds the values that were sent.
            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel) scriptHandler.Model.Clone());
            }

            HandlerWrite();
        }

        public void Reset()
        {
            _state = FeatureDataHandlerState.Other;
            HandlerReset();
        }

        /// <summary>
        /// Starts the chain: write all, then read once every write has reported success, then hand
        /// each read result to HandlerVerifying.
        /// </summary>
        public void WriteAndVerify()
        {
            _state = FeatureDataHandlerState.WritingBeforeVerify;
            // Counted down by ReadAfterWriting; one successful write report is expected per
            // handler.
            _pendingVerifyWrites = _scriptHandlers.Count;
            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel) scriptHandler.Model.Clone());
            }

            HandlerWrite();
        }

        public void Verify()
        {
            _state = FeatureDataHandlerState.Other;
            // Snapshots the current models before reading them back, so no write takes place.
            SaveWrittenViewModels();
            HandlerReadBeforeVerify();
        }

        public bool IsDataValidForSaving()
        {
            // With no file handlers this gives true.
            return _fileHandlers.All(fileHandler => fileHandler.IsDataValidForSaving());
        }

        private void SaveWrittenViewModels()
        {
            _writtenViewModels.Clear();
            foreach (var scriptHandler in _scriptHandlers)
            {
                _writtenViewModels.Add((FeatureViewModel) scriptHandler.Model.Clone());
            }
        }

        private void HandlerWrite()
        {
            // If any handler cannot write, none is asked to; one failure result naming the
            // refusing handlers is raised instead.
            if (CanWrite == false)
            {
                var resultEventArgs = new ResultEventArgs();
                // During WriteAndVerify the failure is labelled as the end of a verify; otherwise
                // it is labelled as the end of a write.
                resultEventArgs.CommunicationAction = _state == FeatureDataHandlerState.WritingBeforeVerify
                    ? CommunicationAction.VerifyEnd
                    : CommunicationAction.WriteEnd;
                resultEventArgs.Message = string.Format(DataHandlerStrings.WRITE_WRONG_FORMAT,
                    GetFeatureNames(r => r.CanWrite() == false));
                resultEventArgs.Success = Success.False;
                resultEventArgs.FeatureName = _featureId;
                HandlerWriteDone(resultEventArgs);
                return;
            }

            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.Write();
            }
        }

        private void HandlerReadBeforeVerify()
        {
            // Set before the capability check, so a handler's ReadDone is routed to the verify
            // path.
            _state = FeatureDataHandlerState.ReadingBeforeVerify;
            if (CanRead == false)
            {
                var resultEventArgs = new ResultEventArgs();
                resultEventArgs.CommunicationAction = CommunicationAction.ReadEnd;
                // Reported as the end of a read through ReadDone, not WriteDone.
                resultEventArgs.Message = string.Format(DataHandlerStrings.VERIFY_READ_WRONG_FORMAT,
                    GetFeatureNames(r => r.CanRead() == false));
                resultEventArgs.Success = Success.False;
                resultEventArgs.FeatureName = _featureId;
                HandlerReadDone(resultEventArgs);
                return;
            }

            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.Read();
            }
        }

        private void HandlerRead()
        {
            if (CanRead == false)
            {
                var resultEventArgs = new ResultEventArgs();
                resultEventArgs.FeatureName = _featureId;
                // In the read that follows a verify write, the failure uses the verify message, is
                // labelled VerifyEnd and goes out through WriteDone. A plain read failure is
                // labelled ReadEnd and goes out through ReadDone.
                var format = _state == FeatureDataHandlerState.ReadingBeforeVerifyAfterWriting
                    ? DataHandlerStrings.VERIFY_READ_WRONG_FORMAT
                    : DataHandlerStrings.READ_WRONG_FORMAT;
                resultEventArgs.Message = string.Format(format,
                    GetFeatureNames(r => r.CanRead() == false));
                resultEventArgs.Success = Success.False;
                if (_state == FeatureDataHandlerState.ReadingBeforeVerifyAfterWriting)
                {
                    resultEventArgs.CommunicationAction = CommunicationAction.VerifyEnd;
                    HandlerWriteDone(resultEventArgs);
                    return;
                }

                resultEventArgs.CommunicationAction = CommunicationAction.ReadEnd;
                HandlerReadDone(resultEventArgs);
                return;
            }

            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.Read();
            }
        }

        /// <summary>
        /// A refused reset is reported through WriteDone with the ResetEnd action.
        /// </summary>
        private void HandlerReset()
        {
            if (CanReset == false)
            {
                var resultEventArgs = new ResultEventArgs();
                resultEventArgs.CommunicationAction = CommunicationAction.ResetEnd;
                resultEventArgs.Message = string.Format(DataHandlerStrings.RESET_WRONG_FORMAT,
                    GetFeatureNames(r => r.CanReset() == false));
                resultEventArgs.Success = Success.False;
                resultEventArgs.FeatureName = _featureId;
                HandlerWriteDone(resultEventArgs);
                return;
            }

            foreach (var scriptHandler in _scriptHandlers)
            {
                scriptHandler.Reset();
            }
        }

        /// <summary>
        /// Joins the long names of the matching handlers; for example, two handlers that cannot
        /// write give "A", the separator, then "B". No match gives an empty string.
        /// </summary>
        private string GetFeatureNames(Predicate<IScriptDataHandler> featureFilter)
        {
            var separator = DataHandlerStrings.MULTIPLE_FEATURE_IDIENTIFIER_SEPARATOR;
            var filteredScriptHandlers = _scriptHandlers.FindAll(featureFilter);
            var names = string.Join(separator, filteredScriptHandlers.Select(l => l.FeatureLongName).ToArray());
            return names;
        }

        private void ReadAfterWriting(ResultEventArgs resultEventArgs)
        {
            // The verify read starts only once every script handler has finished its write.
            _pendingVerifyWrites--;
            // With three handlers the counter goes 3, 2, 1, 0, and only the third report gets past
            // this check.
            if (_pendingVerifyWrites > 0)
            {
                return;
            }
            // Only the report that brings the counter to zero starts the read, and the read runs
            // on all handlers.
            _state = FeatureDataHandlerState.ReadingBeforeVerifyAfterWriting;

            if (resultEventArgs.Success == Success.True || resultEventArgs.Success == Success.Unknown)
            {
                HandlerRead();
                return;
            }

            _state = FeatureDataHandlerState.Other;
            HandlerWriteDone(resultEventArgs);
        }

        /// <summary>
        /// Outside a verify write, each handler's report is raised unchanged as WriteDone, so a
        /// plain Write raises one event per handler.
        /// </summary>
        private void HandlerWriteDoneEventListener(object sender, ResultEventArgs resultEventArgs)
        {
            if (_state != FeatureDataHandlerState.WritingBeforeVerify)
            {
                HandlerWriteDone(resultEventArgs);
                return;
            }

            // During a verify write every report is relabelled as part of the verify.
            resultEventArgs.CommunicationAction = CommunicationAction.VerifyEnd;

            if (resultEventArgs.Success == Success.True || resultEventArgs.Success == Success.Unknown)
            {
                ReadAfterWriting(resultEventArgs);
                return;
            }

            // A failed or otherwise unsuccessful write ends the verify at once. The message is
            // replaced and the failure is raised through WriteDone.
            resultEventArgs.Message = DataHandlerStrings.ABORT_AFTER_UNSUCCESSFUL_WRITING;
            resultEventArgs.Success = Success.False;
            HandlerWriteDone(resultEventArgs);
        }

        /// <summary>
        /// Plain reads pass straight through; only the two verify-read states are intercepted.
        /// </summary>
        private void HandlerReadDoneEventListener(object sender, ResultEventArgs resultEventArgs)
        {
            if (_state != FeatureDataHandlerState.ReadingBeforeVerifyAfterWriting &&
                _state != FeatureDataHandlerState.ReadingBeforeVerify)
            {
                HandlerReadDone(resultEventArgs);
                return;
            }

            // A read started by Verify stays labelled ReadEnd; a read that follows a verify write
            // is labelled VerifyEnd.
            resultEventArgs.CommunicationAction = _state == FeatureDataHandlerState.ReadingBeforeVerifyAfterWriting
                ? CommunicationAction.VerifyEnd
                : CommunicationAction.ReadEnd;

            if (resultEventArgs.Success == Success.True || resultEventArgs.Success == Success.Unknown)
            {
                // Each successful handler read is handed on at once, with no counting across
                // handlers.
                HandlerVerifying(resultEventArgs);
                return;
            }

            // A failed read ends the verify through WriteDone, even when it came from the read
            // started by Verify.
            resultEventArgs.Message = DataHandlerStrings.ABORT_BEFORE_VERIFY;
            resultEventArgs.Success = Success.False;
            HandlerWriteDone(resultEventArgs);
        }

        /// <summary>
        /// Re-raises a handler's log entry with this facade as the sender.
        /// </summary>
        private void HandlerHighLevelLoggingEventListener(object sender, HighLevelLoggingEventArgs highLevelLoggingEventArgs)
        {
            HandlerHighLevelLogging(highLevelLoggingEventArgs);
        }

        private void HandlerErrorMessageEventListener(object sender, ResultEventArgs resultEventArgs)
        {
            HandlerErrorMessage(resultEventArgs);
        }

        /// <summary>
        /// The null-conditional call means nothing happens when no one is subscribed; the other
        /// raise helpers work the same way.
        /// </summary>
        private void HandlerReadDone(ResultEventArgs e)
        {
            ReadDone?.Invoke(this, e);
        }

        private void HandlerWriteDone(ResultEventArgs e)
        {
            WriteDone?.Invoke(this, e);
        }

        private void HandlerVerifyDone(ResultEventArgs e)
        {
            VerifyDone?.Invoke(this, e);
        }

        private void HandlerHighLevelLogging(HighLevelLoggingEventArgs e)
        {
            HighLevelLogging?.Invoke(this, e);
        }

        private void HandlerErrorMessage(ResultEventArgs e)
        {
            ErrorMessage?.Invoke(this, e);
        }

        private bool CheckHasCanRead()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                    _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesVisitor));
                return checkPrivileges;
            }
            return false;
        }

        private bool CheckHasCanWrite()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                    _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesUser));
                return checkPrivileges;
            }
            return false;
        }

        private bool CheckHasCanVerify()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                    _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesUser));
                return checkPrivileges;
            }
            return false;
        }

        /// <summary>
        /// Every privilege feature must allow the application privilege kind; one refusal gives
        /// false.
        /// </summary>
        private bool CheckCanSave()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                    _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesApplication));
                return checkPrivileges;
            }
            return false;
        }

        /// <summary>
        /// Either every feature allows the user kind, or every feature allows the expert kind. A
        /// mix, such as one feature allowing only user and another only expert, gives false.
        /// </summary>
        private bool CheckCanLoad()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                                          _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesUser)) ||
                                      _privilegesFeatures.All(privilegesFeature =>
                                          _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesExpert));
                return checkPrivileges;
            }
            return false;
        }

        private bool CheckHasCanReset()
        {
            if (_privilegesFeatures.Count > 0)
            {
                var checkPrivileges = _privilegesFeatures.All(privilegesFeature =>
                    _privileges.IsFeatureOperationAllowed(privilegesFeature, PrivilegeKind.PrivilegesUser));
                return checkPrivileges;
            }
            return false;
        }

        /// <summary>
        /// Decides how the listeners route handler results; every public entry point sets it first.
        /// </summary>
        private enum FeatureDataHandlerState
        {
            Other,
            /// <summary>
            /// Reading back after a verify write; results are labelled VerifyEnd.
            /// </summary>
            ReadingBeforeVerifyAfterWriting,
            /// <summary>
            /// Writing as the first step of WriteAndVerify.
            /// </summary>
            WritingBeforeVerify,
            /// <summary>
            /// Reading started by Verify without a write.
            /// </summary>
            ReadingBeforeVerify
        }

        private FeatureDataHandlerState _state;

        /// <summary>
        /// Number of successful write reports still expected before the verify read starts.
        /// </summary>
        private int _pendingVerifyWrites;
    }
}
