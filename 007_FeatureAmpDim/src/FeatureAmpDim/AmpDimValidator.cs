/*
 * Checks and repairs the order of the start/stop voltage and level values held in an
 * AmpDimViewModelData. UpdateValidationStatus marks a pair as failed when the stop voltage plus
 * the model's MinvaluesDistance exceeds the start voltage, or when the stop level exceeds the
 * start level. NormalizeAmpDimValues instead moves one value of each such pair so the rule holds,
 * then marks both values as passing. Both methods throw ArgumentException for a null model or one
 * of another type. When the model reports itself as not valid, both only merge the individual
 * parameter statuses into the group status.
 */
using FeatureGenerics;
using System;
using System.Linq;
using FeatureGenerics.ViewModel;

namespace FeatureAmpDim
{
    static internal class AmpDimValidator
    {

        static internal void UpdateValidationStatus(FeatureViewModel viewModel)
        {
            if (viewModel is null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            
            if (viewModel is AmpDimViewModelData model)
            {

                if (model.IsValid)
                {

                    // Start voltage must sit at least MinvaluesDistance above stop voltage; with
                    // stop 20, distance 5 and start 22, 25 > 22 fails both, while a start of
                    // exactly 25 passes.
                    int maxStopVoltage = model.Values.StopVoltage.Value + model.MinvaluesDistance;
                    int startVoltage = model.Values.StartVoltage.Value;

                    if (maxStopVoltage > startVoltage)
                    {

                        model.Values.StartVoltage.Status = ParameterStatus.Fail;
                        model.Values.StopVoltage.Status = ParameterStatus.Fail;
                        model.Values.StopVoltage.StatusMessage = ColdStartupInstructorStrings.Validator_StartVoltageError;
                        // Both parameters of the pair get the same message, so the error shows on
                        // either field.
                        model.Values.StartVoltage.StatusMessage = model.Values.StopVoltage.StatusMessage;
                    }

                    //StopLevel
                    if (model.Values.StopLevel.Value > model.Values.StartLevel.Value)
                    {

                        // Equal levels are accepted; only a stop level strictly above the start
                        // level fails the pair.
                        model.Values.StopLevel.Status = ParameterStatus.Fail;
                        model.Values.StartLevel.Status = ParameterStatus.Fail;
                        model.Values.StopLevel.StatusMessage = ColdStartupInstructorStrings.Validator_StopLevelError;
                        model.Values.StartLevel.StatusMessage = model.Values.StopLevel.StatusMessage;
                    }

                    model.Values.Status = ParameterStatus.Pass;
                    model.Values.StatusMessage = string.Empty;
                }
                else
                {
                    string statusMessage = null;
                    // Here the group status and message come from combining every parameter's own
                    // status; statusMessage starts as null and is filled through the ref argument.
                    model.Values.Status = ViewModelUtility.GetCombinedStatus(model.Parameters.Values.ToList<Parameter>(), ref statusMessage);
                    model.Values.StatusMessage = statusMessage;
                }
            }
            else
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(AmpDimViewModelData)));
            }
        }


        static internal void NormalizeAmpDimValues(FeatureViewModel viewModel)
        {
            if(viewModel is null)
            {
                throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
            }
            if (viewModel is AmpDimViewModelData model)
            {
                if (model.IsValid)
                {

                    int maxStopVoltage = model.Values.StopVoltage.Value + model.MinvaluesDistance;
                    int startVoltage = model.Values.StartVoltage.Value;
     
                    if (maxStopVoltage > startVoltage)
                    {
                        // The shortfall against the required gap; for stop 20, distance 5 and
                        // start 22 it is 20 + 5 - 22 = 3.
                        int difference = model.Values.StopVoltage.Value + model.MinvaluesDistance - model.Values.StartVoltage.Value;

                        // Lowering the stop voltage is chosen when it stays at or above its Min
                        // (20 - 3 = 17); otherwise the start voltage is raised by the same amount
                        // (22 + 3 = 25). Either way, stop plus distance then equals start.
                        if(model.Values.StopVoltage.Value - difference >= model.Values.StopVoltage.Min)
                        {
                            model.Values.StopVoltage.Value -= difference;
                        }
                        else
                        {
                            model.Values.StartVoltage.Value += difference;
                        }
                        model.Values.StopVoltage.Status = ParameterStatus.Pass;
                        model.Values.StartVoltage.Status = ParameterStatus.Pass;
                    }

                    //StopLevel
                    if (model.Values.StopLevel.Value > model.Values.StartLevel.Value)
                    {

                        // With stop 60 and start 50, diff is 10. Lowering stop by diff makes it
                        // equal to start, so the test amounts to start >= StopLevel.Min; otherwise
                        // start is raised to 60. In both branches the two levels end up equal.
                        int diff = model.Values.StopLevel.Value - model.Values.StartLevel.Value;

                        if (model.Values.StopLevel.Value - diff >= model.Values.StopLevel.Min)
                        {
                            model.Values.StopLevel.Value -= diff;
                        }
                        else
                        {
                            model.Values.StartLevel.Value += diff;
                        }

                        model.Values.StopLevel.Status = ParameterStatus.Pass;
                        model.Values.StartLevel.Status = ParameterStatus.Pass;
                    }

                    // After any adjustment, the group is marked as passing with an empty message.
                    model.Values.Status = ParameterStatus.Pass;
                    model.Values.StatusMessage = string.Empty;
                }
                else
                {
                    string statusMessage = null;
                    model.Values.Status = ViewModelUtility.GetCombinedStatus(model.Parameters.Values.ToList<Parameter>(), ref statusMessage);
                    model.Values.StatusMessage = statusMessage;
                }
            }
            else
            {
                throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(AmpDimViewModelData)));
            }
        }
    }
}
