/*
 * Holds the editable settings of a two-channel feature as six byte parameters, and reads or writes
 * them on a device through memory-bank operations. Dali207DCViewModelData builds a keyed parameter
 * dictionary, gives each entry a range and a starting value, and hooks shared validate and correct
 * delegates. Its typed properties cast dictionary entries back to Parameter<byte>.
 * Dali207DCScriptV1 fetches the four fade and curve values and the two channel values in separate
 * reads. Its read callbacks append each received byte as a row in FeatureData under the same keys
 * the view model uses, and each write is placed between an unlock and a lock of the bank.
 */
namespace FeatureDali207DC {
    using FeatureGenerics.ViewModel;
    using System;
    using System.Collections.Generic;

    public class Dali207DCViewModelData : FeatureViewModel {
        /// <summary>
        /// Parameters must be created before SetParameterRanges runs, because that method indexes
        /// the dictionary by key and would throw KeyNotFoundException on an empty one. HasEnabled
        /// comes from comparing ConstantTable.lc(0) with zero.
        /// </summary>
        public Dali207DCViewModelData(string featureId, string readableName, int featureVersion = 1, System.Nullable<int> featureIdExtension = default) : 
                base(featureId, readableName, featureVersion, featureIdExtension) {
            base.HasEnabled = ConstantTable.lc(0) != 0;
            InitializeParameterDictionary();
            SetParameterRanges();
            // Validation and correction go to static methods of Dali207DCModelValidator, and the
            // copy constructor wires the same pair, so clones validate the same way.
            base.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(Dali207DCModelValidator.ValidateModel);
            base.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(Dali207DCModelValidator.CorrectModel);
        }
        
        /// <summary>
        /// Only Clone calls this constructor. It rebuilds the dictionary and lets base.Copy
        /// transfer values, but it does not call SetParameterRanges. Because it calls base.Copy
        /// directly rather than the override, cloning skips the type check and raises no change
        /// notification.
        /// </summary>
        private Dali207DCViewModelData(Dali207DCViewModelData model) : 
                base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension) {
            base.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(Dali207DCModelValidator.ValidateModel);
            base.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(Dali207DCModelValidator.CorrectModel);
            InitializeParameterDictionary();
            base.Copy(model);
        }
        
        /// <summary>
        /// Each accessor looks up its key and casts the entry. FastFadeTime and DimmingCurve map to
        /// channel 1 keys, and the properties ending in 2 map to channel 2 keys. A missing key
        /// throws KeyNotFoundException, and an entry of another type throws InvalidCastException.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> FastFadeTime {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1FastFadeTime]));
            }
        }
        
        public FeatureGenerics.ViewModel.Parameter<byte> DimmingCurve {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1DimmingCurve]));
            }
        }
        
        public FeatureGenerics.ViewModel.Parameter<byte> FastFadeTime2 {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2FastFadeTime]));
            }
        }
        
        public FeatureGenerics.ViewModel.Parameter<byte> DimmingCurve2 {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2DimmingCurve]));
            }
        }
        
        /// <summary>
        /// Channel1 and Channel2 map to the Channel1Dali207DC and Channel2Dali207DC keys, which the
        /// script fills from ReadChannelValuesData rather than from the settings read.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> Channel1 {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1Dali207DC]));
            }
        }
        
        public FeatureGenerics.ViewModel.Parameter<byte> Channel2 {
            get {
                return ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2Dali207DC]));
            }
        }
        
        /// <summary>
        /// Returns a new instance built by the private copy constructor.
        /// </summary>
        public override object Clone() {
            return new Dali207DCViewModelData(this);
        }
        
        /// <summary>
        /// Only another Dali207DCViewModelData is accepted; any other model, or null, makes the
        /// as-cast yield null and throws ArgumentException before anything is copied. After
        /// base.Copy, InvokeViewModelChanged is raised with the flag from ConstantTable.lc(0).
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model) {
            Dali207DCViewModelData castViewModel = (model as Dali207DCViewModelData);
            if ((castViewModel == null)) {
                throw new ArgumentException(MessageCatalog.kz(21433));
            }
            base.Copy(model);
            base.InvokeViewModelChanged(ConstantTable.lc(0) != 0);
        }
        
        /// <summary>
        /// When other is null or of a different type, no parameters are compared and the result is
        /// the ConstantTable.lc(0) test. Otherwise EqualsWithParams decides, and the enable and
        /// configuration flags are passed through unchanged.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration) {
            Dali207DCViewModelData otherConverted = (other as Dali207DCViewModelData);
            return ((otherConverted != null) ? base.EqualsWithParams(otherConverted, compareEnable, compareConfiguration) : (ConstantTable.lc(0) != 0));
        }
        
        /// <summary>
        /// Replaces Parameters with a new dictionary, so any earlier values are dropped. All six
        /// entries are byte parameters built with the same flag and numeric arguments from
        /// ConstantTable. The fast fade times share the Strings.SecondaryMessage label, the dimming
        /// curves share Strings.PrimaryMessage, and both channel entries use the same catalog text.
        /// </summary>
        public sealed override void InitializeParameterDictionary() {
            base.Parameters = new System.Collections.Generic.Dictionary<string, FeatureGenerics.ViewModel.Parameter>() {
                    {
                        Utility.FeatureSet.Dali207DC.Channel1FastFadeTime,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel1FastFadeTime, Strings.SecondaryMessage, ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)},
                    {
                        Utility.FeatureSet.Dali207DC.Channel1DimmingCurve,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel1DimmingCurve, Strings.PrimaryMessage, ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)},
                    {
                        Utility.FeatureSet.Dali207DC.Channel2FastFadeTime,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel2FastFadeTime, Strings.SecondaryMessage, ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)},
                    {
                        Utility.FeatureSet.Dali207DC.Channel2DimmingCurve,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel2DimmingCurve, Strings.PrimaryMessage, ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)},
                    {
                        Utility.FeatureSet.Dali207DC.Channel1Dali207DC,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel1Dali207DC, MessageCatalog.kz(21356), ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)},
                    {
                        Utility.FeatureSet.Dali207DC.Channel2Dali207DC,
                        new FeatureGenerics.ViewModel.Parameter<byte>(Utility.FeatureSet.Dali207DC.Channel2Dali207DC, MessageCatalog.kz(21356), ConstantTable.lc(1) != 0, ((ulong)(ConstantTable.lc(6))), ConstantTable.lc(0) != 0)}};
        }
        
        /// <summary>
        /// Sets Max, then Min, then Value for each parameter, and every Value equals its Min, so
        /// each parameter starts at the bottom of its range. Both channels get identical ranges:
        /// fast fade times span lc(0) to lc(3), dimming curves span lc(0) to lc(1), and channel
        /// entries span lc(1) to lc(2).
        /// </summary>
        private void SetParameterRanges() {
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1FastFadeTime])).Max = ((byte)(ConstantTable.lc(3)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1FastFadeTime])).Min = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1FastFadeTime])).Value = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1DimmingCurve])).Max = ((byte)(ConstantTable.lc(1)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1DimmingCurve])).Min = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1DimmingCurve])).Value = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2FastFadeTime])).Max = ((byte)(ConstantTable.lc(3)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2FastFadeTime])).Min = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2FastFadeTime])).Value = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2DimmingCurve])).Max = ((byte)(ConstantTable.lc(1)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2DimmingCurve])).Min = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2DimmingCurve])).Value = ((byte)(ConstantTable.lc(0)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1Dali207DC])).Max = ((byte)(ConstantTable.lc(2)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1Dali207DC])).Min = ((byte)(ConstantTable.lc(1)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel1Dali207DC])).Value = ((byte)(ConstantTable.lc(1)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2Dali207DC])).Max = ((byte)(ConstantTable.lc(2)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2Dali207DC])).Min = ((byte)(ConstantTable.lc(1)));
            ((FeatureGenerics.ViewModel.Parameter<byte>)(base.Parameters[Utility.FeatureSet.Dali207DC.Channel2Dali207DC])).Value = ((byte)(ConstantTable.lc(1)));
        }
    }
    
    /// <summary>
    /// A device script that reads the settings through ReadMemoryBank calls and writes them back
    /// with locked memory-bank writes.
    /// </summary>
    public class Dali207DCScriptV1 : Dali207DCScript {
        
        private const ushort FEATURE_MB = ((ushort)(49417));
        
        private const byte FIRST_ADDRESS = ((byte)(4));
        
        private const byte FIRST_CHANNEL_NUMBER_OF_BYTES = ((byte)(2));
        
        private const byte NUMBER_OF_BYTES = ((byte)(4));
        
        private const byte SECOND_CHANNEL_WRITE_ADDRESS = ((byte)(6));
        
        private const byte SECOND_CHANNEL_NUMBER_OF_BYTES = ((byte)(2));
        
        private const ushort CHANNEL_FEATURE_MB = ((ushort)(49410));
        
        private const byte CHANNEL_FIRST_ADDRESS = ((byte)(4));
        
        private const byte CHANNEL_NUMBER_OF_BYTES = ((byte)(2));
        
        public Dali207DCScriptV1(CommLayer.ICommunicationManager commManager) : 
                base(commManager) {
        }
        
        /// <summary>
        /// Reports the single bank lc(7), which is the bank that both write methods use.
        /// </summary>
        public override System.Collections.Generic.List<ushort> UsedMemoryBanks() {
            return new System.Collections.Generic.List<ushort>() {
                    ((ushort)(ConstantTable.lc(7)))};
        }
        
        /// <summary>
        /// Reads bank lc(7), passing lc(5) as both byte arguments, and hands the reply to
        /// OnValuesRead.
        /// </summary>
        protected override void ReadValuesData(NetworkLayout.NetworkNode node) {
            this.ReadMemoryBank(((ushort)(ConstantTable.lc(7))), ((byte)(ConstantTable.lc(5))), ((byte)(ConstantTable.lc(5))), new Action<CommLayerInterface.CommunicationMessage>(OnValuesRead), node);
        }
        
        /// <summary>
        /// Reads bank lc(8), passing lc(5) and lc(2) as its byte arguments, and routes the reply to
        /// OnChannelValuesRead.
        /// </summary>
        protected override void ReadChannelValuesData(NetworkLayout.NetworkNode node) {
            this.ReadMemoryBank(((ushort)(ConstantTable.lc(8))), ((byte)(ConstantTable.lc(5))), ((byte)(ConstantTable.lc(2))), new Action<CommLayerInterface.CommunicationMessage>(OnChannelValuesRead), node);
        }
        
        /// <summary>
        /// Unlock, write and lock must stay in this order, so the write happens while the bank is
        /// open and the bank is relocked afterwards. The write uses the byte argument lc(5), the
        /// same value the settings read passes.
        /// </summary>
        protected override void WriteValuesData(byte[] values, NetworkLayout.NetworkNode node) {
            this.UnlockMemoryBank(((ushort)(ConstantTable.lc(7))), node);
            base.WriteMemoryBank(((ushort)(ConstantTable.lc(7))), ((byte)(ConstantTable.lc(5))), values, node);
            base.LockMemoryBank(((ushort)(ConstantTable.lc(7))), node);
        }
        
        /// <summary>
        /// Uses the same unlock, write and lock sequence on the same bank, but with the byte
        /// argument lc(9), so the second channel's bytes are written separately from
        /// WriteValuesData.
        /// </summary>
        protected override void WriteSecondChannelValuesData(byte[] values, NetworkLayout.NetworkNode node) {
            this.UnlockMemoryBank(((ushort)(ConstantTable.lc(7))), node);
            base.WriteMemoryBank(((ushort)(ConstantTable.lc(7))), ((byte)(ConstantTable.lc(9))), values, node);
            base.LockMemoryBank(((ushort)(ConstantTable.lc(7))), node);
        }
        
        /// <summary>
        /// Each Rows.Add appends a new row holding one byte from the reply, so a repeated read adds
        /// rows rather than overwriting them. Bytes come from indices lc(0), lc(1), lc(2) and
        /// lc(10). A reply too short for any of these indices throws IndexOutOfRangeException at
        /// that point, and the rows already added stay in place.
        /// </summary>
        private void OnValuesRead(CommLayerInterface.CommunicationMessage message) {
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel1FastFadeTime].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(0)]});
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel1DimmingCurve].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(1)]});
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel2FastFadeTime].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(2)]});
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel2DimmingCurve].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(10)]});
        }
        
        /// <summary>
        /// Appends channel 1 from reply index lc(0) and channel 2 from index lc(1), each as a new
        /// FeatureData row.
        /// </summary>
        private void OnChannelValuesRead(CommLayerInterface.CommunicationMessage message) {
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel1Dali207DC].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(0)]});
            base.FeatureData[Utility.FeatureSet.Dali207DC.Channel2Dali207DC].Rows.Add(new object[] {
                        message.Data[ConstantTable.lc(1)]});
        }
    }
}
