/*
 * Validates user-entered traceability parameters by writing a Valid or Invalid status and a
 * matching message onto each Parameter object, so callers read the outcome from the parameter
 * rather than from a return value. Integer parameters go through the inclusive IsWithinRange check
 * against their own Min and Max, and some of them also accept helper-defined sentinel values
 * outside that range. String parameters are first screened by ContainsOnlyValidCharacters. The
 * date of manufacture then passes through the private CheckDate overloads and CheckDayDateFormat,
 * which cut the digits into fixed-position parts and bound each part. Every integer range failure
 * reports the generic invalid-input-character message.
 */
using System.Linq;
using Feature.OemOption.GC_DaliDatConfiguration;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

/// <summary>
/// Holds no instance state, and every method works only on its arguments, so one instance can
/// validate any number of parameters in any order.
/// </summary>
internal class ParameterValidator
{
    private const int ONE_BYTE_MASK = 255;
    private const int TWO_BYTE_MASK = 65535;

    /// <summary>
    /// Return a boolean value indicating whether the passed in character stream is decimal value based on 
    /// whether all the digits are numbers or a combination of numbers and dashes
    /// </summary>
    protected bool ContainsOnlyValidCharacters(string inputStr, bool allDigits = false)
    {
        // With allDigits the accepted set is '0' to '9'. Otherwise it is the ASCII span from space
        // (0x20) to '9', which also admits punctuation such as '-', '.', '/' and '+', not just
        // dashes. An empty string passes either way, since All is true over no elements.
        return allDigits ? inputStr.All(c => c >= '0' && c <= '9') : inputStr.All(c => c >= ' ' && c <= '9');
    }

    /// <summary>
    /// validates the date of manufacture value
    /// </summary>
    /// <param name="dateOfManufacture"></param>
    /// <param name="formatIdentifier"></param>
    protected void ValidateDateOfManufacture(Parameter<string> dateOfManufacture, int formatIdentifier)
    {
        // This loose character set lets spaces and dashes through, but CheckDate then demands
        // digits only. So '12-2023' passes this test, fails below, and gets the format tooltip
        // rather than the invalid-character message.
        if (ContainsOnlyValidCharacters(dateOfManufacture.Value, false))
        {
            if (CheckDate(dateOfManufacture.Value, formatIdentifier))
            {
                dateOfManufacture.Status = ParameterStatus.Valid;
                dateOfManufacture.StatusMessage = string.Empty;
            }
            else
            {
                dateOfManufacture.Status = ParameterStatus.Invalid;
                // The tooltip follows the format: the day/month/year text for the entire-date
                // format, and the week text for every other identifier.
                dateOfManufacture.StatusMessage = formatIdentifier == DaliConfigHelper.GCDD_EntireDateFormat
                    ? FeatureOemTraceability.Strings.GCDD_XYYDayMonthYearTooltip
                    : FeatureOemTraceability.Strings.GCDD_XYYWeekMonthYearTooltip;
            }
        }
        else
        {
            dateOfManufacture.Status = ParameterStatus.Invalid;
            // A character failure skips the date-format check entirely.
            dateOfManufacture.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Check if the value is within the minimum and maxumum range
    /// </summary>
    protected bool IsWithinRange(int input, int minimum, int maximum)
    {
        // Both bounds are inclusive. With Min 0 and Max 100, the inputs 0 and 100 are valid and
        // 101 is not.
        if (input < minimum || input > maximum)
            return false;
        return true;
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="minacVoltage"></param>
    protected void ValidateMinAcVoltage(Parameter<int> minacVoltage)
    {
        // The ignored-fixture sentinel is accepted before the range test, so it stays valid even
        // when it lies outside Min..Max.
        if (minacVoltage.Value == DaliConfigHelper.GCDD_IgnoredFixtureMode)
        {
            minacVoltage.Status = ParameterStatus.Valid;
            minacVoltage.StatusMessage = string.Empty;
        }
        else if (IsWithinRange(minacVoltage.Value, minacVoltage.Min, minacVoltage.Max))
        {
            minacVoltage.Status = ParameterStatus.Valid;
            minacVoltage.StatusMessage = string.Empty;
        }
        else
        {
            minacVoltage.Status = ParameterStatus.Invalid;
            minacVoltage.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="maxacVoltage"></param>
    protected void ValidateMaxAcVoltage(Parameter<int> maxacVoltage)
    {
        // Uses the same sentinel-then-range order as the integer ValidateMinAcVoltage.
        if (maxacVoltage.Value == DaliConfigHelper.GCDD_IgnoredFixtureMode)
        {
            maxacVoltage.Status = ParameterStatus.Valid;
            maxacVoltage.StatusMessage = string.Empty;
        }
        else if (IsWithinRange(maxacVoltage.Value, maxacVoltage.Min, maxacVoltage.Max))
        {
            maxacVoltage.Status = ParameterStatus.Valid;
            maxacVoltage.StatusMessage = string.Empty;
        }
        else
        {
            maxacVoltage.Status = ParameterStatus.Invalid;
            maxacVoltage.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="nominalInputPower"></param>
    protected void ValidateNominalInputPower(Parameter<int> nominalInputPower)
    {
        // There is no sentinel here, so only values inside the parameter's own Min..Max pass.
        if (IsWithinRange(nominalInputPower.Value, nominalInputPower.Min, nominalInputPower.Max))
        {
            nominalInputPower.Status = ParameterStatus.Valid;
            nominalInputPower.StatusMessage = string.Empty;
        }
        else
        {
            nominalInputPower.Status = ParameterStatus.Invalid;
            nominalInputPower.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="lightOutput"></param>
    protected void ValidateLightOutput(Parameter<int> lightOutput)
    {
        // Plain inclusive range test with no exceptions, as for nominal input power.
        if (IsWithinRange(lightOutput.Value, lightOutput.Min, lightOutput.Max))
        {
            lightOutput.Status = ParameterStatus.Valid;
            lightOutput.StatusMessage = string.Empty;
        }
        else
        {
            lightOutput.Status = ParameterStatus.Invalid;
            lightOutput.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="luminairelightsource"></param>
    protected void ValidateLuminaireLightSource(Parameter<int> luminairelightsource)
    {
        // Uses the same plain range test. Any value the caller wants to accept must already lie
        // inside the parameter's Min and Max.
        if (IsWithinRange(luminairelightsource.Value, luminairelightsource.Min, luminairelightsource.Max))
        {
            luminairelightsource.Status = ParameterStatus.Valid;
            luminairelightsource.StatusMessage = string.Empty;
        }
        else
        {
            luminairelightsource.Status = ParameterStatus.Invalid;
            luminairelightsource.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="luminairecolorcode"></param>
    protected void ValidateLuminaireColorCode(Parameter<int> luminairecolorcode)
    {
        if (IsWithinRange(luminairecolorcode.Value, luminairecolorcode.Min, luminairecolorcode.Max))
        {
            luminairecolorcode.Status = ParameterStatus.Valid;
            luminairecolorcode.StatusMessage = string.Empty;
        }
        else
        {
            luminairecolorcode.Status = ParameterStatus.Invalid;
            luminairecolorcode.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="cct"></param>
    protected void ValidateCct(Parameter<int> cct)
    {
        // Two sentinels, the OFF and the ignored fixture-mode values, bypass the range test. Any
        // other value must fall inside Min..Max.
        if (cct.Value == DaliConfigHelper.GCDD_OFFFixtureMode || cct.Value == DaliConfigHelper.GCDD_IgnoredFixtureMode)
        {
            cct.Status = ParameterStatus.Valid;
            cct.StatusMessage = string.Empty;
        }
        else if (IsWithinRange(cct.Value, cct.Min, cct.Max))
        {
            cct.Status = ParameterStatus.Valid;
            cct.StatusMessage = string.Empty;
        }
        else
        {
            cct.Status = ParameterStatus.Invalid;
            cct.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="distributiontype"></param>
    protected void ValidateDistributionType(Parameter<int> distributiontype)
    {
        // Here the range is tested first and the ignore sentinel afterwards. The sentinel
        // therefore matters only when it lies outside Min..Max, and the result is the same as
        // testing it first.
        if (IsWithinRange(distributiontype.Value, distributiontype.Min, distributiontype.Max))
        {
            distributiontype.Status = ParameterStatus.Valid;
            distributiontype.StatusMessage = string.Empty;
        }
        else if (distributiontype.Value == DaliConfigHelper.GCDD_IgnoreDistributionType)
        {
            distributiontype.Status = ParameterStatus.Valid;
            distributiontype.StatusMessage = string.Empty;
        }
        else
        {
            distributiontype.Status = ParameterStatus.Invalid;
            distributiontype.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="inputpoweratnominalinputpower"></param>
    protected void ValidateInputPowerAtNominal(Parameter<int> inputpoweratnominalinputpower)
    {
        if (IsWithinRange(inputpoweratnominalinputpower.Value, inputpoweratnominalinputpower.Min, inputpoweratnominalinputpower.Max))
        {
            inputpoweratnominalinputpower.Status = ParameterStatus.Valid;
            inputpoweratnominalinputpower.StatusMessage = string.Empty;
        }
        else
        {
            inputpoweratnominalinputpower.Status = ParameterStatus.Invalid;
            inputpoweratnominalinputpower.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="inputpoweratphysicalinputpower"></param>
    protected void ValidateInputPowerAtPhysical(Parameter<int> inputpoweratphysicalinputpower)
    {
        if (IsWithinRange(inputpoweratphysicalinputpower.Value, inputpoweratphysicalinputpower.Min, inputpoweratphysicalinputpower.Max))
        {
            inputpoweratphysicalinputpower.Status = ParameterStatus.Valid;
            inputpoweratphysicalinputpower.StatusMessage = string.Empty;
        }
        else
        {
            inputpoweratphysicalinputpower.Status = ParameterStatus.Invalid;
            inputpoweratphysicalinputpower.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="dalidimLevelpfzerodotNine"></param>
    protected void ValidateDaliDimLevelPf09(Parameter<int> dalidimLevelpfzerodotNine)
    {
        // The three dim-level validators differ only in which parameter they receive. Each applies
        // the plain inclusive range test.
        if (IsWithinRange(dalidimLevelpfzerodotNine.Value, dalidimLevelpfzerodotNine.Min, dalidimLevelpfzerodotNine.Max))
        {
            dalidimLevelpfzerodotNine.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodotNine.StatusMessage = string.Empty;
        }
        else
        {
            dalidimLevelpfzerodotNine.Status = ParameterStatus.Invalid;
            dalidimLevelpfzerodotNine.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="dalidimLevelpfzerodotSeven"></param>
    protected void ValidateDaliDimLevelPf07(Parameter<int> dalidimLevelpfzerodotSeven)
    {
        if (IsWithinRange(dalidimLevelpfzerodotSeven.Value, dalidimLevelpfzerodotSeven.Min, dalidimLevelpfzerodotSeven.Max))
        {
            dalidimLevelpfzerodotSeven.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodotSeven.StatusMessage = string.Empty;
        }
        else
        {
            dalidimLevelpfzerodotSeven.Status = ParameterStatus.Invalid;
            dalidimLevelpfzerodotSeven.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="dalidimLevelpfzerodoteight"></param>
    protected void ValidateDaliDimLevelPf08(Parameter<int> dalidimLevelpfzerodoteight)
    {
        if (IsWithinRange(dalidimLevelpfzerodoteight.Value, dalidimLevelpfzerodoteight.Min, dalidimLevelpfzerodoteight.Max))
        {
            dalidimLevelpfzerodoteight.Status = ParameterStatus.Valid;
            dalidimLevelpfzerodoteight.StatusMessage = string.Empty;
        }
        else
        {
            dalidimLevelpfzerodoteight.Status = ParameterStatus.Invalid;
            dalidimLevelpfzerodoteight.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// Additional validation after overriding the range
    /// </summary>
    /// <param name="parameter"></param>
    protected void ValidateMinAcVoltage(Parameter<string> parameter)
    {
        // This string overload checks characters only. No length or numeric range is enforced, and
        // an empty value is valid.
        if (ContainsOnlyValidCharacters(parameter.Value))
        {
            parameter.Status = ParameterStatus.Valid;
            parameter.StatusMessage = string.Empty;
        }
        else
        {
            parameter.Status = ParameterStatus.Invalid;
            parameter.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    protected void ValidateMaxAcVoltage(Parameter<string> parameter)
    {
        if (ContainsOnlyValidCharacters(parameter.Value))
        {
            // Valid is set first and then overridden by the length check, so the length rule only
            // runs on input whose characters already passed.
            parameter.Status = ParameterStatus.Valid;
            parameter.StatusMessage = string.Empty;
            // Max is a string on Parameter<string> and is parsed as the allowed length, so
            // int.Parse throws if it does not hold an integer. Example: with Max "5", "230" stays
            // valid, while "230-240" (seven characters) becomes invalid with the max-length
            // message.
            if (parameter.Value.Length > int.Parse(parameter.Max))
            {
                parameter.StatusMessage = FeatureOemTraceability.Strings.GCDD_MaxLength5;
                parameter.Status = ParameterStatus.Invalid;
            }
        }
        else
        {
            parameter.Status = ParameterStatus.Invalid;
            parameter.StatusMessage = FeatureGenericStrings.Validator_InvalidInputCharacter;
        }
    }

    /// <summary>
    /// checks that the date holds only digits; an empty date is accepted
    /// </summary>
    /// <param name="completeDate"></param>
    /// <returns></returns>
    private bool CheckDate(string completeDate)
    {
        // A null or empty date is treated as acceptable. Otherwise every character must be a
        // digit, so spaces and dashes fail.
        if (!(string.IsNullOrEmpty(completeDate)))
        {
            return completeDate.All(c => (c >= '0') && (c <= '9'));
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// checks the date as per format
    /// </summary>
    /// <param name="completeDate"></param>
    /// <param name="formatIdentifier"></param>
    /// <returns></returns>
    private bool CheckDate(string completeDate, int formatIdentifier)
    {
        // The digit check runs first, so the parsing below only ever sees digit characters or an
        // empty string.
        if (!(CheckDate(completeDate)))
        {
            return false;
        }
        switch (formatIdentifier)
        {
            // The var pattern with a when guard compares at run time, so this case works whether
            // or not the helper value is a compile-time constant.
            case var entireDateFormat when entireDateFormat == DaliConfigHelper.GCDD_EntireDateFormat:
                return CheckDayDateFormat(completeDate);
            default:
                // Empty input is accepted for the non-entire formats as well.
                if (string.IsNullOrEmpty(completeDate))
                {
                    return true;
                }
                // Shorter non-empty strings fail. Longer ones are not rejected here, since only
                // the two fixed-position parts are read.
                if (completeDate.Length >= DaliConfigHelper.GCDD_SevenLengthDate)
                {
                    string yearString = completeDate.Substring(DaliConfigHelper.GCDD_StartIndexOfYearPart, DaliConfigHelper.GCDD_EachPartLength);
                    string stringPart = completeDate.Substring(DaliConfigHelper.GCDD_StartIndexOfValuePart, DaliConfigHelper.GCDD_EachPartLength);
                    byte bytePart;
                    byte yearPart;
                    // Because the text is digits only, TryParse rejects a part only when its value
                    // exceeds the byte maximum of 255.
                    if (!byte.TryParse(stringPart, out bytePart))
                    {
                        return false;
                    }
                    if (!byte.TryParse(yearString, out yearPart))
                    {
                        return false;
                    }
                    // The value part has only an upper bound, GCDD_MaxLengthOfCompleteDate2, so a
                    // value of 0 passes.
                    if (bytePart > DaliConfigHelper.GCDD_MaxLengthOfCompleteDate2)
                    {
                        return false;
                    }
                    // Format identifier 1 lets the year part be 0, while every other non-entire
                    // format needs a year of at least 1. Both share the same upper bound.
                    if (formatIdentifier == 1)
                    {
                        return yearPart <= DaliConfigHelper.GCDD_MaxYearValue;
                    }
                    return yearPart >= 1 && yearPart <= DaliConfigHelper.GCDD_MaxYearValue;
                }
                else
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// validates the date
    /// </summary>
    /// <param name="completeDate"></param>
    /// <returns></returns>
    private bool CheckDayDateFormat(string completeDate)
    {
        string partOfDate = default(string);
        byte dayPart = default(byte);
        byte yearPart = default(byte);
        // Left-padding with spaces to GCDD_SevenLengthDate lines a shorter date up against the
        // fixed part offsets; for example, a six-character date gains one leading space. Inputs
        // already that long or longer are unchanged.
        var padedCompleteDate = completeDate.PadLeft(DaliConfigHelper.GCDD_SevenLengthDate, ' ');
        // CheckDate has already rejected any non-digit, so only an empty input becomes all spaces
        // after padding, and that empty date is accepted.
        if (string.IsNullOrWhiteSpace(padedCompleteDate))
        {
            return true;
        }
        partOfDate = padedCompleteDate.Substring(DaliConfigHelper.GCDD_StartIndexOfDayPart, DaliConfigHelper.GCDD_EachPartLength);
        // byte.TryParse with default styles ignores leading and trailing spaces. A part that is
        // partly padding, such as ' 5', reads as 5, while a part made entirely of padding fails.
        if (!byte.TryParse(partOfDate, out dayPart))
        {
            return false;
        }
        // This early return is taken only when the padded string is no longer than one part, and
        // then the day part is the only one checked.
        if (padedCompleteDate.Length <= DaliConfigHelper.GCDD_EachPartLength)
        {
            return dayPart <= DaliConfigHelper.GCDD_MaxLengthOfCompleteDate2;
        }
        // The second part is read from the week-part offset into yearPart and bounded as a year.
        partOfDate = padedCompleteDate.Substring(DaliConfigHelper.GCDD_StartIndexOfWeekPart, DaliConfigHelper.GCDD_EachPartLength);
        if (!byte.TryParse(partOfDate, out yearPart))
        {
            return false;
        }
        // The day bound is checked only after both parts parse, so an unparsable year and an
        // out-of-range day both end in false.
        if (dayPart > DaliConfigHelper.GCDD_MaxLengthOfCompleteDate2)
        {
            return false;
        }
        // The year must lie from 1 to GCDD_MaxYearValue inclusive. Unlike format 1 in CheckDate, a
        // year of 0 is rejected here.
        return yearPart >= 1 && yearPart <= DaliConfigHelper.GCDD_MaxYearValue;
    }
}
