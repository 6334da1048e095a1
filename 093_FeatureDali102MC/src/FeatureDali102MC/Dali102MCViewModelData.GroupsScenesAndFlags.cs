/*
 * Exposes per-group and per-scene values for four channels as properties, along with a set of
 * boolean flags. The GearGroupN_k booleans have no storage of their own. Each getter and setter
 * passes the value of ConfigValues.oi for that group to a helper pair:
 * IsGroupActive/SetGroupActive for unsuffixed names, and IsGroup2Active through IsGroup4Active
 * with their setters for _2 to _4. The Scene and GearGroups properties fetch typed Parameter
 * objects from the Parameters collection, using Dali102MC keys with one key per scene or group set
 * and per channel suffix _MC_1 to _MC_4. The Is…_MC_n flags are plain auto-properties whose values
 * are set and read by other code.
 */
using FeatureGenerics.ViewModel;
using Utility;
using static Utility.FeatureSet;

namespace FeatureDali102MC
{
    public partial class Dali102MCViewModelData : FeatureViewModel
	{
		#region Generic Group Properties

		/// <summary>
		/// Group 8 uses the fourth helper pair, and both accessors pass ConfigValues.oi(10). Across
		/// this region the argument is always the group number plus two: GearGroup8_4 uses 10 and
		/// GearGroup15_4 uses 17. Changing the argument in only one accessor would make the
		/// property read one index and write another.
		/// </summary>
		public bool GearGroup8_4
        {
            get { return IsGroup4Active(ConfigValues.oi(10)); }
            // The setter stores nothing itself, and its only effect is whatever SetGroup4Active
            // does with value and the index. The next read comes from IsGroup4Active, not from a
            // field set here.
            set
            {
                SetGroup4Active(value, ConfigValues.oi(10));
            }
        }
        /// <summary>
        /// Unsuffixed names use the IsGroupActive/SetGroupActive pair. Group 9 maps to
        /// ConfigValues.oi(11), the same argument its _2, _3 and _4 variants pass to their own
        /// helper pairs.
        /// </summary>
        public bool GearGroup9
        {
            get { return IsGroupActive(ConfigValues.oi(11)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(11));
            }
        }
        /// <summary>
        /// The _2 suffix selects the IsGroup2Active/SetGroup2Active pair but keeps group 9's index
        /// of 11. The suffix chooses the helper and the group number chooses the argument.
        /// </summary>
        public bool GearGroup9_2
        {
            get { return IsGroup2Active(ConfigValues.oi(11)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(11));
            }
        }
        /// <summary>
        /// Same pattern with the third helper pair, still index 11.
        /// </summary>
        public bool GearGroup9_3
        {
            get { return IsGroup3Active(ConfigValues.oi(11)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(11));
            }
        }
        /// <summary>
        /// Fourth helper pair for group 9. Together with GearGroup8_4 above, the _4 variants cover
        /// indexes 10 through 17 without a gap.
        /// </summary>
        public bool GearGroup9_4
        {
            get { return IsGroup4Active(ConfigValues.oi(11)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(11));
            }
        }
        /// <summary>
        /// Group 10 maps to ConfigValues.oi(12). The four properties for one group always pass
        /// identical arguments and differ only in which helper pair they call.
        /// </summary>
        public bool GearGroup10
        {
            get { return IsGroupActive(ConfigValues.oi(12)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(12));
            }
        }
        public bool GearGroup10_2
        {
            get { return IsGroup2Active(ConfigValues.oi(12)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(12));
            }
        }
        public bool GearGroup10_3
        {
            get { return IsGroup3Active(ConfigValues.oi(12)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(12));
            }
        }
        public bool GearGroup10_4
        {
            get { return IsGroup4Active(ConfigValues.oi(12)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(12));
            }
        }
        /// <summary>
        /// Group 11 uses index 13 (11 + 2) in all four of its properties.
        /// </summary>
        public bool GearGroup11
        {
            get { return IsGroupActive(ConfigValues.oi(13)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(13));
            }
        }
        public bool GearGroup11_2
        {
            get { return IsGroup2Active(ConfigValues.oi(13)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(13));
            }
        }
        public bool GearGroup11_3
        {
            get { return IsGroup3Active(ConfigValues.oi(13)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(13));
            }
        }
        public bool GearGroup11_4
        {
            get { return IsGroup4Active(ConfigValues.oi(13)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(13));
            }
        }
        /// <summary>
        /// Group 12 uses index 14 in all four of its properties. Adding a group here means keeping
        /// the same plus-two offset in both accessors of every suffix.
        /// </summary>
        public bool GearGroup12
        {
            get { return IsGroupActive(ConfigValues.oi(14)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(14));
            }
        }
        public bool GearGroup12_2
        {
            get { return IsGroup2Active(ConfigValues.oi(14)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(14));
            }
        }
        public bool GearGroup12_3
        {
            get { return IsGroup3Active(ConfigValues.oi(14)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(14));
            }
        }
        public bool GearGroup12_4
        {
            get { return IsGroup4Active(ConfigValues.oi(14)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(14));
            }
        }
        /// <summary>
        /// Group 13 maps to index 15 for every suffix.
        /// </summary>
        public bool GearGroup13
        {
            get { return IsGroupActive(ConfigValues.oi(15)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(15));
            }
        }
        public bool GearGroup13_2
        {
            get { return IsGroup2Active(ConfigValues.oi(15)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(15));
            }
        }
        public bool GearGroup13_3
        {
            get { return IsGroup3Active(ConfigValues.oi(15)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(15));
            }
        }
        public bool GearGroup13_4
        {
            get { return IsGroup4Active(ConfigValues.oi(15)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(15));
            }
        }
        /// <summary>
        /// Group 14 maps to index 16 for every suffix.
        /// </summary>
        public bool GearGroup14
        {
            get { return IsGroupActive(ConfigValues.oi(16)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(16));
            }
        }
        public bool GearGroup14_2
        {
            get { return IsGroup2Active(ConfigValues.oi(16)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(16));
            }
        }
        public bool GearGroup14_3
        {
            get { return IsGroup3Active(ConfigValues.oi(16)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(16));
            }
        }
        public bool GearGroup14_4
        {
            get { return IsGroup4Active(ConfigValues.oi(16)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(16));
            }
        }
        /// <summary>
        /// Group 15 maps to index 17, the highest index this file passes to ConfigValues.oi.
        /// </summary>
        public bool GearGroup15
        {
            get { return IsGroupActive(ConfigValues.oi(17)); }
            set
            {
                SetGroupActive(value, ConfigValues.oi(17));
            }
        }
        public bool GearGroup15_2
        {
            get { return IsGroup2Active(ConfigValues.oi(17)); }
            set
            {
                SetGroup2Active(value, ConfigValues.oi(17));
            }
        }
        public bool GearGroup15_3
        {
            get { return IsGroup3Active(ConfigValues.oi(17)); }
            set
            {
                SetGroup3Active(value, ConfigValues.oi(17));
            }
        }
        /// <summary>
        /// Last group property. Like every entry above, it delegates in both directions, so the
        /// helper pair alone decides what true and false mean for index 17.
        /// </summary>
        public bool GearGroup15_4
        {
            get { return IsGroup4Active(ConfigValues.oi(17)); }
            set
            {
                SetGroup4Active(value, ConfigValues.oi(17));
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads Status through the GearGroups property, which does a fresh Parameters lookup and
        /// cast on every access. Nothing is cached, so the result reflects whatever object is
        /// currently stored under GearGroups_MC_1.
        /// </summary>
        public ParameterStatus GearGroupsStatus
		{
			get { return GearGroups.Status; }
		}
		/// <summary>
		/// Message companion to GearGroupsStatus, taken from the same Parameter object.
		/// </summary>
		public string GearGroupsStatusMessage
		{
			get { return GearGroups.StatusMessage; }
		}

		/// <summary>
		/// The numeric suffix on the status names is the channel. GearGroupsStatus2 and
		/// GearGroupsStatusMessage2 read GearGroups2, which is keyed by GearGroups_MC_2.
		/// </summary>
		public ParameterStatus GearGroupsStatus2
		{
			get { return GearGroups2.Status; }
		}
		public string GearGroupsStatusMessage2
		{
			get { return GearGroups2.StatusMessage; }
		}

		/// <summary>
		/// Channel 3, read through GearGroups3.
		/// </summary>
		public ParameterStatus GearGroupsStatus3
		{
			get { return GearGroups3.Status; }
		}
		public string GearGroupsStatusMessage3
		{
			get { return GearGroups3.StatusMessage; }
		}

		/// <summary>
		/// Channel 4, read through GearGroups4. If the lookup yields null, the explicit cast also
		/// gives null, and the member access here then throws NullReferenceException.
		/// </summary>
		public ParameterStatus GearGroupsStatus4
		{
			get { return GearGroups4.Status; }
		}
		public string GearGroupsStatusMessage4
		{
			get { return GearGroups4.StatusMessage; }
		}

		/// <summary>
		/// The scene properties form a 16-by-4 grid: the scene number 0 to 15 picks the key name
		/// and the suffix picks the channel. An unsuffixed name stands for channel 1, so Scene0
		/// reads Parameters[Dali102MC.Scene0_MC_1]. Each access repeats the lookup and the cast,
		/// and an entry of another type makes the cast throw InvalidCastException.
		/// </summary>
		public Parameter<byte> Scene0
        {
            get { return (Parameter<byte>)Parameters[Dali102MC.Scene0_MC_1]; }
		}
		/// <summary>
		/// Suffix _2 maps to the _MC_2 key, and _3 and _4 follow the same rule.
		/// </summary>
		public Parameter<byte> Scene0_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene0_MC_2]; }
		}
		public Parameter<byte> Scene0_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene0_MC_3]; }
		}
		public Parameter<byte> Scene0_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene0_MC_4]; }
		}

		/// <summary>
		/// Scene 1 repeats the layout of scene 0, so Scene1_3 resolves to Scene1_MC_3.
		/// </summary>
		public Parameter<byte> Scene1
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene1_MC_1]; }
		}
		public Parameter<byte> Scene1_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene1_MC_2]; }
		}
		public Parameter<byte> Scene1_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene1_MC_3]; }
		}
		public Parameter<byte> Scene1_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene1_MC_4]; }
		}

		public Parameter<byte> Scene2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene2_MC_1]; }
		}
		public Parameter<byte> Scene2_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene2_MC_2]; }
		}
		public Parameter<byte> Scene2_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene2_MC_3]; }
		}
		public Parameter<byte> Scene2_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene2_MC_4]; }
		}

		/// <summary>
		/// Only a getter exists, so the object stored in Parameters cannot be replaced through this
		/// property.
		/// </summary>
		public Parameter<byte> Scene3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene3_MC_1]; }
		}
		public Parameter<byte> Scene3_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene3_MC_2]; }
		}
		public Parameter<byte> Scene3_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene3_MC_3]; }
		}
		public Parameter<byte> Scene3_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene3_MC_4]; }
		}

		public Parameter<byte> Scene4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene4_MC_1]; }
		}
		public Parameter<byte> Scene4_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene4_MC_2]; }
		}
		public Parameter<byte> Scene4_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene4_MC_3]; }
		}
		public Parameter<byte> Scene4_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene4_MC_4]; }
		}

		public Parameter<byte> Scene5
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene5_MC_1]; }
		}
		public Parameter<byte> Scene5_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene5_MC_2]; }
		}
		public Parameter<byte> Scene5_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene5_MC_3]; }
		}
		public Parameter<byte> Scene5_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene5_MC_4]; }
		}

		public Parameter<byte> Scene6
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene6_MC_1]; }
		}
		public Parameter<byte> Scene6_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene6_MC_2]; }
		}
		public Parameter<byte> Scene6_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene6_MC_3]; }
		}
		public Parameter<byte> Scene6_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene6_MC_4]; }
		}

		/// <summary>
		/// Worked example: Scene7_4 reads the entry under Dali102MC.Scene7_MC_4 and returns it cast
		/// to Parameter&lt;byte&gt;.
		/// </summary>
		public Parameter<byte> Scene7
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene7_MC_1]; }
		}
		public Parameter<byte> Scene7_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene7_MC_2]; }
		}
		public Parameter<byte> Scene7_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene7_MC_3]; }
		}
		public Parameter<byte> Scene7_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene7_MC_4]; }
		}

		public Parameter<byte> Scene8
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene8_MC_1]; }
		}
		public Parameter<byte> Scene8_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene8_MC_2]; }
		}
		public Parameter<byte> Scene8_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene8_MC_3]; }
		}
		public Parameter<byte> Scene8_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene8_MC_4]; }
		}

		public Parameter<byte> Scene9
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene9_MC_1]; }
		}
		public Parameter<byte> Scene9_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene9_MC_2]; }
		}
		public Parameter<byte> Scene9_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene9_MC_3]; }
		}
		public Parameter<byte> Scene9_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene9_MC_4]; }
		}

		/// <summary>
		/// Two-digit scenes keep the same pattern; for example, Scene10_2 maps to Scene10_MC_2.
		/// </summary>
		public Parameter<byte> Scene10
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene10_MC_1]; }
		}
		public Parameter<byte> Scene10_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene10_MC_2]; }
		}
		public Parameter<byte> Scene10_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene10_MC_3]; }
		}
		public Parameter<byte> Scene10_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene10_MC_4]; }
		}

		public Parameter<byte> Scene11
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene11_MC_1]; }
		}
		public Parameter<byte> Scene11_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene11_MC_2]; }
		}
		public Parameter<byte> Scene11_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene11_MC_3]; }
		}
		public Parameter<byte> Scene11_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene11_MC_4]; }
		}

		public Parameter<byte> Scene12
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene12_MC_1]; }
		}
		public Parameter<byte> Scene12_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene12_MC_2]; }
		}
		public Parameter<byte> Scene12_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene12_MC_3]; }
		}
		public Parameter<byte> Scene12_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene12_MC_4]; }
		}

		public Parameter<byte> Scene13
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene13_MC_1]; }
		}
		public Parameter<byte> Scene13_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene13_MC_2]; }
		}
		public Parameter<byte> Scene13_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene13_MC_3]; }
		}
		public Parameter<byte> Scene13_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene13_MC_4]; }
		}

		public Parameter<byte> Scene14
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene14_MC_1]; }
		}
		public Parameter<byte> Scene14_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene14_MC_2]; }
		}
		public Parameter<byte> Scene14_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene14_MC_3]; }
		}
		public Parameter<byte> Scene14_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene14_MC_4]; }
		}

		/// <summary>
		/// Scene 15 is the last row of the grid.
		/// </summary>
		public Parameter<byte> Scene15
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene15_MC_1]; }
		}
		public Parameter<byte> Scene15_2
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene15_MC_2]; }
		}
		public Parameter<byte> Scene15_3
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene15_MC_3]; }
		}
		/// <summary>
		/// Last scene accessor: channel 4 of scene 15, key Scene15_MC_4.
		/// </summary>
		public Parameter<byte> Scene15_4
		{
			get { return (Parameter<byte>)Parameters[Dali102MC.Scene15_MC_4]; }
		}

		/// <summary>
		/// Group parameter for channel 1. It is typed ushort, unlike the byte scenes, and the
		/// status and message properties above read through it and its three siblings.
		/// </summary>
		public Parameter<ushort> GearGroups
		{
			get { return (Parameter<ushort>)Parameters[Dali102MC.GearGroups_MC_1]; }
		}
		/// <summary>
		/// Channel 2, keyed by GearGroups_MC_2.
		/// </summary>
		public Parameter<ushort> GearGroups2
		{
			get { return (Parameter<ushort>)Parameters[Dali102MC.GearGroups_MC_2]; }
		}
		public Parameter<ushort> GearGroups3
		{
			get { return (Parameter<ushort>)Parameters[Dali102MC.GearGroups_MC_3]; }
		}
		/// <summary>
		/// Channel 4, keyed by GearGroups_MC_4. The four keys line up one-to-one with the four
		/// status and message pairs above.
		/// </summary>
		public Parameter<ushort> GearGroups4
		{
			get { return (Parameter<ushort>)Parameters[Dali102MC.GearGroups_MC_4]; }
		}

		/// <summary>
		/// Plain auto-property with no logic or change notification in its accessors. It starts
		/// false and changes only when other code assigns it.
		/// </summary>
		public bool IsReadingDuringPartialWrite { get; set; }

		/// <summary>
		/// Follows the same storage rules as IsReadingDuringPartialWrite. This file never sets or
		/// reads either flag, so their meaning depends on the code that does.
		/// </summary>
		public bool IsPartialWrite { get; set; }

		/// <summary>
		/// Per-channel flags whose _MC_n suffix uses the same channel numbering, 1 to 4, as the
		/// Parameters keys. Like every flag below, they are independent auto-properties, and
		/// setting one changes no Parameter.
		/// </summary>
		public bool IsPowerOnLevel_MC_1 { get; set; }
		public bool IsPowerOnLevel_MC_2 { get; set; }
		public bool IsPowerOnLevel_MC_3 { get; set; }
		public bool IsPowerOnLevel_MC_4 { get; set; }

		/// <summary>
		/// One flag per channel, each defaulting to false.
		/// </summary>
		public bool IsSystemFailureLevel_MC_1 { get; set; }
		public bool IsSystemFailureLevel_MC_2 { get; set; }
		public bool IsSystemFailureLevel_MC_3 { get; set; }
		public bool IsSystemFailureLevel_MC_4 { get; set; }

		public bool IsMinLevel_MC_1 { get; set; }
		public bool IsMinLevel_MC_2 { get; set; }
		public bool IsMinLevel_MC_3 { get; set; }
		public bool IsMinLevel_MC_4 { get; set; }

		/// <summary>
		/// Min and max flags are separate, so both can be true for the same channel at once.
		/// Nothing here enforces any relation between them.
		/// </summary>
		public bool IsMaxLevel_MC_1 { get; set; }
		public bool IsMaxLevel_MC_2 { get; set; }
		public bool IsMaxLevel_MC_3 { get; set; }
		public bool IsMaxLevel_MC_4 { get; set; }

		/// <summary>
		/// From here the flags are grouped by channel rather than by setting. Channel 1 gets fade,
		/// address, mode, group and sixteen scene flags, and the same block then repeats for
		/// channels 2, 3 and 4.
		/// </summary>
		public bool IsFadeRate_MC_1 { get; set; }
		public bool IsFadeTime_MC_1 { get; set; }
		public bool IsExtendedFadeTimeBase_MC_1 { get; set; }
		public bool IsExtendedFadeTimeMultiplier_MC_1 { get; set; }

		/// <summary>
		/// Address, mode and group flags for channel 1. IsGearGroups_MC_1 shares its channel with
		/// the GearGroups parameter but has no link to it in code.
		/// </summary>
		public bool IsShortAddress_MC_1 { get; set; }
		public bool IsOperatingMode_MC_1 { get; set; }
		public bool IsGearGroups_MC_1 { get; set; }

		/// <summary>
		/// One flag per scene from 0 to 15, matching the scene numbers of the Scene properties for
		/// the same channel.
		/// </summary>
		public bool IsScene0_MC_1 { get; set; }
		public bool IsScene1_MC_1 { get; set; }
		public bool IsScene2_MC_1 { get; set; }
		public bool IsScene3_MC_1 { get; set; }
		public bool IsScene4_MC_1 { get; set; }
		public bool IsScene5_MC_1 { get; set; }
		public bool IsScene6_MC_1 { get; set; }
		public bool IsScene7_MC_1 { get; set; }
		public bool IsScene8_MC_1 { get; set; }
		public bool IsScene9_MC_1 { get; set; }
		public bool IsScene10_MC_1 { get; set; }
		public bool IsScene11_MC_1 { get; set; }
		public bool IsScene12_MC_1 { get; set; }
		public bool IsScene13_MC_1 { get; set; }
		public bool IsScene14_MC_1 { get; set; }
		public bool IsScene15_MC_1 { get; set; }

		/// <summary>
		/// Channel 2 block, in the same order as channel 1.
		/// </summary>
		public bool IsFadeRate_MC_2 { get; set; }
		public bool IsFadeTime_MC_2 { get; set; }
		public bool IsExtendedFadeTimeBase_MC_2 { get; set; }
		public bool IsExtendedFadeTimeMultiplier_MC_2 { get; set; }

		public bool IsShortAddress_MC_2 { get; set; }
		public bool IsOperatingMode_MC_2 { get; set; }
		public bool IsGearGroups_MC_2 { get; set; }

		public bool IsScene0_MC_2 { get; set; }
		public bool IsScene1_MC_2 { get; set; }
		public bool IsScene2_MC_2 { get; set; }
		public bool IsScene3_MC_2 { get; set; }
		public bool IsScene4_MC_2 { get; set; }
		public bool IsScene5_MC_2 { get; set; }
		public bool IsScene6_MC_2 { get; set; }
		public bool IsScene7_MC_2 { get; set; }
		public bool IsScene8_MC_2 { get; set; }
		public bool IsScene9_MC_2 { get; set; }
		public bool IsScene10_MC_2 { get; set; }
		public bool IsScene11_MC_2 { get; set; }
		public bool IsScene12_MC_2 { get; set; }
		public bool IsScene13_MC_2 { get; set; }
		public bool IsScene14_MC_2 { get; set; }
		public bool IsScene15_MC_2 { get; set; }

		/// <summary>
		/// Channel 3 block, in the same order as channel 1.
		/// </summary>
		public bool IsFadeRate_MC_3 { get; set; }
		public bool IsFadeTime_MC_3 { get; set; }
		public bool IsExtendedFadeTimeBase_MC_3 { get; set; }
		public bool IsExtendedFadeTimeMultiplier_MC_3 { get; set; }

		public bool IsShortAddress_MC_3 { get; set; }
		public bool IsOperatingMode_MC_3 { get; set; }
		public bool IsGearGroups_MC_3 { get; set; }

		public bool IsScene0_MC_3 { get; set; }
		public bool IsScene1_MC_3 { get; set; }
		public bool IsScene2_MC_3 { get; set; }
		public bool IsScene3_MC_3 { get; set; }
		public bool IsScene4_MC_3 { get; set; }
		public bool IsScene5_MC_3 { get; set; }
		public bool IsScene6_MC_3 { get; set; }
		public bool IsScene7_MC_3 { get; set; }
		public bool IsScene8_MC_3 { get; set; }
		public bool IsScene9_MC_3 { get; set; }
		public bool IsScene10_MC_3 { get; set; }
		public bool IsScene11_MC_3 { get; set; }
		public bool IsScene12_MC_3 { get; set; }
		public bool IsScene13_MC_3 { get; set; }
		public bool IsScene14_MC_3 { get; set; }
		public bool IsScene15_MC_3 { get; set; }

		/// <summary>
		/// Channel 4 block, the last of the four.
		/// </summary>
		public bool IsFadeRate_MC_4 { get; set; }
		public bool IsFadeTime_MC_4 { get; set; }
		public bool IsExtendedFadeTimeBase_MC_4 { get; set; }
		public bool IsExtendedFadeTimeMultiplier_MC_4 { get; set; }

		public bool IsShortAddress_MC_4 { get; set; }
		public bool IsOperatingMode_MC_4 { get; set; }
		public bool IsGearGroups_MC_4 { get; set; }

		public bool IsScene0_MC_4 { get; set; }
		public bool IsScene1_MC_4 { get; set; }
		public bool IsScene2_MC_4 { get; set; }
		public bool IsScene3_MC_4 { get; set; }
		public bool IsScene4_MC_4 { get; set; }
		public bool IsScene5_MC_4 { get; set; }
		public bool IsScene6_MC_4 { get; set; }
		public bool IsScene7_MC_4 { get; set; }
		public bool IsScene8_MC_4 { get; set; }
		public bool IsScene9_MC_4 { get; set; }
		public bool IsScene10_MC_4 { get; set; }
		public bool IsScene11_MC_4 { get; set; }
		public bool IsScene12_MC_4 { get; set; }
		public bool IsScene13_MC_4 { get; set; }
		public bool IsScene14_MC_4 { get; set; }
		/// <summary>
		/// Final scene flag. With sixteen scene flags per channel across four blocks, there are 64
		/// in all.
		/// </summary>
		public bool IsScene15_MC_4 { get; set; }

		#endregion
	}
}
