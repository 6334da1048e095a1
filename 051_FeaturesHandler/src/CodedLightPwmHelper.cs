/*
 * Copies coded light PWM calibration data into a coded light view model. SyncDataToViewModel
 * clones the view model's data and overwrites the LED current, the reference voltage and ten
 * duty-cycle averages. Through GetOffsets and AssignOffsetsToViewModel it also fills a
 * five-by-five offset grid for each dim level. It then validates the clone and copies it back.
 * Because the work is done on a clone, the live view model changes only in the final Copy step.
 */
using System.Linq;
using FeatureCodedLightPwm;
using FeatureGenerics.ViewModel;
using FeaturesHandler.FileHandler;

/// <summary>
/// Helper class to apply CL Pwm data to the view model
/// </summary>
internal static class CodedLightPwmHelper
{
    #region Methods
    /// <summary>
    /// Applies coded light data to the View Model
    /// </summary>
    /// <param name="codedLightData"></param>
    /// <param name="viewModel"></param>
    internal static void SyncDataToViewModel(CodedLightData codedLightData, CodedLightPwmViewModel viewModel)
    {
        //Copy current view model data
        CodedLightPwmViewModelData vmData = (CodedLightPwmViewModelData) viewModel.Clone();

        //copy coded light data into the view model data
        vmData.CalibratedLedCurrent.Value = codedLightData.GenericInfo.CalibratedLedCurrent;
        vmData.ReferenceVoltage.Value = codedLightData.GenericInfo.RefVoltage;
        // First throws InvalidOperationException when PwmConfig has no entry with DimLevel 10, so
        // all ten levels from 10 to 100 must be present. If a level appears twice, the earliest
        // entry wins.
        vmData.DutyCycle10Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 10).DutyCycleAvg;
        vmData.DutyCycle20Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 20).DutyCycleAvg;
        vmData.DutyCycle30Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 30).DutyCycleAvg;
        vmData.DutyCycle40Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 40).DutyCycleAvg;
        vmData.DutyCycle50Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 50).DutyCycleAvg;
        vmData.DutyCycle60Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 60).DutyCycleAvg;
        vmData.DutyCycle70Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 70).DutyCycleAvg;
        vmData.DutyCycle80Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 80).DutyCycleAvg;
        vmData.DutyCycle90Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 90).DutyCycleAvg;
        vmData.DutyCycle100Percent.Value =
            codedLightData.PwmConfig.First(o => o.DimLevel == 100).DutyCycleAvg;

        // Each call writes into the offset container that matches its percent. A level with no
        // entry is already rejected by the duty-cycle lookups above, so these calls only run on
        // data that has all ten levels.
        GetOffsets(codedLightData, vmData.Offset10Percent, 10);
        GetOffsets(codedLightData, vmData.Offset20Percent, 20);
        GetOffsets(codedLightData, vmData.Offset30Percent, 30);
        GetOffsets(codedLightData, vmData.Offset40Percent, 40);
        GetOffsets(codedLightData, vmData.Offset50Percent, 50);
        GetOffsets(codedLightData, vmData.Offset60Percent, 60);
        GetOffsets(codedLightData, vmData.Offset70Percent, 70);
        GetOffsets(codedLightData, vmData.Offset80Percent, 80);
        GetOffsets(codedLightData, vmData.Offset90Percent, 90);
        GetOffsets(codedLightData, vmData.Offset100Percent, 100);

        // Validate runs on the assembled clone, so whatever it checks is applied before anything
        // reaches the live view model.
        vmData.Validate();

        //copy the updated data back into the view model
        viewModel.Copy(vmData);
    }

    /// <summary>
    /// Looks up the first ConfigData whose DimLevel equals percent, for example 30 for
    /// Offset30Percent. If none matches, the container is left exactly as the clone had it.
    /// </summary>
    private static void GetOffsets(CodedLightData codedLightData,
        ContainerParameter<Offset> viewModelOffsets, byte percent)
    {
        //find the offset data from coded light data
        ConfigData offsets = codedLightData.PwmConfig.FirstOrDefault(o => o.DimLevel == percent);
        // FirstOrDefault returns null when no level matches, so this guard is what keeps
        // AssignOffsetsToViewModel from dereferencing a missing entry.
        if (offsets != null)
        {
            // ReSharper disable PossibleNullReferenceException
            AssignOffsetsToViewModel(viewModelOffsets, offsets);
            // ReSharper restore PossibleNullReferenceException
        }
    }

    /// <summary>
    /// Fills the 25 offsets for one dim level. Each of the five source rows (M1, Pz, Mh, Ph, P1)
    /// reads its PwmOffsetFrom object and selects its Parameters slot by casting a DimLevelIndex
    /// value to uint. Targets map consistently: ToM1 goes to MinusOne, ToP1 to PlusOne, ToPz to
    /// Zero, ToMh to MinusH and ToPh to PlusH.
    /// </summary>
    private static void AssignOffsetsToViewModel(ContainerParameter<Offset> viewModelOffsets,
        ConfigData offsetData)
    {
        //Assign these offsets to the view model using the Offsets structure.

        //M1 - m1=-1, p1=+1, pz=0, mh=-Himage, ph=+Himage
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelM1]
            .MinusOne.Value = offsetData.PwmOffsetFromM1.PwmOffsetToM1;
        // Every write in a row uses the same enum-derived index, so the slot depends only on the
        // DimLevelIndex value and not on the order of these blocks. Parameters must have a slot
        // for each of the five index values.
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelM1]
            .PlusOne.Value = offsetData.PwmOffsetFromM1.PwmOffsetToP1;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelM1]
            .Zero.Value = offsetData.PwmOffsetFromM1.PwmOffsetToPz;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelM1]
            .MinusH.Value = offsetData.PwmOffsetFromM1.PwmOffsetToMh;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelM1]
            .PlusH.Value = offsetData.PwmOffsetFromM1.PwmOffsetToPh;

        //Pz - m1=0 , p1=+0, pz=0, mh=-H0, ph=+H0
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPz]
            .MinusOne.Value = offsetData.PwmOffsetFromPz.PwmOffsetToM1;
        // The Pz row reads PwmOffsetFromPz and writes into the DimLevelPz slot.
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPz]
            .PlusOne.Value = offsetData.PwmOffsetFromPz.PwmOffsetToP1;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPz]
            .Zero.Value = offsetData.PwmOffsetFromPz.PwmOffsetToPz;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPz]
            .MinusH.Value = offsetData.PwmOffsetFromPz.PwmOffsetToMh;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPz]
            .PlusH.Value = offsetData.PwmOffsetFromPz.PwmOffsetToPh;

        //Mh - m1=-(Himage-H0) , p1=+(Himage-H0), pz=-H0, mh=-Himage, ph=0
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelMh]
            .MinusOne.Value = offsetData.PwmOffsetFromMh.PwmOffsetToM1;
        // The Mh row reads PwmOffsetFromMh and writes into the DimLevelMh slot.
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelMh]
            .PlusOne.Value = offsetData.PwmOffsetFromMh.PwmOffsetToP1;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelMh]
            .Zero.Value = offsetData.PwmOffsetFromMh.PwmOffsetToPz;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelMh]
            .MinusH.Value = offsetData.PwmOffsetFromMh.PwmOffsetToMh;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelMh]
            .PlusH.Value = offsetData.PwmOffsetFromMh.PwmOffsetToPh;

        //Ph - m1=-1 , p1=+1, pz=0, mh=-Himage, ph=+0
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPh]
            .MinusOne.Value = offsetData.PwmOffsetFromPh.PwmOffsetToM1;
        // The Ph row reads PwmOffsetFromPh and writes into the DimLevelPh slot.
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPh]
            .PlusOne.Value = offsetData.PwmOffsetFromPh.PwmOffsetToP1;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPh]
            .Zero.Value = offsetData.PwmOffsetFromPh.PwmOffsetToPz;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPh]
            .MinusH.Value = offsetData.PwmOffsetFromPh.PwmOffsetToMh;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelPh]
            .PlusH.Value = offsetData.PwmOffsetFromPh.PwmOffsetToPh;

        //P1 - m1=-1 , p1=+1, pz=0, mh=-Himage, ph=+0
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelP1]
            .MinusOne.Value = offsetData.PwmOffsetFromP1.PwmOffsetToM1;
        // The P1 row reads PwmOffsetFromP1 and writes into the DimLevelP1 slot, completing all
        // five source rows.
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelP1]
            .PlusOne.Value = offsetData.PwmOffsetFromP1.PwmOffsetToP1;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelP1]
            .Zero.Value = offsetData.PwmOffsetFromP1.PwmOffsetToPz;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelP1]
            .MinusH.Value = offsetData.PwmOffsetFromP1.PwmOffsetToMh;
        viewModelOffsets.Parameters[(uint) DataAggregator.DimLevelIndex.DimLevelP1]
            .PlusH.Value = offsetData.PwmOffsetFromP1.PwmOffsetToPh;
    }
    #endregion
}
