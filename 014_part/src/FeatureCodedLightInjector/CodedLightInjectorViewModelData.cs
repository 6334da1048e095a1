using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// ViewModel for the coded light injector: the CRC and identifier settings, the symbol rate,
    /// the modulation depth and the coded light data, one parameter each under its FeatureSet key.
    /// </summary>
    public class CodedLightInjectorViewModelData : FeatureViewModel
    {
        /// <summary>
        /// The coded light data is 5632 bytes, held as a hex string of twice as many characters.
        /// </summary>
        private const int CODED_LIGHT_DATA_LENGTH = 5632 * 2;

        public CodedLightInjectorViewModelData(string featureId, string readableName, int featureVersion = 1, int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            InitializeParameterDictionary();
            _enabled = false;
            foreach (Parameter<byte> parameter in new[] { CrcPreloadValue, Imi, Ipi, ModulationDepth, AbsRel, DataLength })
            {
                parameter.Max = byte.MaxValue;
            }

            SymbolRate.Max = ushort.MaxValue;
            CodedLightData.Min = "0";
            CodedLightData.Max = CODED_LIGHT_DATA_LENGTH.ToString();
            CodedLightData.Value = string.Empty;
        }

        public Parameter<bool> UseCrc => (Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseCrc];

        public Parameter<byte> CrcPreloadValue => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue];

        public Parameter<byte> Imi => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi];

        public Parameter<byte> Ipi => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi];

        public Parameter<bool> UseRandomData => (Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseRandomData];

        public Parameter<ushort> SymbolRate => (Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate];

        public Parameter<byte> ModulationDepth => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth];

        public Parameter<byte> AbsRel => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel];

        public Parameter<byte> DataLength => (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength];

        public Parameter<string> CodedLightData => (Parameter<string>)Parameters[FeatureSet.CodedLightInjector.CodedLightData];

        public override object Clone()
        {
            var clone = new CodedLightInjectorViewModelData(FeatureId, ReadableName, FeatureVersion, FeatureIdExtension);
            clone.Copy(this);
            return clone;
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return other is CodedLightInjectorViewModelData && EqualsWithParams(other, compareEnable, compareConfiguration);
        }

        public sealed override void InitializeParameterDictionary()
        {
            var keys = FeatureSet.CodedLightInjector;
            Parameters = new Dictionary<string, Parameter>
            {
                { keys.UseCrc, new Parameter<bool>(keys.UseCrc, keys.UseCrc) },
                { keys.CrcPreloadValue, new Parameter<byte>(keys.CrcPreloadValue, keys.CrcPreloadValue) },
                { keys.Imi, new Parameter<byte>(keys.Imi, keys.Imi) },
                { keys.Ipi, new Parameter<byte>(keys.Ipi, keys.Ipi) },
                { keys.UseRandomData, new Parameter<bool>(keys.UseRandomData, keys.UseRandomData) },
                { keys.SymbolRate, new Parameter<ushort>(keys.SymbolRate, keys.SymbolRate) },
                { keys.ModulationDepth, new Parameter<byte>(keys.ModulationDepth, keys.ModulationDepth) },
                { keys.AbsRel, new Parameter<byte>(keys.AbsRel, keys.AbsRel) },
                { keys.DataLength, new Parameter<byte>(keys.DataLength, keys.DataLength) },
                { keys.CodedLightData, new Parameter<string>(keys.CodedLightData, keys.CodedLightData) },
            };
        }
    }
}
