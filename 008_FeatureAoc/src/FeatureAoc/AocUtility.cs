/*
 * Converts the model's AOC current into a PWM width by linear interpolation over paired AOC and
 * PWM width calibration points, scaled first by an ALO percentage when ALO is enabled.
 */
using System.Linq;

namespace FeatureAoc
{
    public static class AocUtility
    {
        public static int CalculatePwmWidthValue(AocViewModelData model)
        {
            // If either list has fewer than NumberOfPoints entries, or the count is zero, the
            // stored PwmWidth is returned unchanged.
            if (model.AocValues.Count >= model.NumberOfPoints && model.PwmWidthValues.Count >= model.NumberOfPoints && model.NumberOfPoints != 0)
            {
                var current_MA = System.Convert.ToInt32(model.AocValue.Value);

                if (model.AloEnabled)
                {
                    if (model.AloValue > 0)
                    {
                        // Decimal math: AocValue 200 with AloValue 50 gives 100.
                        current_MA = System.Convert.ToInt32(model.AocValue.Value * (model.AloValue / 100M));
                    }
                }

                var maxAocValue = model.AocValues.Take(model.NumberOfPoints).Max();
                var minAocValue = model.AocValues.Take(model.NumberOfPoints).Min();
                int pinPwmWidthBelow;
                int pinPwmWidthAbove;

                if (current_MA < minAocValue)
                {
                    current_MA = minAocValue;
                }
                else if (current_MA > maxAocValue)
                {
                    current_MA = maxAocValue;
                }

                // Example: points 100, 200, 300 with widths 10, 20, 30 and a current of 150 pick
                // 100 and 200 at indices 0 and 1. That gives (150-100)*(20-10)/(200-100)+10 = 15,
                // using integer division.
                var closeBelowAocValue = model.AocValues.Take(model.NumberOfPoints).LastOrDefault(x => x <= current_MA);
                var closeAboveAocValue = model.AocValues.Take(model.NumberOfPoints).FirstOrDefault(x => x > current_MA);
                // A miss (-1) or a match at index 0 maps to 0 for the lower point and to
                // NumberOfPoints - 1 for the upper one.
                var closeBelowAocValueIndex = model.AocValues.FindIndex(x => x == closeBelowAocValue) > 0 ?
                model.AocValues.FindIndex(x => x == closeBelowAocValue) : 0;
                var closeAboveAocValueIndex = model.AocValues.FindIndex(x => x == closeAboveAocValue) > 0 ?
                model.AocValues.FindIndex(x => x == closeAboveAocValue) : (model.NumberOfPoints - 1);

                pinPwmWidthBelow = model.PwmWidthValues[closeBelowAocValueIndex];
                pinPwmWidthAbove = model.PwmWidthValues[closeAboveAocValueIndex];

                var currentPwmWidth = (current_MA - closeBelowAocValue) * (pinPwmWidthAbove - pinPwmWidthBelow) / (closeAboveAocValue - closeBelowAocValue) + pinPwmWidthBelow;
                return currentPwmWidth;
            }
            return model.PwmWidth;
        }
    }
}
