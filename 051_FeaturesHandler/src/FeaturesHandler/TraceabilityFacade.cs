/*
 * Puts three traceability operations on a network node behind one facade: writing a session's
 * programmer info, reading the traceability log, and checking that a written session's record
 * matches what was written. Each public method subscribes a one-shot handler to the underlying
 * script's event before it starts the operation. That handler then removes itself and raises the
 * facade's own event with a success flag. Verification runs in two steps, a record search and then
 * a record read. The fields _node and _writtenRecordData carry the state from the search to the
 * read.
 */
using CommLayer;
using FeatureGenerics.Scripts;
using FeaturesHandler.Scripts.Traceability;
using NetworkLayout;
using Utility;
using CommLayerInterface;
using System;

namespace FeaturesHandler
{
    public class TraceabilityFacade
    {
        readonly FeatureBase _traceabilityScript;
        readonly RecordSearchScript _traceabilityVerification;
        NetworkNode _node;
        TraceabilityRecordData _writtenRecordData;

        /// <summary>
        /// Only the NetworkSerial comm type is accepted; any other type throws ArgumentException,
        /// with the type formatted into the message.
        /// </summary>
        public TraceabilityFacade(ICommunicationManager commManager)
        {
            switch (commManager.CurrentCommType)
            {
                case CommType.NetworkSerial:
                    _traceabilityScript = new TraceabilityFeature(commManager);
                    _traceabilityVerification = new TraceabilityRecordSearchScript(commManager);
                    break;
                default:
                    throw new ArgumentException(string.Format(Strings.LocalizedText19, commManager.CurrentCommType));
            }
        }

        public event EventHandler<TraceabilityEventArgs> SessionStarted;
        public event EventHandler<TraceabilityEventArgs> TraceabilityLogRead;
        public event EventHandler<TraceabilityEventArgs> SessionDataVerified;

        /// <summary>
        /// Returns the traceability data exposed by the feature script.
        /// </summary>
        public TraceabilityData TraceabilityData => _traceabilityScript.Traceability;

        public void StartSession(int programmerType, int interfaceType, long userId,
            SimpleVersion programmerVersion, int timeStamp, NetworkNode node)
        {
            // The handler is attached before the write starts, so a FeatureWritten raised during
            // the call is still caught.
            _traceabilityScript.FeatureWritten += OnSessionStarted;
            _traceabilityScript.WriteProgrammerInfo(programmerType, interfaceType, userId,
                programmerVersion, timeStamp, node);
        }

        public void VerifySession(int programmerType, int interfaceType, long userId,
            SimpleVersion programmerVersion, int timeStamp, NetworkNode node, bool reversedSearch)
        {
            // The snapshot holds the expected record contents. timeStamp is not part of it and
            // only locates the record through BeginSearch.
            _writtenRecordData = new TraceabilityRecordData
            {
                ProgrammerId = programmerType,
                InterfaceId = interfaceType,
                UserId = userId,
                ProgrammerVersionMajor = programmerVersion.Major,
                ProgrammerVersionMinor = programmerVersion.Minor,
                ProgrammerVersionMicro = programmerVersion.Micro,
                ProgrammerVersionUpdate = programmerVersion.Update,
            };

            // Stored because the follow-up ReadRecord in OnNeededSessionRead needs the same node.
            _node = node;
            _traceabilityVerification.FeatureReceived += OnNeededSessionRead;
            _traceabilityVerification.BeginSearch(timeStamp, reversedSearch, _node);
        }

        public void ReadTraceabilityLog(NetworkNode node)
        {
            _traceabilityScript.FeatureReceived += OnTraceabilityLogRead;
            _traceabilityScript.ReadTraceabilityLog(node);
        }

        void OnTraceabilityLogRead(object sender, FeatureEventArgs featureEventArgs)
        {
            // Unsubscribing first keeps a later FeatureReceived from the same script from raising
            // TraceabilityLogRead again.
            _traceabilityScript.FeatureReceived -= OnTraceabilityLogRead;
            OnTraceabilityLogRead(featureEventArgs.Result);
        }

        void OnSessionStarted(object sender, FeatureEventArgs featureEventArgs)
        {
            _traceabilityScript.FeatureWritten -= OnSessionStarted;
            OnSessionStarted(featureEventArgs.Result);
        }

        /// <summary>
        /// This is the first stage of verification. A non-null index chains a second one-shot
        /// handler and reads that record. A null index reports failure at once, without a read.
        /// </summary>
        void OnNeededSessionRead(object sender, FeatureEventArgs featureEventArgs)
        {
            _traceabilityVerification.FeatureReceived -= OnNeededSessionRead;

            int? index = _traceabilityVerification.DeterminedRecordIndex;
            if (index != null)
            {
                _traceabilityVerification.FeatureReceived += OnSessionDataVerified;
                _traceabilityVerification.ReadRecord(index.Value, _node);
            }
            else
                OnSessionDataVerified(false);

        }

        /// <summary>
        /// Success is true only when the read record equals the snapshot taken in VerifySession.
        /// </summary>
        void OnSessionDataVerified(object sender, FeatureEventArgs featureEventArgs)
        {
            _traceabilityVerification.FeatureReceived -= OnSessionDataVerified;
            OnSessionDataVerified(_traceabilityVerification.RecordData.Equals(_writtenRecordData));
        }

        void OnSessionStarted(bool success)
        {
            SessionStarted?.Invoke(this, new TraceabilityEventArgs(success));
        }

        void OnTraceabilityLogRead(bool success)
        {
            TraceabilityLogRead?.Invoke(this, new TraceabilityEventArgs(success));
        }

        void OnSessionDataVerified(bool success)
        {
            SessionDataVerified?.Invoke(this, new TraceabilityEventArgs(success));
        }
    }

    /// <summary>
    /// Carries only the success flag of the finished operation.
    /// </summary>
    public class TraceabilityEventArgs : EventArgs
    {
        public TraceabilityEventArgs(bool success)
        {
            Success = success;
        }

        public bool Success { get; private set; }
    }
}
