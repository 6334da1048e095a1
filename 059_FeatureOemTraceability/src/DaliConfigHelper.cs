using System;

namespace Feature.OemOption.GC_DaliDatConfiguration
{
    /// <summary>
    /// Date layout and reserved field values of the luminaire data. Their values are defined
    /// nowhere in the tree, so reaching one ends the job.
    /// </summary>
    internal static class DaliConfigHelper
    {
        internal static int GCDD_EntireDateFormat => throw new NotSupportedException("DaliConfigHelper.GCDD_EntireDateFormat");
        internal static int GCDD_IgnoredFixtureMode => throw new NotSupportedException("DaliConfigHelper.GCDD_IgnoredFixtureMode");
        internal static int GCDD_OFFFixtureMode => throw new NotSupportedException("DaliConfigHelper.GCDD_OFFFixtureMode");
        internal static int GCDD_IgnoreDistributionType => throw new NotSupportedException("DaliConfigHelper.GCDD_IgnoreDistributionType");
        internal static int GCDD_SevenLengthDate => throw new NotSupportedException("DaliConfigHelper.GCDD_SevenLengthDate");
        internal static int GCDD_EachPartLength => throw new NotSupportedException("DaliConfigHelper.GCDD_EachPartLength");
        internal static int GCDD_StartIndexOfDayPart => throw new NotSupportedException("DaliConfigHelper.GCDD_StartIndexOfDayPart");
        internal static int GCDD_StartIndexOfWeekPart => throw new NotSupportedException("DaliConfigHelper.GCDD_StartIndexOfWeekPart");
        internal static int GCDD_StartIndexOfYearPart => throw new NotSupportedException("DaliConfigHelper.GCDD_StartIndexOfYearPart");
        internal static int GCDD_StartIndexOfValuePart => throw new NotSupportedException("DaliConfigHelper.GCDD_StartIndexOfValuePart");
        internal static int GCDD_MaxLengthOfCompleteDate2 => throw new NotSupportedException("DaliConfigHelper.GCDD_MaxLengthOfCompleteDate2");
        internal static int GCDD_MaxYearValue => throw new NotSupportedException("DaliConfigHelper.GCDD_MaxYearValue");
    }
}
