/*
 * View model for the FccRed feature. Its five byte parameters live in a Parameters dictionary
 * keyed by FeatureSet.FccRed names and are reached through typed accessors, next to lists that
 * describe what the device supports. Construction must fill the dictionary before defaults are
 * written through those accessors. Clone and Copy share the list references with the source and
 * rebuild ChannelList from the source's wireless interface. While events are subscribed and
 * firing, a change of WirelessInterface swaps ChannelList for that interface's channels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Utility;
using FeatureGenerics;

namespace FeatureFccRed
{
    public class FccRedViewModelData : FeatureGenerics.ViewModel.FeatureViewModel
    {
        /// <summary>
        ///  List of supported TestMask IDs obtained from FW
        /// </summary>
        public List<byte> SupportedTestMaskIds { get; set; } = new List<byte>();
        /// <summary>
        /// List of supported Test IDs obtained from FW
        /// </summary>
        public List<int> TestIdList { get; set; } = new List<int>();
        /// <summary>
        /// List available wireless interatecs
        /// </summary>
        public Dictionary<int, string> WirelessInterfacesList { get; set; } = FccRedDefaults.WirelessInterfaces;
        /// <summary>
        /// List available channels
        /// </summary>
        public Dictionary<int, string> ChannelList { get; set; } = new Dictionary<int, string>();
        /// <summary>
        /// Supported wireless interfaces obtained from HW
        /// </summary>
        public byte SupportedWirelessInterfaces { get; set; }

        #region Parameters

        /// <summary>
        /// Each accessor looks up its parameter by key and casts it on every call, so it only works
        /// after InitializeParameterDictionary has filled Parameters.
        /// </summary>
        public FeatureGenerics.ViewModel.Parameter<byte> FrtExecutionState => (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.FccRed.FRTExecutionState];
        public FeatureGenerics.ViewModel.Parameter<byte> FrtTestId => (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.FccRed.FRTTestId];
        public FeatureGenerics.ViewModel.Parameter<byte> WirelessInterface => (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.FccRed.WirelessInterface];
        public FeatureGenerics.ViewModel.Parameter<byte> Channel => (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.FccRed.Channel];
        public FeatureGenerics.ViewModel.Parameter<byte> LightLevel => (FeatureGenerics.ViewModel.Parameter<byte>)Parameters[FeatureSet.FccRed.LightLevel];

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters: the dictionary is built before InitializeDefaults, which writes limits
        /// and values through the accessors, and the validator delegates are attached last.
        /// </summary>
        internal FccRedViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            /*
             * Setup actions to be performed in the event of ModelValidator or ViewModel anomalies
             */
            HasEnabled = false;
            InitializeParameterDictionary();
            InitializeDefaults();
            ValidateModelDelegate = FccRedModelValidator.Validate;
            CorrectModelDelegate = FccRedModelValidator.ValidateModel;
        }

        /// <summary>
        /// The clone gets its own Parameter objects from InitializeParameterDictionary. The lists
        /// and the interface dictionary are assigned by reference, so the source and the clone
        /// share them. InitializeDefaults is not called, and base.Copy runs last, once the
        /// parameters exist.
        /// </summary>
        private FccRedViewModelData(FccRedViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            ValidateModelDelegate = FccRedModelValidator.Validate;
            CorrectModelDelegate = FccRedModelValidator.ValidateModel;
            InitializeParameterDictionary();
            SupportedTestMaskIds = model.SupportedTestMaskIds;
            SupportedWirelessInterfaces = model.SupportedWirelessInterfaces;
            TestIdList = model.TestIdList;
            ChannelList = FccRedDefaults.GetInterfaceChannels(model.WirelessInterface.Value);
            WirelessInterfacesList = model.WirelessInterfacesList;

            base.Copy(model);
        }

        #endregion

        #region Overloaded Methods

        /// <summary>
        /// Subscribe and unsubscribe calls must be paired. Each SubscribeEvents call adds another
        /// handler, so two calls without an unsubscribe would run ViewModel_PropertyChanged twice
        /// for each change.
        /// </summary>
        public override void SubscribeEvents()
        {
            base.SubscribeEvents();

            this.PropertyChanged += ViewModel_PropertyChanged;
        }

        public override void UnsubscribeEvents()
        {
            base.UnsubscribeEvents();

            this.PropertyChanged -= ViewModel_PropertyChanged;
        }

        /// <summary>
        /// The copy constructor gives the data handler a separate model to load into, leaving the
        /// original untouched.
        /// </summary>
        public override object Clone()
        {
            return new FccRedViewModelData(this);
        }

        /// <summary>
        /// Any other model type is rejected with an ArgumentException before anything is copied.
        /// ChannelList is rebuilt from the source's interface value, and listeners are told last
        /// through InvokeViewModelChanged(false).
        /// </summary>
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model)
        {
            if (!(model is FccRedViewModelData featureModel))
                throw new ArgumentException(ResourceStrings.GetString(32854));

            base.Copy(model);
            SupportedTestMaskIds = featureModel.SupportedTestMaskIds;
            SupportedWirelessInterfaces = featureModel.SupportedWirelessInterfaces;
            TestIdList = featureModel.TestIdList;
            ChannelList = FccRedDefaults.GetInterfaceChannels(featureModel.WirelessInterface.Value);
            WirelessInterfacesList = featureModel.WirelessInterfacesList;
            InvokeViewModelChanged(false);
        }

        /// <summary>
        /// A model of another type is never equal. Models of matching type are compared by
        /// EqualsWithParams, with the two flags passed on.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureGenerics.ViewModel.FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var otherModel = other as FccRedViewModelData;
            if (otherModel == null)
                return false;
            return this.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Being sealed, this method called from the constructors cannot reach a further override.
        /// Each call builds a new dictionary, replacing any Parameter objects made earlier.
        /// </summary>
        public override sealed void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, FeatureGenerics.ViewModel.Parameter>
            {
                {FeatureSet.FccRed.FRTExecutionState, new FeatureGenerics.ViewModel.Parameter<byte>(FeatureSet.FccRed.FRTExecutionState, Strings.ResourceText04, true, (ulong)IndexResolver.md(14), false)},
                {FeatureSet.FccRed.FRTTestId, new FeatureGenerics.ViewModel.Parameter<byte>(FeatureSet.FccRed.FRTTestId, Strings.ResourceText05, true, (ulong)IndexResolver.md(14), false)},
                {FeatureSet.FccRed.WirelessInterface, new FeatureGenerics.ViewModel.Parameter<byte>(FeatureSet.FccRed.WirelessInterface, Strings.ResourceText19, true, (ulong)IndexResolver.md(14), false)},
                {FeatureSet.FccRed.Channel, new FeatureGenerics.ViewModel.Parameter<byte>(FeatureSet.FccRed.Channel, Strings.ResourceText02, true, (ulong)IndexResolver.md(14), false) },
                {FeatureSet.FccRed.LightLevel, new FeatureGenerics.ViewModel.Parameter<byte>(FeatureSet.FccRed.LightLevel, Strings.ResourceText08, true, (ulong)IndexResolver.md(14), false) }
            };
        }

        /// <summary>
        /// For each parameter the maximum is set first, then the minimum, then the value. For
        /// example, the channel gets the range 0 to 39 with value 11, and the interface gets the
        /// range 0 to 1 with value 0.
        /// </summary>
        public void InitializeDefaults()
        {
            FrtExecutionState.Max = FccRedDefaults.FRT_Execution_State;
            FrtExecutionState.Min = 0;
            FrtExecutionState.Value = 0;
            FrtTestId.Max = FccRedDefaults.FRT_Test_ID_MAX;
            FrtTestId.Min = FccRedDefaults.FRT_Test_ID;
            FrtTestId.Value = FccRedDefaults.FRT_Test_ID;
            WirelessInterface.Max = FccRedDefaults.FRT_Wireless_Interface_MAX;
            WirelessInterface.Min = FccRedDefaults.FRT_Wireless_Interface;
            WirelessInterface.Value = FccRedDefaults.FRT_Wireless_Interface;
            Channel.Max = FccRedDefaults.FRT_Channel_ID_MAX_PHYGFSK;
            Channel.Min = FccRedDefaults.FRT_Channel_ID_MIN;
            Channel.Value = FccRedDefaults.FRT_Channel_ID;
            LightLevel.Max = FccRedDefaults.LightLevel_Max;
            LightLevel.Min = FccRedDefaults.LightLevel_Min;
            LightLevel.Value = FccRedDefaults.LightLevel;
            SupportedWirelessInterfaces = FccRedDefaults.SUPPORTED_WIRELESS_INTERFACES;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Acts only while FireEvents is true and only for the WirelessInterface key. Setting the
        /// interface to 1 replaces ChannelList with the 40 BLE channels, and any value other than 0
        /// or 1 gives the single placeholder entry.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (FireEvents && args.PropertyName == FeatureSet.FccRed.WirelessInterface)
            {
                ChannelList = FccRedDefaults.GetInterfaceChannels(WirelessInterface.Value);
            }
        }

        #endregion
    }
}
