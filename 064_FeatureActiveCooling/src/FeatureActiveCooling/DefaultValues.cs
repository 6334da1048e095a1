using System;

namespace FeatureActiveCooling
{
    /// <summary>
    /// Limits and defaults of the fan schedule and its NTC sensor. No file holds their numbers,
    /// so reading one ends the job with a NotSupportedException naming it.
    /// </summary>
    internal static class DefaultValues
    {
        public static int TempSensorBetaValueDefault => throw new NotSupportedException("DefaultValues.TempSensorBetaValueDefault");

        public static int TempSensorBetaMin => throw new NotSupportedException("DefaultValues.TempSensorBetaMin");

        public static int TempSensorBetaMax => throw new NotSupportedException("DefaultValues.TempSensorBetaMax");

        public static int TempSensorTemperatureMin => throw new NotSupportedException("DefaultValues.TempSensorTemperatureMin");

        public static int TempSensorTemperatureMax => throw new NotSupportedException("DefaultValues.TempSensorTemperatureMax");

        public static int ResistanceValue => throw new NotSupportedException("DefaultValues.ResistanceValue");

        public static int ResistanceMin => throw new NotSupportedException("DefaultValues.ResistanceMin");

        public static int ResistanceMax => throw new NotSupportedException("DefaultValues.ResistanceMax");

        public static int GlobalMinControlledDevice => throw new NotSupportedException("DefaultValues.GlobalMinControlledDevice");

        public static int GlobalMaxControlledDevice => throw new NotSupportedException("DefaultValues.GlobalMaxControlledDevice");
    }
}
