using System;
using System.Collections.Generic;
using CommLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// One feature's data handler as the features handler drives it: it links the view model
    /// with the script that reads, writes and resets the feature on a device.
    /// </summary>
    public interface IFeatureDataHandler
    {
        event EventHandler<ResultEventArgs> ErrorMessage;

        event EventHandler<FeatureEventArgs> FeatureDataReceived;

        event EventHandler<FeatureEventArgs> FeatureDataReset;

        event EventHandler<FeatureEventArgs> FeatureDataWritten;

        string FeatureId { get; }

        string FeatureLongName { get; }

        List<string> FeaturesPending { get; }

        string StatusMessage { get; set; }

        NetworkNode ReadNode { get; set; }

        NetworkNode WriteNode { get; set; }

        bool RecoverableErrorDetectedDuringRead { get; set; }

        FeatureViewModel Model { get; }

        FeatureViewModel TempModel { get; set; }

        List<ushort> FeatureMemoryBanks { get; }

        IFeatureScript Script { get; set; }

        ReadWriteStatus State { get; set; }

        bool ActionResult { get; set; }

        bool ReadWriteResult { get; set; }

        void InvokeErrorMessage(string message, string title = null);

        void ReadEnabled();

        void ReadConfiguration();

        void WriteEnabled();

        void WriteConfiguration();

        void ResetConfiguration();

        void HandleFeatureDataReceived(string featureName);

        void SetActionResultStatus(bool result, string message);
    }
}
