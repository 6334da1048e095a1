/*
 * Checks and repairs the schedule of a dipswitch view model, which holds its settings as
 * DipswitchScene entries. ReValidateSchedule only marks an empty schedule as an error, through
 * SetScheduleErrorMessage. ResetInvalidSettings takes the first scene and replaces each of its
 * eight current settings that reports itself invalid with that setting's minimum, marking it as
 * clamped. It then asks the schedule to clip itself. Both public methods accept the generic
 * FeatureViewModel and reject any other model type with ArgumentException.
 */
using FeatureDipswitch;
using FeatureGenerics.Validator;
using FeatureGenerics.ViewModel;
using System;

static class DipswitchScheduleHelper
{
    /// <summary>
    /// A non-empty schedule is left untouched, so an error status set by an earlier call is not
    /// cleared here.
    /// </summary>
    internal static void ReValidateSchedule(FeatureViewModel viewModel)
    {
        DipswitchViewModelData concreteViewModel = viewModel as DipswitchViewModelData;
        
        if(concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(viewModel.FeatureId)));
        }

        if(concreteViewModel.Schedule.Parameters.Count == 0)
        {
            SetScheduleErrorMessage(concreteViewModel);
        }
        
    }

    internal static void ResetInvalidSettings(FeatureViewModel viewModel)
    {
        DipswitchViewModelData concreteViewModel = viewModel as DipswitchViewModelData;

        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(viewModel.FeatureId)));
        }

        // An empty schedule is skipped without error. Only the scene at index 0 is examined, so
        // any further scenes are not checked setting by setting here.
        int n = concreteViewModel.Schedule.Parameters.Count;

        if (n > 0)
        {
            DipswitchScene currentParams = concreteViewModel.Schedule.Parameters[0];
            
            // Whatever made a setting invalid, its value becomes Min, not the nearer bound: with
            // Min 100, an invalid 700 becomes 100. The ClampedValue status records that the value
            // was changed.
            if(!currentParams.Current_Dipswitch_Setting_0.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_0.Value = currentParams.Current_Dipswitch_Setting_0.Min;
                currentParams.Current_Dipswitch_Setting_0.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_1.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_1.Value = currentParams.Current_Dipswitch_Setting_1.Min;
                currentParams.Current_Dipswitch_Setting_1.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_2.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_2.Value = currentParams.Current_Dipswitch_Setting_2.Min;
                currentParams.Current_Dipswitch_Setting_2.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_3.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_3.Value = currentParams.Current_Dipswitch_Setting_3.Min;
                currentParams.Current_Dipswitch_Setting_3.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_4.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_4.Value = currentParams.Current_Dipswitch_Setting_4.Min;
                currentParams.Current_Dipswitch_Setting_4.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_5.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_5.Value = currentParams.Current_Dipswitch_Setting_5.Min;
                currentParams.Current_Dipswitch_Setting_5.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_6.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_6.Value = currentParams.Current_Dipswitch_Setting_6.Min;
                currentParams.Current_Dipswitch_Setting_6.Status = ParameterStatus.ClampedValue;
            }
            if (!currentParams.Current_Dipswitch_Setting_7.IsValid)
            {
                currentParams.Current_Dipswitch_Setting_7.Value = currentParams.Current_Dipswitch_Setting_7.Min;
                currentParams.Current_Dipswitch_Setting_7.Status = ParameterStatus.ClampedValue;
            }
            // Clip runs after all eight per-setting resets, and only when at least one scene
            // exists.
            concreteViewModel.Schedule.Clip();
        }
        
    }
    /// <summary>
    /// Sets an error message to the viewModel indicating that the schedule is empty.
    /// </summary>
    /// <param name="concreteViewModel"></param>
    private static void SetScheduleErrorMessage(DipswitchViewModelData concreteViewModel)
    {
        concreteViewModel.Schedule.Status = ParameterStatus.ErrorValue;
        concreteViewModel.Schedule.StatusMessage = Strings.ScheduleStatusMessage;
    }
}
