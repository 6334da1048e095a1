using System;
using System.Collections.Generic;
using FeatureGenerics;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeaturesHandler.DataHandler
{
    /// <summary>
    /// A feature's data handler wrapped with the privilege checks of the licence and the done
    /// events of one action; see FeatureDataScriptHandler.
    /// </summary>
    public interface IScriptDataHandler
    {
        event EventHandler<ResultEventArgs> WriteDone;

        event EventHandler<ResultEventArgs> ReadDone;

        event EventHandler<HighLevelLoggingEventArgs> HighLevelLogging;

        event EventHandler<ResultEventArgs> ErrorMessage;

        string FeatureId { get; }

        string FeatureLongName { get; }

        NetworkNode ReadNode { get; set; }

        NetworkNode WriteNode { get; set; }

        IFeatureScript Script { get; set; }

        FeatureViewModel Model { get; }

        List<ushort> FeatureMemoryBanks { get; }

        bool RecoverableErrorDetectedDuringRead { get; }

        bool CanRead();

        bool CanWrite();

        bool CanReset();

        bool PrivilegesAllowSaving();

        bool PrivilegesAllowLoadingEnabled();

        bool PrivilegesAllowLoadingConfiguration();

        bool PrivilegesShowAllowedOnFeature();

        void SetActionResultStatus(bool result, string message);

        void Read();

        void Write();

        void Reset();
    }
}
