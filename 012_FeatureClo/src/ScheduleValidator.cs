using FeatureClo;
using FeatureGenerics.ViewModel;
using System;
using System.Linq;
using System.Text;


/// <summary>
/// Static class responsible for validating <see cref="FeatureClo.CLOViewModelData"/> ViewModel.
/// </summary>  
internal static class ScheduleValidator
{
    #region Constants

    private const int FirstIndex = 0;
    private const int WorkingHoursDefault = 0;
    private const int DimLevelDefault = 0;
    private const int HumanReadableOffset = 1;
    private const int IndexIncrement = 1;

    #endregion

    #region Public Methods

    /// <summary>
    /// Marks the schedule invalid when it holds too many scenes and validates its scenes.
    /// </summary>
    /// <param name="viewModel">The validated ViewModel. It has to be valid for the feature.</param>
    /// <exception cref="ArgumentException">Thrown when the view model is null or of the wrong type.</exception>
    internal static void EnforceSceneLimit(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var cloViewModel = viewModel as CLOViewModelData;
        if (cloViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOViewModelData)));
        }


        // The scenes are still validated afterwards, but Validate returns early once the schedule
        // is invalid.
        if (cloViewModel.Schedule.Parameters.Count > cloViewModel.MaxNumberOfScenes)
        {
            cloViewModel.Schedule.Status = ParameterStatus.Invalid;
        }

        Validate(cloViewModel);
    }

    /// <summary>
    /// Trims the scenes to the allowed number, corrects their values and sorts them.
    /// </summary>
    /// <param name="viewModel">The validated ViewModel. It has to be valid for the feature.</param>
    /// <exception cref="ArgumentException">Thrown when the view model is null or of the wrong type.</exception>
    internal static void NormalizeScenes(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var cloViewModel = (viewModel as CLOViewModelData);
        if (cloViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(CLOViewModelData)));
        }

        if (cloViewModel.Schedule.Parameters.Count > cloViewModel.MaxNumberOfScenes)
        {
            // This removes Count minus MaxNumberOfScenes items, leaving exactly MaxNumberOfScenes.
            // For example, with 10 scenes and a limit of 8, 2 are removed and 8 remain.
            cloViewModel.Schedule.Parameters.RemoveRange(cloViewModel.MaxNumberOfScenes, cloViewModel.Schedule.Parameters.Count - cloViewModel.MaxNumberOfScenes);
        }

        // Corrections run on the trimmed list and before sorting, so each scene is compared with
        // its neighbour in the list's current order.
        Update(cloViewModel);
        // An empty schedule cannot be corrected, so it is marked invalid instead.
        if (cloViewModel.Schedule.Parameters.Count != 0)
        {
            cloViewModel.Schedule.Parameters[FirstIndex].WorkingHours.Value = WorkingHoursDefault;
            cloViewModel.Schedule.Parameters[FirstIndex].WorkingHours.Status = ParameterStatus.Valid;
        }
        else
        {
            cloViewModel.Schedule.Status = ParameterStatus.Invalid;
            cloViewModel.Schedule.StatusMessage = Strings.CLOIncorrectScene;
        }

        cloViewModel.Schedule.Parameters.Sort();
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Validates the view model.
    /// </summary>
    /// <param name="viewModel"></param>
    private static void Validate(CLOViewModelData viewModel)
    {
        // A schedule already marked invalid, for example by the scene limit, keeps its status and
        // gets no per-scene messages.
        if (viewModel.Schedule.IsValid == false)
        {
            return;
        }

        int previousWorkingHours = WorkingHoursDefault;
        int previousDimLevel = DimLevelDefault;
        int index = FirstIndex;
        var stringBuilder = new StringBuilder();

        foreach (var scene in viewModel.Schedule.Parameters)
        {
            if (index == FirstIndex)
            {
                // A first scene that does not start at zero is flagged on the scene itself, not in
                // the schedule message. On its own it does not make the schedule invalid.
                if (scene.WorkingHours.Value != WorkingHoursDefault)
                {
                    scene.WorkingHours.StatusMessage = string.Format(Strings.CLOIncorrectWorkingHours0, FirstIndex + HumanReadableOffset);
                    scene.WorkingHours.Status = ParameterStatus.Invalid;
                }
            }
            else
            {
                // Times must never decrease. Equal times are allowed, but only with the same dim
                // level, which the next check enforces.
                if (scene.WorkingHours.Value < previousWorkingHours)
                {
                    // Messages for all faulty scenes are collected, so one validation reports
                    // every scene at once. Scene numbers are one-based.
                    stringBuilder.Append(string.Format(Strings.CLOIncorrectWorkingHoursHigher, index + HumanReadableOffset));
                }
                else if (scene.WorkingHours.Value == previousWorkingHours && scene.DimLevel.Value != previousDimLevel)
                {
                    stringBuilder.Append(string.Format(Strings.CLOIncorrectWorkingHoursSame, index + HumanReadableOffset));
                }
            }

            previousWorkingHours = scene.WorkingHours.Value;
            previousDimLevel = scene.DimLevel.Value;
            index += IndexIncrement;
        }

        // The schedule is made invalid only if at least one later scene broke the ordering rules.
        if (stringBuilder.Length > 0)
        {
            viewModel.Schedule.StatusMessage = stringBuilder.ToString();
            viewModel.Schedule.Status = ParameterStatus.Invalid;
        }
    }

    /// <summary>
    /// Update Working Hours and Dim Level values so that the scenes are consistent.
    /// </summary>
    /// <param name="viewModel"></param>
    private static void Update(CLOViewModelData viewModel)
    {
        int previousWorkingHours = WorkingHoursDefault;
        int previousDimLevel = DimLevelDefault;
        int index = FirstIndex;
        foreach (var scene in viewModel.Schedule.Parameters)
        {
            if (index == FirstIndex)
            {
                if (scene.WorkingHours.Value != WorkingHoursDefault)
                {
                    viewModel.Schedule.Parameters[FirstIndex].WorkingHours.Value = WorkingHoursDefault;
                    viewModel.Schedule.Parameters[FirstIndex].WorkingHours.Status = ParameterStatus.Valid;
                }

            }
            else
            {
                if (scene.WorkingHours.Value < previousWorkingHours)
                {
                    // A time earlier than the previous scene's is raised to equal it, and the
                    // scene takes over the previous dim level, as the dim-level rule asks of an
                    // equal-time pair.
                    viewModel.Schedule.Parameters[index].WorkingHours.Value = previousWorkingHours;
                    viewModel.Schedule.Parameters[index].WorkingHours.Status = ParameterStatus.Valid;
                    viewModel.Schedule.Parameters[index].DimLevel.Value = previousDimLevel;
                    viewModel.Schedule.Parameters[index].DimLevel.Status = ParameterStatus.Valid;
                }
                else if (scene.WorkingHours.Value == previousWorkingHours && scene.DimLevel.Value != previousDimLevel)
                {
                    // A scene with the same time as the previous one takes over that scene's dim
                    // level.
                    viewModel.Schedule.Parameters[index].DimLevel.Value = previousDimLevel;
                    viewModel.Schedule.Parameters[index].DimLevel.Status = ParameterStatus.Valid;
                }
            }

            // These are read after any correction above, so a raised time or copied dim level
            // becomes the baseline for the next scene.
            previousWorkingHours = scene.WorkingHours.Value;
            previousDimLevel = scene.DimLevel.Value;
            index += IndexIncrement;
        }
    }
    #endregion
}
