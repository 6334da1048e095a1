/*
 * Supplies a feature identifier and names from Resources, literal keys for the cool and warm
 * channel settings, colour-temperature values, duty cycles and offsets, and label methods for most
 * of those keys. The class holds no fields: each getter returns a constant literal or resource
 * text, so members can be read in any order and any instance gives the same answers. One property
 * overrides a BaseFeatures member to join the short name with a resource string.
 */
namespace Utility
{

    public class TunableWhiteFeatures : BaseFeatures, IFeatures
    {
        public string FeatureId
        {
            get { return Resources.TunableWhiteFeatureId; }
        }

        public string LongName
        {
            get { return Resources.TunableWhiteFeature_LongName; }
        }

        public string ShortName
        {
            get { return Resources.TunableWhiteFeature_ShortName; }
        }
        
        /// <summary>
        /// Builds its text on each read by appending Resources.ConfigurationMethod_ShortName
        /// directly to ShortName with no separator; if ShortName were "A" and the resource "B", the
        /// result would be "AB". Because it overrides a BaseFeatures member, code holding this
        /// object as BaseFeatures also receives the joined text.
        /// </summary>
        public override string WelvilorExtendedShortName
        {
            get { return ShortName + Resources.ConfigurationMethod_ShortName; }
        }

        /// <summary>
        /// Configuration Method
        /// </summary>
        public string ConfigurationMethod
        {
            // The ConfigurationMethod key sits outside the Parameters region but is a literal like
            // the rest, and its label is the first of the methods below.
            get { return "ConfigurationMethod"; }
        }
        #region Parameters
        /// <summary>
        /// X-Coordinate (Cool)
        /// </summary>
        public string CoolX
        {
            // Cool and warm settings come in mirrored pairs, such as CoolX with WarmX and CoolY
            // with WarmY, down to the rated current. Each key returns its own property name.
            get { return "CoolX"; }
        }
        /// <summary>
        /// Y-Coordinate (Cool)
        /// </summary>
        public string CoolY
        {
            get { return "CoolY"; }
        }

        /// <summary>
        /// Physical Coolest (Cct)
        /// </summary>
        public string TcPhysicalCoolest
        {
            // The Tc prefix here is literal text in the key, giving "TcPhysicalCoolest". CoolTc
            // further down puts Tc last, so the two are different strings.
            get { return "TcPhysicalCoolest"; }
        }

        /// <summary>
        /// Cool Rated Lm
        /// </summary>
        public string CoolRatedLm
        {
            get { return "CoolRatedLm"; }
        }

        /// <summary>
        /// Cool Rated Current
        /// </summary>
        public string CoolRatedCurrent
        {
            get { return "CoolRatedCurrent"; }
        }

        /// <summary>
        /// X-Coordinate (Warm)
        /// </summary>
        public string WarmX
        {
            get { return "WarmX"; }
        }
        /// <summary>
        /// Y-Coordinate (Warm)
        /// </summary>
        public string WarmY
        {
            get { return "WarmY"; }
        }

        /// <summary>
        /// Physical Warmest (Cct)
        /// </summary>
        public string TcPhysicalWarmest
        {
            get { return "TcPhysicalWarmest"; }
        }

        /// <summary>
        /// Warm Rated Lm
        /// </summary>
        public string WarmRatedLm
        {
            get { return "WarmRatedLm"; }
        }

        /// <summary>
        /// Warm Rated Current
        /// </summary>
        public string WarmRatedCurrent
        {
            get { return "WarmRatedCurrent"; }
        }

        /// <summary>
        /// Light Output Over Tc
        /// </summary>
        public string LightOutputOverTc
        {
            get { return "LightOutputOverTc"; }
        }

        /// <summary>
        /// PowerOn Tc
        /// </summary>
        public string PowerOnTc
        {
            get { return "PowerOnTc"; }
        }

        /// <summary>
        /// Cool AOC
        /// </summary>
        public string CoolAOC
        {
            // CoolAOC and WarmAOC spell AOC in capitals, whereas CoolLedAoc and WarmLedAoc use
            // "Aoc". A case-sensitive comparison treats these as unrelated keys.
            get { return "CoolAOC"; }
        }

        /// <summary>
        /// Warm AOC
        /// </summary>
        public string WarmAOC
        {
            get { return "WarmAOC"; }
        }

        /// <summary>
        /// Duty Cycles
        /// </summary>
        public string DutyCycles
        {
            // DutyCycles and DutyCycle differ only by the final s; they are separate keys with
            // separate labels.
            get { return "DutyCycles"; }
        }

        /// <summary>
        /// Duty Cycle
        /// </summary>
        public string DutyCycle
        {
            get { return "DutyCycle"; }
        }

        /// <summary>
        /// Mirek
        /// </summary>
        public string Mirek
        {
            get { return "Mirek"; }
        }

        /// <summary>
        /// TC Coolest
        /// </summary>
        public string TcCoolest
        {
            get { return "TcCoolest"; }
        }

        /// <summary>
        /// TC Warmest
        /// </summary>
        public string TcWarmest
        {
            get { return "TcWarmest"; }
        }

        /// <summary>
        /// TC System Failure
        /// </summary>
        public string SystemFailureTc
        {
            get { return "SystemFailureTc"; }
        }

        /// <summary>
        /// Cool TC
        /// </summary>
        public string CoolTc
        {
            get { return "CoolTc"; }
        }

        /// <summary>
        /// Warm TC
        /// </summary>
        public string WarmTc
        {
            get { return "WarmTc"; }
        }

        /// <summary>
        /// Cool LED Lm
        /// </summary>
        public string CoolLedLm
        {
            get { return "CoolLedLm"; }
        }

        /// <summary>
        /// Warm LED Lm
        /// </summary>
        public string WarmLedLm
        {
            get { return "WarmLedLm"; }
        }

        /// <summary>
        /// CoolLedAoc
        /// </summary>
        public string CoolLedAoc
        {
            get { return "CoolLedAoc"; }
        }

        /// <summary>
        /// Warm Led Aoc
        /// </summary>
        public string WarmLedAoc
        {
            get { return "WarmLedAoc"; }
        }

        /// <summary>
        /// TC Offset
        /// </summary>
        public string TcOffset
        {
            get { return "TcOffset"; }
        }

        /// <summary>
        /// Values
        /// </summary>
        public string Values
        {
            // Values and TcOffsetValues both end in "Values", but only the second has a label
            // method.
            get { return "Values"; }
        }

        /// <summary>
        /// TcOffsetValues
        /// </summary>
        public string TcOffsetValues
        {
            get { return "TcOffsetValues"; }
        }

        /// <summary>
        /// FlexTuneProperties closes the key list and, like every other key here, returns its own
        /// property name.
        /// </summary>
        public string FlexTuneProperties
        {
            get { return "FlexTuneProperties"; }
        }
        #endregion Parameters

        /// <summary>
        /// The label methods split each key at its capitals, so "TcPhysicalCoolest" becomes "Tc
        /// Physical Coolest". Every label is a separate literal and must be edited alongside its
        /// key.
        /// </summary>
        public string GetConfigurationMethodDisplayLongName()
        {
            return "Configuration Method";
        }

        /// <summary>
        /// From here the method names end in LongName, while those from GetTcCoolestName onward end
        /// only in Name. Both forms return labels in the same spaced style.
        /// </summary>
        public string GetCoolXLongName()
        {
            return "Cool X";
        }

        public string GetCoolYLongName()
        {
            return "Cool Y";
        }

        public string GetTcPhysicalCoolestLongName()
        {
            return "Tc Physical Coolest";
        }

        public string GetCoolRatedLmLongName()
        {
            return "Cool Rated Lm";
        }

        public string GetCoolRatedCurrentLongName()
        {
            return "Cool Rated Current";
        }

        public string GetWarmXLongName()
        {
            return "Warm X";
        }

        public string GetWarmYLongName()
        {
            return "Warm Y";
        }

        public string GetTcPhysicalWarmestLongName()
        {
            return "Tc Physical Warmest";
        }

        public string GetWarmRatedLmLongName()
        {
            return "Warm Rated Lm";
        }

        public string GetWarmRatedCurrentLongName()
        {
            return "Warm Rated Current";
        }

        public string GetLightOutputOverTcLongName()
        {
            return "Light Output Over Tc";
        }

        public string GetPowerOnTcLongName()
        {
            return "Power On Tc";
        }

        /// <summary>
        /// These two keep "AOC" in capitals as in their keys, giving "Cool AOC" and "Warm AOC".
        /// </summary>
        public string GetCoolAOCLongName()
        {
            return "Cool AOC";
        }

        public string GetWarmAOCLongName()
        {
            return "Warm AOC";
        }

        public string GetDutyCyclesLongName()
        {
            return "Duty Cycles";
        }

        public string GetDutyCycleLongName()
        {
            return "Duty Cycle";
        }

        /// <summary>
        /// A one-word key yields the same word as its label, so "Mirek" is returned unchanged.
        /// </summary>
        public string GetMirekLongName()
        {
            return "Mirek";
        }

        public string GetTcCoolestName()
        {
            return "Tc Coolest";
        }

        public string GetTcWarmestName()
        {
            return "Tc Warmest";
        }

        public string GetSystemFailureTcName()
        {
            return "System Failure Tc";
        }

        public string GetCoolTcName()
        {
            return "Cool Tc";
        }

        public string GetWarmTcName()
        {
            return "Warm Tc";
        }

        public string GetCoolLedLmName()
        {
            return "Cool Led Lm";
        }

        public string GetWarmLedLmName()
        {
            return "Warm Led Lm";
        }

        /// <summary>
        /// The Led labels keep the key's casing, so "CoolLedAoc" becomes "Cool Led Aoc" rather than
        /// matching "Cool AOC".
        /// </summary>
        public string GetCoolLedAocName()
        {
            return "Cool Led Aoc";
        }

        public string GetWarmLedAocName()
        {
            return "Warm Led Aoc";
        }

        public string GetTcOffsetName()
        {
            return "Tc Offset";
        }

        public string GetTcOffsetValuesName()
        {
            return "Tc Offset Values";
        }

        /// <summary>
        /// The last label pairs with FlexTuneProperties; the Values key has no label method.
        /// </summary>
        public string GetFlexTunePropertiesName()
        {
            return "Flex Tune Properties";
        }
    }
}
