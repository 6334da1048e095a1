/*
 * Turns an EnergyMeterViewModelData snapshot into a list of EnergyMeterValue display rows, with
 * the row set and decimal places chosen by feature version. The factory returns one new builder
 * per call. The Digits and WholeDigits builders each run their base builder first and then change
 * the decimal digits of the energy row, so the top layer's setting wins. The full builder makes a
 * separate, larger row set and blanks any loadside value above its range limit instead of dropping
 * the row. Builders keep no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FeatureEnergyMeter;
using FeatureGenerics;

abstract class EnergyMeterValueBuilder
{
  internal abstract List<EnergyMeterValue> BuildValues(EnergyMeterViewModelData modelData);
}

static class EnergyMeterValueBuilderFactory
{
  internal static EnergyMeterValueBuilder CreateBuilder(int featureVersion)
  {
    // The version is shifted by ConstantLookup.pp(1) before matching, so case 0 is the version
    // equal to that offset. Versions below the offset give a negative key, and versions more than
    // three above it give a key over 3; both reach the default full builder.
    switch (featureVersion - ConstantLookup.pp(1))
    {
      case 0:
        return new BasicEnergyMeterValueBuilder();
      case 1:
        return new LegacyEnergyMeterValueBuilder();
      case 2:
        return new EnergyMeterValueBuilderWithDigits();
      case 3:
        return new EnergyMeterValueBuilderWithWholeDigits();
      default:
        return new FullEnergyMeterValueBuilder();
    }
  }
}


/// <summary>
/// This class is used to build the energy meter value list
/// </summary>
class BasicEnergyMeterValueBuilder : EnergyMeterValueBuilder
{
  #region internal methods
  /// <summary>
  /// Always adds the energy and total energy rows with ConstantLookup.pp(0) decimal digits. It adds
  /// the actual power row in watts only when HasActualPowerConsumption is set, so the list has two
  /// or three rows in that order.
  /// </summary>
  internal override List<EnergyMeterValue> BuildValues(EnergyMeterViewModelData modelData)
  {
    List<EnergyMeterValue> energyMeterValueList = new List<EnergyMeterValue>();

    //Energy
    var energy = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage11,
      DisplayUnit = modelData.GetEnergyConsumedUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.Energy.Value
    };

    energyMeterValueList.Add(energy);

    //Total energy
    var energyTotal = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage12,
      DisplayUnit = modelData.GetEnergyConsumedTotalUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.EnergyTotal.Value
    };

    energyMeterValueList.Add(energyTotal);

    //Actual power consumption
    if (modelData.HasActualPowerConsumption)
    {
      var actualPowerConsumption = new EnergyMeterValue()
      {
        DisplayName = Strings.LocalizedMessage07,
        DisplayUnit = FeatureGenericStrings.ViewModel_Watts,
        DisplayNumberOfDecimalDigits = ConstantLookup.pp(1),
        DisplayValue = modelData.ActualPowerConsumption.Value
      };

      energyMeterValueList.Add(actualPowerConsumption);
    }
    return energyMeterValueList;
  }
  #endregion
}

/// <summary>
/// This class is used to build the energy meter value list
/// </summary>

class LegacyEnergyMeterValueBuilder : BasicEnergyMeterValueBuilder
{
}

/// <summary>
/// This class is used to build the energy meter value list
/// </summary>
class EnergyMeterValueBuilderWithDigits : LegacyEnergyMeterValueBuilder
{
  #region internal methods
  /// <summary>
  /// Reuses the basic rows and changes only the energy row, setting its decimal digits to
  /// ConstantLookup.pp(1). The total energy and power rows are left as the base built them.
  /// </summary>
  internal override List<EnergyMeterValue> BuildValues(EnergyMeterViewModelData modelData)
  {
    List<EnergyMeterValue> energyMeterValueList = base.BuildValues(modelData);
    // The row is found by its localized display name. The basic builder always adds this row, so
    // First finds it. The row object is changed in place, so the list does not need to be updated.
    var energy = energyMeterValueList.Where(x => (x.DisplayName == Strings.LocalizedMessage11)).First();
    energy.DisplayNumberOfDecimalDigits = ConstantLookup.pp(1);

    return energyMeterValueList;
  }
  #endregion
}

/// <summary>
/// This class is used to build the energy meter value list
/// </summary>

class EnergyMeterValueBuilderWithWholeDigits : EnergyMeterValueBuilderWithDigits
{
  /// <summary>
  /// Runs the Digits builder and then sets the same energy row back to ConstantLookup.pp(0) digits,
  /// the value the basic builder used. This assignment has to come after the base call, or the base
  /// would overwrite it.
  /// </summary>
  internal override List<EnergyMeterValue> BuildValues(EnergyMeterViewModelData modelData)
  {
    var energyMeterValueList = base.BuildValues(modelData);

    var energy = energyMeterValueList.Where(x => (x.DisplayName == Strings.LocalizedMessage11)).First();
    energy.DisplayNumberOfDecimalDigits = ConstantLookup.pp(0);

    return energyMeterValueList;
  }
}

class FullEnergyMeterValueBuilder : EnergyMeterValueBuilder
{
  /// <summary>
  /// These are the upper limits for loadside values. The two loadside energy rows are checked
  /// against the six-byte limit and the loadside power row against the four-byte limit.
  /// </summary>
  private const UInt64 SIX_BYTE_MAX_RANGE = 281474976710653;
  private const UInt64 FOUR_BYTE_MAX_RANGE = 4294967293;

  /// <summary>
  /// Adds rows in a fixed order: active energy, resettable active energy, active power (only when
  /// HasActualPowerConsumption is set), apparent energy, resettable apparent energy, apparent
  /// power, and then the three loadside rows. The list therefore has eight or nine rows.
  /// </summary>
  internal override List<EnergyMeterValue> BuildValues(EnergyMeterViewModelData modelData)
  {
    UInt64? profileMaxRange;
    UInt64 profileMaxRangeValue;

    List<EnergyMeterValue> energyMeterValueList = new List<EnergyMeterValue>();

    //Active Energy
    var activeEnergy = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage03,
      DisplayUnit = modelData.GetActiveEnergyUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ActiveEnergyConsumption.Value
    };

    energyMeterValueList.Add(activeEnergy);

    //Active Energy Resettable
    var activeEnergyResettable = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage04,
      DisplayUnit = modelData.GetActiveEnergyResettableUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ActiveEnergyResettableConsumption.Value
    };

    energyMeterValueList.Add(activeEnergyResettable);

    //Active Power
    if (modelData.HasActualPowerConsumption)
    {
      var activePowerConsumption = new EnergyMeterValue()
      {
        DisplayName = Strings.LocalizedMessage06,
        DisplayUnit = modelData.GetActivePowerUnit(),
        DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
        DisplayValue = modelData.ActivePowerConsumption.Value
      };

      energyMeterValueList.Add(activePowerConsumption);
    }

    //Apparent Energy
    var apparentEnergy = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage08,
      DisplayUnit = modelData.GetApparentEnergyUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ApparentEnergyConsumption.Value
    };

    energyMeterValueList.Add(apparentEnergy);

    //Apparent Energy Resettable
    var apparentEnergyResettable = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage09,
      DisplayUnit = modelData.GetApparentEnergyResettableUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ApparentEnergyResettableConsumption.Value
    };

    energyMeterValueList.Add(apparentEnergyResettable);

    //Apparent Power
    var apparentPower = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage10,
      DisplayUnit = modelData.GetApparentPowerUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ApparentPowerConsumption.Value
    };

    energyMeterValueList.Add(apparentPower);

    #region Profiler Loadside object and display unit
    //Active Energy Loadside
    var activeEnergyLoadside = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage01,
      DisplayUnit = modelData.GetActiveEnergyLoadsideUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ActiveEnergyLoadsideConsumption.Value
    };

    //Profiler MaxLoadside object range limitation
    profileMaxRange = activeEnergyLoadside.DisplayValue;
    profileMaxRangeValue = SIX_BYTE_MAX_RANGE;
    // A lifted comparison of a null UInt64? with a number is false, so a null reading keeps its
    // unit and null value. Only a value strictly greater than the limit is cleared; a value equal
    // to SIX_BYTE_MAX_RANGE is still shown.
    if (profileMaxRange > profileMaxRangeValue)
    {
      // Both the unit and the value are cleared, but the row stays in the list with its name. The
      // row count does not depend on the readings.
      activeEnergyLoadside.DisplayUnit = string.Empty;
      //not available: Active Energy Loadside
      activeEnergyLoadside.DisplayValue = default(UInt64?);
    }
    //add exception energy based on profiler Loadside object range limitation
    energyMeterValueList.Add(activeEnergyLoadside);

    //Active Energy Resettable Loadside
    var activeEnergyLoadsideResettable = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage02,
      DisplayUnit = modelData.GetActiveEnergyLoadsideResettableUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ActiveEnergyLoadsideResettableConsumption.Value
    };

    // The resettable loadside energy is checked against the same limit as active energy loadside.
    profileMaxRange = activeEnergyLoadsideResettable.DisplayValue;
    profileMaxRangeValue = SIX_BYTE_MAX_RANGE;
    // This uses the same strictly-greater check and the same six-byte limit as the non-resettable
    // loadside energy row.
    if (profileMaxRange > profileMaxRangeValue)
    {
      activeEnergyLoadsideResettable.DisplayUnit = string.Empty;
      //not available: Active Energy Resettable Loadside
      activeEnergyLoadsideResettable.DisplayValue = default(UInt64?);
    }
    energyMeterValueList.Add(activeEnergyLoadsideResettable);

    //Active Power Loadside
    var activePowerLoadside = new EnergyMeterValue()
    {
      DisplayName = Strings.LocalizedMessage05,
      DisplayUnit = modelData.GetActivePowerLoadsideUnit(),
      DisplayNumberOfDecimalDigits = ConstantLookup.pp(0),
      DisplayValue = modelData.ActivePowerLoadsideConsumption.Value
    };

    profileMaxRange = activePowerLoadside.DisplayValue;
    // Loadside power uses the smaller four-byte limit. A value such as FOUR_BYTE_MAX_RANGE + 1 is
    // blanked here, even though it is well below the limit used for the energy rows.
    profileMaxRangeValue = FOUR_BYTE_MAX_RANGE;
    if (profileMaxRange > profileMaxRangeValue)
    {
      activePowerLoadside.DisplayUnit = string.Empty;
      //not available: Active Power Loadside
      activePowerLoadside.DisplayValue = default(UInt64?);
    }
    #endregion

    //add exception energy based on profiler Loadside object range limitation
    energyMeterValueList.Add(activePowerLoadside);

    return energyMeterValueList;
  }
}
