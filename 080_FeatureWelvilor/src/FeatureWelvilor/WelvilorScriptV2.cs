using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using CommLayerInterface;

using NetworkLayout;

namespace FeatureWelvilor
{
    /// <summary>
    /// Variant of WelvilorScript that keeps the main feature flags in bank ENABLED_MB and the
    /// multi-channel flags in a separate bank. Each feature maps to bit positions in those banks
    /// through FeatureMap entries.
    /// </summary>
    public class WelvilorScriptV2 : WelvilorScript
    {
        private const UInt16 ENABLED_MB = 0x2B00;
        private const UInt16 ENABLED_MULTICHANNEL_MB = 0xC106;
        private const byte ENABLED_ADDRESS = 4;
        private const byte ENABLED_DATA_LENGTH = 7;
        private const byte ENABLED_MULTICHANNEL_DATA_LENGTH = 1;
        private const UInt16 PWD_MB = 0x2C00;
        private const byte PWD_ADDRESS = 4;
        private const byte PWD_DATA_LENGTH = 4;
        private readonly List<FeatureMap> enabledOffsets;
        private readonly List<FeatureMap> enabledMultiChannelOffsets;

        /// <summary>
        /// Derived from the byte count so a subclass that overrides EnabledByteCount gets a
        /// matching BitArray size, e.g. 7 bytes give 56 bits. The cast to byte limits this to byte
        /// counts of 31 or less.
        /// </summary>
        internal virtual byte EnabledBitCount { get { return (byte)(EnabledByteCount * 8); } }
        internal virtual byte EnabledByteCount { get { return ENABLED_DATA_LENGTH; } }
        internal virtual byte MultiChannelBitCount { get { return (byte)(MultiChannelByteCount * 8); } }
        internal virtual byte MultiChannelByteCount { get { return ENABLED_MULTICHANNEL_DATA_LENGTH; } }
        /// <summary>
        /// Virtual so subclasses can supply their own bit layout. Every index in these maps must be
        /// below EnabledBitCount, or the BitArray indexer throws.
        /// </summary>
        internal virtual List<FeatureMap> FeatureMaps2 { get { return enabledOffsets; } }
        internal virtual List<FeatureMap> MultiChannelFeatureMaps2 { get { return enabledMultiChannelOffsets; } }

        /// <summary>
        /// Registers the table the enabled features are read into. No file of the project holds the
        /// bit layout of this version's banks, so both maps start empty.
        /// </summary>
        public WelvilorScriptV2(CommLayer.ICommunicationManager commManager) : base(commManager)
        {
            var enabledFeatures = new DataTable(Utility.FeatureSet.Welvilor.EnabledFeatures);
            enabledFeatures.Columns.Add(Utility.FeatureSet.Welvilor.EnabledFeatures, typeof(List<string>));
            FeatureData.Add(Utility.FeatureSet.Welvilor.EnabledFeatures, enabledFeatures);
            enabledOffsets = new List<FeatureMap>();
            enabledMultiChannelOffsets = new List<FeatureMap>();
        }

        #region api
        /// <summary>
        /// Returns a list of memory banks that are used within the console scripting
        /// </summary>
        /// <returns>A list of memory banks that are used within the console</returns>
        public override List<UInt16> UsedMemoryBanks()
        {
            return new List<UInt16> { ENABLED_MB, PWD_MB };
        }

        /// <summary>
        /// Reads the enabled features, filtering the all features list based on that
        /// </summary>
        /// <param name="node">The network node to read the enabled features from</param>
        /// <param name="features">The features to filter</param>
        public void ReadEnabledFeatures(NetworkNode node, List<WelvilorFeature> features = null)
        {
            // clear the All Features in a Module table
            FeatureData[Utility.FeatureSet.Welvilor.EnabledFeatures].Clear();
            // add a request to read the Feature Enabled memory bank
            QueueAction(() => ReadEnabledFeaturesData(node, features), Utility.FeatureSet.Welvilor.EnabledFeatures, ReadWriteStatus.Read, node);
        }

        /// <summary>
        /// Writes the enabled features
        /// </summary>
        /// <param name="allFeatures">All features to write</param>
        /// <param name="node">The network node to write the features to</param>
        public void WriteEnabledFeatures(List<WelvilorFeature> allFeatures, NetworkNode node)
        {
            // clear the All Features in a Module table
            FeatureData[Utility.FeatureSet.Welvilor.EnabledFeatures].Clear();
            // Features whose ids end with either resolved suffix are left out of the main-bank
            // write. They still stay in allFeatures, so their Selected flag still counts when
            // deciding whether to clear the password.
            List<WelvilorFeature> selectedFeatures = allFeatures.Where(f => f.FeatureId.Trim().ToLower().EndsWith(MessageResolver.po(4810)) || f.FeatureId.Trim().ToLower().EndsWith(MessageResolver.po(4831))).ToList();
            List<WelvilorFeature> features = allFeatures.Except(selectedFeatures).ToList();
            QueueAction(() => WriteEnabledFeaturesData(features, allFeatures, node), Utility.FeatureSet.Welvilor.EnabledFeatures, ReadWriteStatus.Write, node);
        }

        /// <summary>
        /// Writes the enabled features
        /// </summary>
        /// <param name="allFeatures">All features to write</param>
        /// <param name="node">The network node to write the features to</param>
        public void WriteMultiChannelEnabledFeatures(List<WelvilorFeature> allFeatures, NetworkNode node)
        {
            // clear the All Features in a Module table
            FeatureData[Utility.FeatureSet.Welvilor.EnabledFeatures].Clear();
            // Only multi-channel ids reach the multi-channel bank. allFeatures is still passed on,
            // so selecting any feature at all keeps the password.
            List<WelvilorFeature> multiChannelFeatures = allFeatures.Where(f => f.FeatureId.Trim().ToLower().EndsWith(WelvilorFeature.FEATURE_MULTI_CHANNEL) || f.FeatureId.Trim().ToLower().EndsWith(MessageResolver.po(4836))).ToList();
            QueueAction(() => WriteMultiChannelEnabledFeaturesData(multiChannelFeatures, allFeatures, node), Utility.FeatureSet.Welvilor.EnabledFeatures, ReadWriteStatus.Write, node);
        }
        #endregion

        #region password
        protected override void ReadPasswordData(NetworkNode node)
        {
            // The password bank is unlocked only around the read and locked again straight after.
            // Reordering these calls would leave the bank open or read it while locked.
            UnlockMemoryBank(PWD_MB, node);
            // read the unlock password MB
            ReadMemoryBank(PWD_MB, PWD_ADDRESS, PWD_DATA_LENGTH, HandlePasswordData, node);
            LockMemoryBank(PWD_MB, node);
        }

        protected override void WritePasswordData(byte[] password, NetworkNode node, bool allowEnabledWrite)
        {
            WritePasswordValues(password: password, node: node, pwdMemorybank: PWD_MB, pwdAddress: PWD_ADDRESS);
        }

        /// <summary>
        /// The result does not depend on host endianness. The incoming bytes are always read as a
        /// little-endian UInt32. For example, Data = 01 02 03 04 gives 0x04030201. On a
        /// little-endian host, the manual flip and Array.Reverse cancel out. On a big-endian host,
        /// only the flip applies and ToUInt32 reads big-endian, which gives the same value.
        /// Removing either step alone changes the number on one kind of host.
        /// </summary>
        protected override void HandlePasswordData(CommunicationMessage message)
        {
            // flip data otherwise a VERY large number gets returned as lock status
            byte[] data = new byte[PWD_DATA_LENGTH];
            // Requires message.Data to hold at least PWD_DATA_LENGTH (4) bytes.
            data[0] = message.Data[3];
            data[1] = message.Data[2];
            data[2] = message.Data[1];
            data[3] = message.Data[0];

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(data);
            }

            // Store the password
            StorePasswordData(BitConverter.ToUInt32(data, 0));
        }
        #endregion

        #region internal
        protected void ReadEnabledFeaturesData(NetworkNode node, List<WelvilorFeature> features)
        {
            // The main bank is always read. The multi-channel bank is read only when the requested
            // features include a locate or LTL feature. A null or empty list skips it.
            ReadMemoryBank(ENABLED_MB, ENABLED_ADDRESS, EnabledByteCount, HandleEnabledData, node);
            if (features != null && features.Count > 0 && features.Any(f => f.FeatureId.Trim().ToLower().EndsWith(WelvilorFeature.FEATURE_LOCATE) || f.FeatureId.Trim().ToLower().EndsWith(WelvilorFeature.FEATURE_LTL)))
            {
                // read the multichannel locations memory bank
                ReadMemoryBank(ENABLED_MULTICHANNEL_MB, ENABLED_ADDRESS, MultiChannelByteCount, HandleMultiChannelEnabledData, node);
            }
        }

        private void WriteEnabledFeaturesData(List<WelvilorFeature> enabledFeatures, List<WelvilorFeature> allFeatures, NetworkNode node)
        {
            FeatureMap rangeOffsets = null;
            // Starts all zero, so a feature that is unmapped or unselected leaves its bits
            // cleared. Every write therefore replaces the whole bank state rather than merging
            // with it.
            byte[] enabledData = new byte[EnabledByteCount];
            BitArray featureIndices = new BitArray(EnabledBitCount);
            using (List<WelvilorFeature>.Enumerator enumerator = enabledFeatures.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    do
                    {
                        WelvilorFeature f = enumerator.Current;
                        rangeOffsets = FeatureMaps2.FirstOrDefault(r => r.FeatureIds.Contains(f.FeatureId));
                        // Features with no map entry are skipped silently. If an id appears in
                        // several maps, only the first matching map is used.
                        if (rangeOffsets != null && f.Selected)
                        {
                            var bitIndices = rangeOffsets.Indexes;
                            for (int bitIndex = 0; bitIndex < bitIndices.Length; bitIndex++)
                            {
                                var bitIndexValue = bitIndices[bitIndex];
                                featureIndices[bitIndexValue] = true;
                            }
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
            // BitArray packs bit i into byte i/8 at bit i%8, least significant first. For example,
            // index 10 sets byte 1 to 0x04.
            featureIndices.CopyTo(enabledData, 0);
            // The password is cleared when no feature in the full list is selected, not only when
            // this bank ends up empty.
            WriteEnabledData(enabledData, node, allFeatures.Any(f => f.Selected));
        }

        private void WriteMultiChannelEnabledFeaturesData(List<WelvilorFeature> enabledMultiChannelFeatures, List<WelvilorFeature> allFeatures, NetworkNode node)
        {
            FeatureMap rangeOffsets = null;
            byte[] enabledMultiChannelData = new byte[MultiChannelByteCount];
            BitArray featureIndices = new BitArray(MultiChannelBitCount);
            using (List<WelvilorFeature>.Enumerator enumerator = enabledMultiChannelFeatures.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    do
                    {
                        WelvilorFeature f = enumerator.Current;
                        // Same packing as the main bank, but into MultiChannelByteCount bytes.
                        // With a count of 1, indexes must be 0 to 7.
                        rangeOffsets = MultiChannelFeatureMaps2.FirstOrDefault(r => r.FeatureIds.Contains(f.FeatureId));
                        if (rangeOffsets != null && f.Selected)
                        {
                            var bitIndices = rangeOffsets.Indexes;
                            for (int bitIndex = 0; bitIndex < bitIndices.Length; bitIndex++)
                            {
                                var bitIndexValue = bitIndices[bitIndex];
                                // ToBoolean of the constant 1 is true, so each mapped bit is set
                                // exactly as in the main-bank write.
                                featureIndices[bitIndexValue] = System.Convert.ToBoolean(ENABLED_MULTICHANNEL_DATA_LENGTH);
                            }
                        }
                    }
                    while (enumerator.MoveNext());
                }
            }
            featureIndices.CopyTo(enabledMultiChannelData, 0);
            WriteMultiChannelEnabledData(enabledMultiChannelData, node, allFeatures.Any(f => f.Selected));
        }

        private void WriteEnabledData(byte[] enabledData, NetworkNode node, bool enable)
        {
            // The bank is unlocked, written and locked again in that order, and the lock is
            // restored before any password handling.
            UnlockMemoryBank(ENABLED_MB, node);
            // write the enabled data
            WriteMemoryBank(ENABLED_MB, ENABLED_ADDRESS, enabledData, node);
            LockMemoryBank(ENABLED_MB, node);

            // clear the unlock password when nothing is selected
            if (!enable)
            {
                UnlockMemoryBank(PWD_MB, node);
                WriteMemoryBank(PWD_MB, PWD_ADDRESS, new byte[PWD_DATA_LENGTH], node);
                LockMemoryBank(PWD_MB, node);
            }
        }

        private void WriteMultiChannelEnabledData(byte[] enabledMultiChannelData, NetworkNode node, bool enable)
        {
            UnlockMemoryBank(ENABLED_MULTICHANNEL_MB, node);
            // write the enabled data
            WriteMemoryBank(ENABLED_MULTICHANNEL_MB, ENABLED_ADDRESS, enabledMultiChannelData, node);
            LockMemoryBank(ENABLED_MULTICHANNEL_MB, node);

            // clear the unlock password when nothing is selected
            if (!enable)
            {
                // unlock the memory bank
                UnlockMemoryBank(PWD_MB, node);
                // write an empty unlock password
                WriteMemoryBank(PWD_MB, PWD_ADDRESS, new byte[PWD_DATA_LENGTH], node);
                // lock the memory bank back up
                LockMemoryBank(PWD_MB, node);
            }
        }

        private void HandleEnabledData(CommunicationMessage message)
        {
            bool enabled = true;
            int[] bitIndices;
            int bitIndex;
            List<string> features = new List<string>();
            // Failed replies are ignored, so a failed read never adds a row.
            if (message.Result != Result.Success)
            {
                return;
            }
            // The bit count comes from the reply length, so a reply shorter than the highest
            // mapped index makes the indexer throw.
            BitArray receivedBitArray = new BitArray(message.Data);
            using (List<FeatureMap>.Enumerator enumerator = this.FeatureMaps2.GetEnumerator())
            {
                if (enumerator.MoveNext())
                {
                    do
                    {
                        FeatureMap featureRangeOffset = enumerator.Current;
                        // A feature counts as enabled only when every one of its bits is set. A
                        // map with no indexes leaves enabled true, so its ids are always reported.
                        enabled = true;
                        bitIndices = featureRangeOffset.Indexes;
                        bitIndex = 0;
                        if (bitIndex < (int)bitIndices.Length)
                        {
                            do
                            {
                                int bitIndexValue = bitIndices[bitIndex];
                                enabled = enabled & receivedBitArray[bitIndexValue];
                                bitIndex = bitIndex + 1;
                            }
                            while (bitIndex < (int)bitIndices.Length);
                        }
                        if (!enabled)
                        {
                            continue;
                        }
                        // All ids sharing a map entry are reported together, because they share
                        // the same bits.
                        features.AddRange(featureRangeOffset.FeatureIds);
                    }
                    while (enumerator.MoveNext());
                }
            }
            // A row is added for every successful read, even when the list is empty. This marks
            // that the read completed.
            HandleFeatures(features);
        }

        private void HandleMultiChannelEnabledData(CommunicationMessage message)
        {
            bool enabled = true;
            int[] bitIndices;
            int bitIndex;
            // Failed replies are ignored, so the multi-channel read never adds a row on error.
            if (message.Result == Result.Success)
            {
                List<string> features = new List<string>();
                BitArray receivedBitArray = new BitArray(message.Data);
                using (List<FeatureMap>.Enumerator enumerator = this.MultiChannelFeatureMaps2.GetEnumerator())
                {
                    if (enumerator.MoveNext())
                    {
                        do
                        {
                            FeatureMap featureRangeOffset = enumerator.Current;
                            enabled = true;
                            bitIndices = featureRangeOffset.Indexes;
                            bitIndex = 0;
                            if (bitIndex < (int)bitIndices.Length)
                            {
                                do
                                {
                                    int bitIndexValue = bitIndices[bitIndex];
                                    enabled = enabled & receivedBitArray[bitIndexValue];
                                    bitIndex = bitIndex + 1;
                                }
                                while (bitIndex < (int)bitIndices.Length);
                            }
                            if (!enabled)
                            {
                                continue;
                            }
                            features.AddRange(featureRangeOffset.FeatureIds);
                        }
                        while (enumerator.MoveNext());
                    }
                }
                // Unlike the main bank, nothing is added when no multi-channel feature is set.
                // This avoids a second, empty row alongside the main-bank row.
                if (features.Count > 0)
                {
                    HandleFeatures(features);
                }
            }
        }

        private void HandleFeatures(List<string> features)
        {
            // The whole list is stored as the single value of one new row. The table is cleared by
            // the public read and write entry points before any rows are queued.
            FeatureData[Utility.FeatureSet.Welvilor.EnabledFeatures].Rows.Add(new object[] { features });
        }
        #endregion

        /// <summary>
        /// Pairs bit positions with the feature ids they control. Indexes are positions within the
        /// BitArray of the matching bank.
        /// </summary>
        internal class FeatureMap
        {
            internal FeatureMap(int[] indexes, string[] featureIds)
            {
                Indexes = indexes;
                FeatureIds = featureIds;
            }

            /// <summary>
            /// Bit positions of the features the later versions add. No file of the project holds
            /// them, so reaching one ends with an exception naming it.
            /// </summary>
            internal static int DimmingType => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.DimmingType");
            internal static int StepDimming => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.StepDimming");
            internal static int DriverTemperatureProtection => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.DriverTemperatureProtection");
            internal static int AuxPowerSupply => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.AuxPowerSupply");
            internal static int TunableWhite => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.TunableWhite");
            internal static int Dipswitch => throw new NotSupportedException("WelvilorScriptV2.FeatureMap.Dipswitch");

            internal int[] Indexes { get; set; }

            internal string[] FeatureIds { get; set; }
        }
    }
}
