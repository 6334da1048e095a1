using System;
using System.Collections.Generic;
using FeaturesHandler.DataHandler;
using FeatureGenerics;
using FeatureGenerics.DataHandler;

namespace FeaturesHandler
{
    /// <summary>
    /// Reads, writes, verifies and resets one feature (or the features of a combined view) through
    /// its script handlers; see <see cref="FeatureDataHandlerFacade"/>.
    /// </summary>
    public interface IFeatureDataHandlerFacade
    {
        event EventHandler<ResultEventArgs> ReadDone;

        event EventHandler<ResultEventArgs> WriteDone;

        event EventHandler<ResultEventArgs> VerifyDone;

        event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

        event EventHandler<ResultEventArgs> ErrorMessage;

        bool CanRead { get; }

        bool CanWrite { get; }

        bool CanSave { get; }

        bool CanLoad { get; }

        bool CanReset { get; }

        List<IScriptDataHandler> ScriptHandlers { get; }

        void Read();

        void Write();

        void Reset();

        void WriteAndVerify();

        void Verify();

        bool IsDataValidForSaving();

        bool SetFeatureData(FeatureData featureData, bool validate);
    }
}
