/*
 * Builds the result table for the LPT feature and queues read and write actions for a network node
 * through the base script's action queue. It also checks the test id held in an LPT view model
 * against its list of available ids. The concrete subclasses must supply the node read, the node
 * test and message handling. The view model class detaches its event subscriptions while it copies
 * another model and raises its change notification, then attaches them again.
 */
using CommLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using FeatureLpt;
using NetworkLayout;
using System;
using System.Data;
using System.Linq;
using Utility;

internal abstract class LptFeatureScript : FeatureScript
{
    protected LptFeatureScript(CommLayer.ICommunicationManager commManager) : base(commManager)
    {
        // The table is registered under the same FeatureSet.Lpt.Values key it is named with, and
        // ScheduleNode looks it up by that key, so the two must stay equal.
        var lptTable = new DataTable(FeatureSet.Lpt.Values);
        lptTable.Columns.Add(FeatureSet.Lpt.ExecutionState, typeof(byte));
        lptTable.Columns.Add(FeatureSet.Lpt.TestId, typeof(byte));
        lptTable.Columns.Add(FeatureSet.Lpt.TestResult, typeof(byte));
        FeatureData.Add(FeatureSet.Lpt.Values, lptTable);
    }

    /// <summary>
    /// Clears the stored results and queues a read for the networkLayout item provided
    /// </summary>
    /// <param name="node">Specifies network layout node to which the command has to be send</param>
    internal void ScheduleNode(NetworkNode node)
    {
        // Rows from an earlier read are removed before the new read is queued, so stale results
        // for another node are not kept.
        FeatureData[FeatureSet.Lpt.Values].Clear();
        QueueAction(() => ProcessNode(node), FeatureSet.Lpt.Values, ReadWriteStatus.Read, node);
    }

    internal void ScheduleNodeTest(byte executionState, byte testId, NetworkNode node)
    {
        // Unlike ScheduleNode, a test write leaves the stored table untouched and is queued as a
        // Write.
        QueueAction(() => ProcessNodeTest(executionState, testId, node), FeatureSet.Lpt.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void ProcessNode(NetworkNode node);
    protected abstract void ProcessNodeTest(byte executionState, byte testId, NetworkNode node);
    protected abstract void HandleMessage(CommunicationMessage message);
}

internal static class LptViewModelValidator
{
    /// <summary>
    /// A null model and a model of any type other than LptViewModelData both throw
    /// ArgumentException before any field is checked.
    /// </summary>
    internal static void ValidateViewModel(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var lptModel = viewModel as LptViewModelData;
        if (lptModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LptViewModelData)));
        }

        ValidateViewModel(lptModel);
    }

    internal static void ValidateViewModelTestId(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var lptModel = viewModel as LptViewModelData;
        if (lptModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(LptViewModelData)));
        }

        ValidateViewModelTestId(lptModel);
    }

    /// <summary>
    /// The model is left unchanged when the test id is valid. It is marked Error with SpareLabel
    /// when the available list is empty or lacks the value. For example, available {1,2} with value
    /// 3 gives Error.
    /// </summary>
    private static void ValidateViewModel(LptViewModelData viewModel)
    {
        if (viewModel.AvailableTestId.Any())
        {
            if (viewModel.AvailableTestId.Contains(viewModel.TestId.Value))
            {
                return;
            }
        }

        viewModel.TestId.StatusMessage = Strings.SpareLabel;
        viewModel.TestId.Status = FeatureGenerics.ViewModel.ParameterStatus.Error;
    }

    /// <summary>
    /// Here an invalid value is corrected instead of flagged. For example, available {4,7} with
    /// value 9 sets the value to 4, clears the message and marks Pass. Only an empty list gives
    /// Error.
    /// </summary>
    private static void ValidateViewModelTestId(LptViewModelData viewModel)
    {
        var hasValue = viewModel.AvailableTestId.Any();

        if (hasValue)
        {
            if (!viewModel.AvailableTestId.Contains(viewModel.TestId.Value)) // if value is incorrect
            {
                viewModel.TestId.Value = viewModel.AvailableTestId.First();
                viewModel.TestId.StatusMessage = String.Empty;
                viewModel.TestId.Status = FeatureGenerics.ViewModel.ParameterStatus.Pass;
            }
        }
        else
        {
            viewModel.TestId.StatusMessage = Strings.SpareLabel;
            viewModel.TestId.Status = FeatureGenerics.ViewModel.ParameterStatus.Error;
        }
    }
}

namespace FeatureLpt
{
    public sealed class LptViewModel : LptViewModelData
    {
        public LptViewModel(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.SubscribeEvents();
        }

        /// <summary>
        /// The handlers stay detached through both the base copy and the change notification, and
        /// are attached again only after both finish.
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            this.UnsubscribeEvents();
            base.Copy(model);
            base.InvokeViewModelChanged(false);
            this.SubscribeEvents();
        }
    }
}
