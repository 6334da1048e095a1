namespace FeatureActiLume {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FeatureActiLume.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exactly {0} channels must be given..
        /// </summary>
        internal static string ActiLumeWiredScene_Channels_Number {
            get {
                return ResourceManager.GetString("ActiLumeWiredScene_Channels_Number", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Burn in.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_BurnIn {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_BurnIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calibrated setpoint.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_CalibratedSetpoint {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_CalibratedSetpoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IR channel.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_IrChannel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_IrChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_Mode {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_Mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Occupancy mode override.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_OccupancyModeOverride {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_OccupancyModeOverride", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Region.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_Region {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_Region", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Setpoint correction factor.
        /// </summary>
        internal static string ActiLumeWirelessGeneral_SetpointCorrectionFactor {
            get {
                return ResourceManager.GetString("ActiLumeWirelessGeneral_SetpointCorrectionFactor", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calibrated setpoint.
        /// </summary>
        internal static string ActiLumeWirelessMode_CalibratedSetpointLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_CalibratedSetpointLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Light hold timer.
        /// </summary>
        internal static string ActiLumeWirelessMode_LightHoldTimerLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_LightHoldTimerLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Light status.
        /// </summary>
        internal static string ActiLumeWirelessMode_LightStatusLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_LightStatusLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prolong background level.
        /// </summary>
        internal static string ActiLumeWirelessMode_ProlongBackgroundLevelLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_ProlongBackgroundLevelLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prolong time infinite.
        /// </summary>
        internal static string ActiLumeWirelessMode_ProlongTimeInfiniteLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_ProlongTimeInfiniteLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prolong timer.
        /// </summary>
        internal static string ActiLumeWirelessMode_ProlongTimerLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_ProlongTimerLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retention time.
        /// </summary>
        internal static string ActiLumeWirelessMode_RetentionTimeLabel {
            get {
                return ResourceManager.GetString("ActiLumeWirelessMode_RetentionTimeLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group based linking: schedule.
        /// </summary>
        internal static string ActiLume_GroupBasedLinkingValue1 {
            get {
                return ResourceManager.GetString("ActiLume_GroupBasedLinkingValue1", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group based linking: motion.
        /// </summary>
        internal static string ActiLume_GroupBasedLinkingValue2 {
            get {
                return ResourceManager.GetString("ActiLume_GroupBasedLinkingValue2", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        internal static string ActiLume_Mode {
            get {
                return ResourceManager.GetString("ActiLume_Mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode based linking.
        /// </summary>
        internal static string ActiLume_ModeBasedLinking {
            get {
                return ResourceManager.GetString("ActiLume_ModeBasedLinking", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Burn in.
        /// </summary>
        internal static string BurnIn {
            get {
                return ResourceManager.GetString("BurnIn", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calibrated setpoint.
        /// </summary>
        internal static string CalibratedSetpoint {
            get {
                return ResourceManager.GetString("CalibratedSetpoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Calibrated setpoint.
        /// </summary>
        internal static string CalibratedSetpointMemberName {
            get {
                return ResourceManager.GetString("CalibratedSetpointMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group.
        /// </summary>
        internal static string Common_Group {
            get {
                return ResourceManager.GetString("Common_Group", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group based linking.
        /// </summary>
        internal static string Common_GroupBasedLinking {
            get {
                return ResourceManager.GetString("Common_GroupBasedLinking", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group configuration.
        /// </summary>
        internal static string Common_GroupConfiguration {
            get {
                return ResourceManager.GetString("Common_GroupConfiguration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Configuration.
        /// </summary>
        internal static string ConfigurationMemberName {
            get {
                return ResourceManager.GetString("ConfigurationMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DALI occupancy reporting.
        /// </summary>
        internal static string DaliOccReportMemberName {
            get {
                return ResourceManager.GetString("DaliOccReportMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Fade time.
        /// </summary>
        internal static string FadeTime {
            get {
                return ResourceManager.GetString("FadeTime", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IR channel.
        /// </summary>
        internal static string IrChannel {
            get {
                return ResourceManager.GetString("IrChannel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IR channel.
        /// </summary>
        internal static string IrchannelMemberName {
            get {
                return ResourceManager.GetString("IrchannelMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Local daylight sensing.
        /// </summary>
        internal static string LocaldaylightsensingMemberName {
            get {
                return ResourceManager.GetString("LocaldaylightsensingMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Local presence sensing.
        /// </summary>
        internal static string LocalpresencesensingMemberName {
            get {
                return ResourceManager.GetString("LocalpresencesensingMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        internal static string Mode {
            get {
                return ResourceManager.GetString("Mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode.
        /// </summary>
        internal static string ModeMemberName {
            get {
                return ResourceManager.GetString("ModeMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Night mode background level.
        /// </summary>
        internal static string NightModeBackgroundLevelMemberName {
            get {
                return ResourceManager.GetString("NightModeBackgroundLevelMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Night mode hold time.
        /// </summary>
        internal static string NightModeHoldTimeMemberName {
            get {
                return ResourceManager.GetString("NightModeHoldTimeMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Night mode prolong time.
        /// </summary>
        internal static string NightModeProlongTimeMemberName {
            get {
                return ResourceManager.GetString("NightModeProlongTimeMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The view model is not of the expected ActiLume type..
        /// </summary>
        internal static string NotCorrectModelType {
            get {
                return ResourceManager.GetString("NotCorrectModelType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Occupancy sharing.
        /// </summary>
        internal static string OccsharingMemberName {
            get {
                return ResourceManager.GetString("OccsharingMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Occupancy sharing.
        /// </summary>
        internal static string OccupancySharing {
            get {
                return ResourceManager.GetString("OccupancySharing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exactly {0} groups must be given..
        /// </summary>
        internal static string PROVIDE_EXACTLY_GROUP_DATA {
            get {
                return ResourceManager.GetString("PROVIDE_EXACTLY_GROUP_DATA", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Presence sensor sensitivity.
        /// </summary>
        internal static string PresenceSensorSensitivityMemberName {
            get {
                return ResourceManager.GetString("PresenceSensorSensitivityMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Region.
        /// </summary>
        internal static string Region {
            get {
                return ResourceManager.GetString("Region", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Region.
        /// </summary>
        internal static string RegionMemberName {
            get {
                return ResourceManager.GetString("RegionMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exactly {0} channels must be given..
        /// </summary>
        internal static string Script_ChannelNumberNotCorrect {
            get {
                return ResourceManager.GetString("Script_ChannelNumberNotCorrect", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send HVAC messages.
        /// </summary>
        internal static string SendHvacMessages {
            get {
                return ResourceManager.GetString("SendHvacMessages", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Send HVAC messages.
        /// </summary>
        internal static string SendHvacMessagesMemberName {
            get {
                return ResourceManager.GetString("SendHvacMessagesMemberName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No unit is connected..
        /// </summary>
        internal static string UnitNull {
            get {
                return ResourceManager.GetString("UnitNull", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must be 0..
        /// </summary>
        internal static string ValueMustBeEqual0 {
            get {
                return ResourceManager.GetString("ValueMustBeEqual0", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The value must be 15 minutes or more..
        /// </summary>
        internal static string ValueMustBeGreaterThanOrEqual15 {
            get {
                return ResourceManager.GetString("ValueMustBeGreaterThanOrEqual15", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Walk test.
        /// </summary>
        internal static string WalkTest {
            get {
                return ResourceManager.GetString("WalkTest", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The wrong number of group based linking values was given..
        /// </summary>
        internal static string avp {
            get {
                return ResourceManager.GetString("avp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exactly {0} group values must be given..
        /// </summary>
        internal static string avt {
            get {
                return ResourceManager.GetString("avt", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Exactly {0} mode based linking values must be given..
        /// </summary>
        internal static string avw {
            get {
                return ResourceManager.GetString("avw", resourceCulture);
            }
        }
        /// <summary>
        ///   Looks up a localized string similar to Background level.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Background_Level_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Background_Level_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Hold timer.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Capture_Hold_Timer_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Capture_Hold_Timer_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prolong time infinite.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Capture_Prolong_Infinite_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Capture_Prolong_Infinite_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prolong timer.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Capture_Prolong_Timer_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Capture_Prolong_Timer_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Daylight regulation cutoff.
        /// </summary>
        internal static string ViewModel_LIV_Caption_DRCutoff_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_DRCutoff_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Daylight regulation calibrated setpoint.
        /// </summary>
        internal static string ViewModel_LIV_Caption_DR_Calibrated_Setpoint_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_DR_Calibrated_Setpoint_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Dwell time.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Dwell_Time_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Dwell_Time_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grace fading.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Grace_Fading_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Grace_Fading_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grace timer.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Grace_Timer_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Grace_Timer_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Light status.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Light_Status_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Light_Status_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Retention time.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Retention_Time_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Retention_Time_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Smart timer.
        /// </summary>
        internal static string ViewModel_LIV_Caption_Smart_Timer_Mode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Caption_Smart_Timer_Mode_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group based linking.
        /// </summary>
        internal static string ViewModel_LIV_Configuration_Group {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Configuration_Group", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode based linking.
        /// </summary>
        internal static string ViewModel_LIV_Configuration_Mode {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Configuration_Mode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Mode {0}.
        /// </summary>
        internal static string ViewModel_LIV_Configuration_ModeX {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Configuration_ModeX", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Motion.
        /// </summary>
        internal static string ViewModel_LIV_Configuration_Motion_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Configuration_Motion_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Schedule.
        /// </summary>
        internal static string ViewModel_LIV_Configuration_Schedule_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Configuration_Schedule_X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group data.
        /// </summary>
        internal static string ViewModel_LIV_Group_Data {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Group_Data", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Group {0}.
        /// </summary>
        internal static string ViewModel_LIV_Group_ForMode_X {
            get {
                return ResourceManager.GetString("ViewModel_LIV_Group_ForMode_X", resourceCulture);
            }
        }
    }
}
