/*
 * Defines a device-information feature: a lazily created resource lookup that supplies default
 * texts, a view model of six string parameters keyed by FeatureSet.DeviceInfo names, and a plugin
 * class that hands out that view model, a data handler and a serial-number query script. Building
 * the view model creates the parameter dictionary, sets starting values (plus Min/Max limits for
 * feature version 0), and runs validation and correction. The sealed subclass then subscribes
 * events. Its Copy unsubscribes before copying and resubscribes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CommLayerInterface;
using DeviceLayerInterface;
using Utility;

namespace FeatureDeviceInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings
    {

        /// <summary>
        /// Cached manager, created on the first read of ResourceManagerStore and reused by every
        /// string property below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Stays null unless Culture is set. ResourceManager.GetString treats a null culture as the
        /// current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManagerStore
        {
            get
            {
                // The check takes no lock, so concurrent first reads may each build a manager, and
                // the later assignment replaces the earlier one.
                if ((resourceMan == null))
                {
                    // The resource base name comes from bs.nf(14577), and resources are looked up
                    // in the assembly that contains Strings.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(bs.nf(14577), typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                // Changes the culture for every later lookup through the properties below, because
                // each passes resourceCulture.
                resourceCulture = value;
            }
        }

        internal static string DeviceLabelDefault
        {
            get
            {
                // GetString yields null when no resource of that name exists along the culture
                // fallback chain. That null would then become the parameter's default text.
                return ResourceManagerStore.GetString(bs.nf(14359), resourceCulture);
            }
        }

        internal static string DeviceModelDefault
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14389), resourceCulture);
            }
        }

        internal static string LedBinCodeDefault
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14419), resourceCulture);
            }
        }

        internal static string LedColorCodeDefault
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14450), resourceCulture);
            }
        }

        internal static string LedReferenceBinCodeDefault
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14767), resourceCulture);
            }
        }

        internal static string OrderCodeDefault
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14789), resourceCulture);
            }
        }

        internal static string ReservedText
        {
            get
            {
                return ResourceManagerStore.GetString(bs.nf(14821), resourceCulture);
            }
        }
    }
}
namespace FeatureDeviceInfo
{
    using System;
    using System.Collections.Generic;
    using FeatureGenerics.ViewModel;
    using Utility;
    
    
    /// <summary>
    /// View model for the feature DeviceInfo.
    /// </summary>
    public sealed partial class DeviceInfoViewModel : DeviceInfoViewModelData
    {
        
        /// <summary>
        /// The base constructor fully builds Parameters, default values and validator delegates
        /// before SubscribeEvents runs, so subscription sees a populated dictionary.
        /// </summary>
        public DeviceInfoViewModel(string featureId, string readableName, int featureVersion = 1, Nullable<int> featureIdExtension = null) : 
                base(featureId, readableName, featureVersion, featureIdExtension)
        {

            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            this.UnsubscribeEvents();
            // This calls DeviceInfoViewModelData.Copy, which raises the change notification itself
            // while events are still unsubscribed.
            base.Copy(model);
            this.SubscribeEvents();
            // Raises the change notification a second time, now with handlers attached again.
            this.InvokeViewModelChanged(true);
        }
    }


    public class DeviceInfoViewModelData : FeatureViewModel
    {
        /// <summary>
        /// Order matters: the dictionary must exist before SetDefaultValues, because the parameter
        /// properties index into Parameters. The validator delegates are assigned only after the
        /// defaults have been set and corrected.
        /// </summary>
        public DeviceInfoViewModelData(string featureId, string readableName, int featureVersion = 1, Nullable<int> featureIdExtension = null) : 
                base(featureId, readableName, featureVersion, featureIdExtension)
        {
            this.InitializeParameterDictionary();
            this.SetDefaultValues(featureVersion);
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(DeviceInfoModelValidator.ValidateModel);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(DeviceInfoModelValidator.CorrectModel);
        }
        
        /// <summary>
        /// Copy constructor used by Clone. It builds a fresh dictionary and then copies from the
        /// source. It skips SetDefaultValues and does not subscribe events.
        /// </summary>
        private DeviceInfoViewModelData(DeviceInfoViewModelData model) : 
                base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.ValidateModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.ValidateModel(DeviceInfoModelValidator.ValidateModel);
            this.CorrectModelDelegate = new FeatureGenerics.Validator.ViewModelValidator.CorrectModel(DeviceInfoModelValidator.CorrectModel);
            this.InitializeParameterDictionary();
            // base.Copy binds to FeatureViewModel.Copy, not this class's override, so cloning
            // raises no change notification.
            base.Copy(model);
        }
        
        public Parameter<string> DeviceModel
        {
            get
            {
                // Throws KeyNotFoundException if Parameters was replaced without this key, and
                // InvalidCastException if the entry is not a Parameter<string>. The other five
                // properties behave the same way.
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.DeviceModel]));
            }
        }

        public Parameter<string> DeviceLabel
        {
            get
            {
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.DeviceLabel]));
            }
        }

        public Parameter<string> OrderCode
        {
            get
            {
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.OrderCode]));
            }
        }

        public Parameter<string> LedRefBinCode
        {
            get
            {
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.LedReferenceBinCode]));
            }
        }

        public Parameter<string> LedColorCode
        {
            get
            {
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.LedColorCode]));
            }
        }

        public Parameter<string> LedBinCode
        {
            get
            {
                return ((Parameter<string>)(this.Parameters[FeatureSet.DeviceInfo.LedBinCode]));
            }
        }

        /// <summary>
        /// Always returns a DeviceInfoViewModelData, even when called on a DeviceInfoViewModel. The
        /// clone therefore has no event subscriptions.
        /// </summary>
        public override object Clone()
        {
            DeviceInfoViewModelData clone = new DeviceInfoViewModelData(this);

            return clone;
        }

        public override void Copy(FeatureViewModel model)
        {
            base.Copy(model);
            this.InvokeViewModelChanged(true);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // A model of another type counts as equal, so callers see no difference from the
            // device for it.
            if ((!(other is DeviceInfoViewModelData)))
            {
                return true;
            }

            return this.EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            // Replaces any existing dictionary with six new parameters. Each takes its default
            // text from Strings and shares the same remaining constructor arguments (false, 18,
            // true).
            this.Parameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.DeviceInfo.DeviceModel,
                    new Parameter<string>(FeatureSet.DeviceInfo.DeviceModel, Strings.DeviceModelDefault, false, 18, true)},
                {
                    FeatureSet.DeviceInfo.DeviceLabel,
                    new Parameter<string>(FeatureSet.DeviceInfo.DeviceLabel, Strings.DeviceLabelDefault, false, 18, true)},
                {
                    FeatureSet.DeviceInfo.OrderCode,
                    new Parameter<string>(FeatureSet.DeviceInfo.OrderCode, Strings.OrderCodeDefault, false, 18, true)},
                {
                    FeatureSet.DeviceInfo.LedReferenceBinCode,
                    new Parameter<string>(FeatureSet.DeviceInfo.LedReferenceBinCode, Strings.LedReferenceBinCodeDefault, false, 18, true)},
                {
                    FeatureSet.DeviceInfo.LedColorCode,
                    new Parameter<string>(FeatureSet.DeviceInfo.LedColorCode, Strings.LedColorCodeDefault, false, 18, true)},
                {
                    FeatureSet.DeviceInfo.LedBinCode,
                    new Parameter<string>(FeatureSet.DeviceInfo.LedBinCode, Strings.LedBinCodeDefault, false, 18, true)},
            };
        }

        /// <summary>
        /// Assigns starting values first and then limits, so that ValidateAndCorrect sees both.
        /// </summary>
        private void SetDefaultValues(int featureVersion)
        {
            this.DeviceModel.Value = string.Empty;
            this.DeviceLabel.Value = string.Empty;
            // OrderCode alone starts from bs.nf(14532) instead of an empty string. This index
            // differs from the one DeviceInfoViewModelDefaults.OrderCode reads.
            this.OrderCode.Value = bs.nf(14532);
            this.LedRefBinCode.Value = string.Empty;
            this.LedColorCode.Value = string.Empty;
            this.LedBinCode.Value = string.Empty;

            // Only version 0 sets limits here. For the default version 1, Min and Max keep
            // whatever the Parameter constructor gave them. For example, GetViewModel(1) skips
            // this block, while GetViewModel(0) applies it.
            if ((featureVersion == 0))
            {
                // Limits are strings. DeviceModel and DeviceLabel share max index 14535, OrderCode
                // uses 14546, LedRefBinCode and LedBinCode share 14549, LedColorCode uses 14551,
                // and all six share min index 14553.
                this.DeviceModel.Max = bs.nf(14535);
                this.DeviceModel.Min = bs.nf(14553);

                this.DeviceLabel.Max = bs.nf(14535);
                this.DeviceLabel.Min = bs.nf(14553);

                this.OrderCode.Max = bs.nf(14546);
                this.OrderCode.Min = bs.nf(14553);

                this.LedRefBinCode.Max = bs.nf(14549);
                this.LedRefBinCode.Min = bs.nf(14553);

                this.LedColorCode.Max = bs.nf(14551);
                this.LedColorCode.Min = bs.nf(14553);

                this.LedBinCode.Max = bs.nf(14549);
                this.LedBinCode.Min = bs.nf(14553);
            }

            // Runs for every version, after values and any limits are in place.
            this.ValidateAndCorrect();
        }
    }

    public static class DeviceInfoViewModelDefaults
    {
        public static string OrderCode
        {
            get
            {
                // Read on each access. This index (14575) differs from the one SetDefaultValues
                // gives the parameter.
                return bs.nf(14575);
            }
        }
    }
}
namespace FeatureDeviceInfo
{
    using System;
    using System.Collections.Generic;
    using FeatureGenerics.DataHandler;
    using FeatureGenerics.Interfaces;
    using FeatureGenerics.ViewModel;
    using FeatureGenerics.Scripts;
    using CommLayer;
    using CommLayerInterface;
    using DeviceLayerInterface;
    using NetworkLayout;
    using Utility;
    
    
    /// <summary>
    /// Feature class for the DeviceInfo.
    /// </summary>
    public class FeatureDeviceInfo : IFeaturePlugin
    {
        /// <summary>
        /// The ID of the DeviceInfo
        /// </summary>
        public string FeatureId
        {
            // Fixed for every instance and also used as the view model's featureId in
            // GetViewModel.
            get
            {
                return FeatureSet.DeviceInfo.FeatureId;
            }
        }

        /// <summary>
        /// Recognizes a single script id. Any other id yields null, and specialParametersObject is
        /// not used.
        /// </summary>
        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            if ((scriptId == bs.nf(14564)))
            {
                return new QuerySerialNumberScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            // Ignores featureId, readableName and specialParametersObject. Only featureVersion
            // passes through, and it decides whether SetDefaultValues applies limits.
            return new DeviceInfoViewModel(FeatureSet.DeviceInfo.FeatureId, FeatureSet.DeviceInfo.ShortName, featureVersion);
        }

        /// <summary>
        /// Empty: the view model keeps its constructor defaults, and properties and readNode are
        /// not read.
        /// </summary>
        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null)
        {
            // The as-cast yields null for any other model type, including a Clone result, which is
            // a DeviceInfoViewModelData rather than a DeviceInfoViewModel.
            return new DeviceInfoDataHandler(viewModel as DeviceInfoViewModel);
        }
    }
}
/// <summary>
/// Mutable wrapper around one string. The constructor and the setter store any value, null
/// included, unchecked.
/// </summary>
internal class StringHolder
{
    private string text;
    public string Text
    {
        get
        {
            return this.text;
        }
        set
        {
            this.text = value;
        }
    }
    public StringHolder(string text)
    {
        this.text = text;
    }
}
