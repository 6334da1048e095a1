/*
 * Checks the selected interface of an interface selection model against the device's capability
 * flags and an upper bound. When a check fails, it marks the parameter with a status and a
 * message. ValidateModel does the work and Validate only forwards to it.
 */
using System;
using System.Windows;

using FeatureGenerics.ViewModel;

using FeatureInterfaceSelection;

using Utility;

static class InterfaceSelectionValidator
{
    #region Public Methods

    public static void ValidateModel(FeatureViewModel viewModel)
    {
        InterfaceSelectionViewModelData dimmingLoadParametersModel = viewModel as InterfaceSelectionViewModelData;
        // A model of any other type, including null, is rejected with an ArgumentException instead
        // of being skipped.
        if (dimmingLoadParametersModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, ClassStructure.classNameInterfaceSelViewModeData));
        }

        // Each check only sets a failing status and never clears one, so an earlier status stays
        // when all checks pass. Value 1 fails without Has1To10V, 3 fails without HasAmpDim, and 4
        // fails without HasLineSwitch.
        if (!dimmingLoadParametersModel.Has1To10V && (dimmingLoadParametersModel.SelectedInterface.Value == 1))
        {
            dimmingLoadParametersModel.SelectedInterface.Status = FeatureGenerics.ViewModel.ParameterStatus.UnverifiableHighLimit;
            dimmingLoadParametersModel.SelectedInterface.StatusMessage = Strings.ModeLabel;
        }

        if (!dimmingLoadParametersModel.HasAmpDim && (dimmingLoadParametersModel.SelectedInterface.Value == 3))
        {
            dimmingLoadParametersModel.SelectedInterface.Status = FeatureGenerics.ViewModel.ParameterStatus.UnverifiableHighLimit;
            dimmingLoadParametersModel.SelectedInterface.StatusMessage = Strings.EnableLabel;
        }

        if (!dimmingLoadParametersModel.HasLineSwitch && (dimmingLoadParametersModel.SelectedInterface.Value == 4))
        {
            dimmingLoadParametersModel.SelectedInterface.Status = FeatureGenerics.ViewModel.ParameterStatus.UnverifiableHighLimit;
            dimmingLoadParametersModel.SelectedInterface.StatusMessage = Strings.Caption;
        }

        // Any value above 4 fails regardless of the flags; for example, 5 gets the description
        // message. Values 0 and 2 pass every check here.
        if (dimmingLoadParametersModel.SelectedInterface.Value > 4)
        {
            dimmingLoadParametersModel.SelectedInterface.Status = FeatureGenerics.ViewModel.ParameterStatus.UnverifiableHighLimit;
            dimmingLoadParametersModel.SelectedInterface.StatusMessage = Strings.Description;
        }
    }

    public static void Validate(FeatureViewModel viewModel)
    {
        ValidateModel(viewModel);
    }
    #endregion Public Methods
}
