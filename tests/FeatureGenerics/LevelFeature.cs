using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace Tests.FeatureGenericsTests
{
    /// <summary>
    /// A small feature built the way the feature parts build theirs: a view model with two
    /// parameters and a rule (Level must not pass Limit), a script keeping Level in a memory bank
    /// command entry, and the data handler joining both.
    /// </summary>
    internal sealed class LevelViewModel : FeatureViewModel
    {
        public bool CorrectLevel = true;

        public LevelViewModel() : base("Level", "Level feature")
        {
            InitializeParameterDictionary();
            ValidateModelDelegate = ValidateRule;
            CorrectModelDelegate = CorrectRule;
        }

        public Parameter<int> Level => (Parameter<int>)Parameters["Level"];
        public Parameter<int> Limit => (Parameter<int>)Parameters["Limit"];

        public override object Clone()
        {
            var clone = new LevelViewModel();
            clone.Copy(this);
            return clone;
        }

        public override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                { "Level", new Parameter<int>("Level") { Max = 100 } },
                { "Limit", new Parameter<int>("Limit") { Max = 100, Value = 100 } }
            };
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
            => EqualsWithParams(other, compareEnable, compareConfiguration);

        private static void ValidateRule(FeatureViewModel viewModel)
        {
            var model = (LevelViewModel)viewModel;
            if (model.Level.Value > model.Limit.Value)
            {
                model.Level.Status = ParameterStatus.Error;
                model.Level.StatusMessage = "above limit";
            }
        }

        private static void CorrectRule(FeatureViewModel viewModel)
        {
            var model = (LevelViewModel)viewModel;
            if (model.CorrectLevel && model.Level.Value > model.Limit.Value)
            {
                model.Level.Value = model.Limit.Value;
            }
        }
    }

    internal sealed class LevelScript : FeatureScript
    {
        public const ushort Bank = 0x30;
        public const byte Command = 0x01;

        public LevelScript(ICommunicationManager manager) : base(manager)
        {
        }

        public override List<ushort> UsedMemoryBanks() => new List<ushort> { Bank };

        public void WriteLevel(byte level, NetworkNode node)
        {
            QueueAction(() => WriteCommandEntry(Bank, Command, new[] { level }, node), "Level", ReadWriteStatus.WRITE, node);
        }

        public void ReadLevel(ushort bank, NetworkNode node)
        {
            QueueAction(() => ReadMemoryBank(bank, 0x0B, 1, message =>
            {
                var table = new DataTable("Level");
                table.Columns.Add("Level", typeof(byte));
                table.Rows.Add(message.Data[0]);
                FeatureData["Level"] = table;
            }, node), "Level", ReadWriteStatus.READ, node);
        }

        /// <summary>Reads the given bank and then the level bank, both as one subqueue.</summary>
        public void ReadBankThenLevel(ushort bank, NetworkNode node)
        {
            QueueActions(new List<Action>
            {
                () => ReadMemoryBank(bank, 0x0B, 1, message => { }, node),
                () => ReadMemoryBank(Bank, 0x0B, 1, message => { }, node)
            }, "Level", ReadWriteStatus.READ, node);
        }
    }

    internal sealed class LevelDataHandler : FeatureDataHandlerBase
    {
        public ushort ReadBank = LevelScript.Bank;

        public LevelDataHandler(LevelViewModel viewModel) : base(viewModel, Utility.FeatureSet.Alo)
        {
        }

        public override void ReadConfiguration()
        {
            ExecuteReadWriteFunction(() => ((LevelScript)Script).ReadLevel(ReadBank, ReadNode), "Level");
        }

        public override void WriteConfiguration()
        {
            ExecuteReadWriteFunction(() => ((LevelScript)Script).WriteLevel((byte)((LevelViewModel)Model).Level.Value, WriteNode), "Level");
        }

        public override void HandleFeatureDataReceived(string featureName)
        {
            ((LevelViewModel)TempModel).Level.Value = (byte)Script.GetData(featureName).Rows[0]["Level"];
        }
    }
}
