/*
 * Turns the AOC current, scaled by the ALO percentage when the feature is enabled, into a PWM
 * width by linear interpolation between calibration points that pair AocValues with PwmWidthValues
 * by index; otherwise returns the model's PwmWidth unchanged.
 */
using System;
using System.Linq;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureAlo
{
    public static class AloUtility
    {
        public static int CalculatePwmWidthValue(AloViewModelData model)
        {
            // Both lists need at least NumberOfPoints entries so the index lookups stay in range,
            // and zero points means there is no table.
            if (model.AocValues.Count >= model.NumberOfPoints && model.PwmWidthValues.Count >= model.NumberOfPoints && model.NumberOfPoints != 0)
            {
                if (model.AocEnabled)
                {
                    var current_MA = Convert.ToInt32(model.AocValue);
                    if (model.AloValue.Value > 0 && model.FeatureEnabled)
                    {
                        // AocValue 300 with AloValue 75 gives 225; Convert.ToInt32 on a decimal
                        // rounds halves to even.
                        current_MA = Convert.ToInt32((decimal)model.AocValue * ((decimal)model.AloValue.Value / 100));
                    }

                    var max = model.AocValues.Take(model.NumberOfPoints).Max();
                    var min = model.AocValues.Take(model.NumberOfPoints).Min();
                    // Clamped to the calibration range of the first NumberOfPoints entries.
                    if (current_MA < min)
                        current_MA = min;
                    else if (current_MA > max)
                        current_MA = max;
                    
                    if (model.AocValue > 0 && model.AloValue.Value > 0 && current_MA > 0)
                    {
                        int closeBelowAocValue = model.AocValues.Take(model.NumberOfPoints).LastOrDefault(x => x <= current_MA);

                        int closeAboveAocValue = model.AocValues.Take(model.NumberOfPoints).FirstOrDefault(x => x > current_MA);

                        // FindIndex searches the whole list, not just the first NumberOfPoints,
                        // and both a match at 0 and no match give index 0.
                        int curPwmWidthIndex = model.AocValues.FindIndex(x => x == closeBelowAocValue) > 0 ?
                            model.AocValues.FindIndex(x => x == closeBelowAocValue) :
                            0;

                        // With no point above the current, the last valid entry is used, and
                        // closeAboveAocValue stays 0.
                        int maxPwmWidthIndex = model.AocValues.FindIndex(x => x == closeAboveAocValue) > 0 ?
                            model.AocValues.FindIndex(x => x == closeAboveAocValue) :
                            model.NumberOfPoints - 1;
                        int curPwmWidth = model.PwmWidthValues[curPwmWidthIndex];
                        int maxPwmWidth = model.PwmWidthValues[maxPwmWidthIndex];

                        // Integer interpolation: points 200→20 and 300→30 with current 225 give
                        // 25*10/100+20 = 22.
                        int aloPwmAmount = (current_MA - closeBelowAocValue) * (maxPwmWidth - curPwmWidth) / (closeAboveAocValue - closeBelowAocValue) + curPwmWidth;

                        return aloPwmAmount;
                    }
                }
            }

            // Fallback when the table is short, AOC is off, or a value is not positive.
            return model.PwmWidth;
        }
    }
}
