/*
 * Clamps an APL width value into the range spanned by the model's APLValues list, then stores the
 * result back on the model.
 */
using System;
using System.Linq;

namespace FeatureAPL
{
    public static class APLUtility
    {
        public static int CalculatePwmWidthValue(APLViewModelData model)
        {
            int pwmWidth;
            // A zero or negative AplValue falls back to the APLValue parameter's value.
            if (model.AplValue <= 0)
            {
                pwmWidth = Convert.ToInt32(model.APLValue.Value);
            }
            else
            {
                pwmWidth = Convert.ToInt32(model.AplValue);
            }

            // Max and Min throw if APLValues is empty.
            int maxApdValue = model.APLValues.Max();
            int minApdValue = model.APLValues.Min();

            // For example, 9000 with APLValues {200, 5000} becomes 5000.
            if (pwmWidth< minApdValue)
            {
                pwmWidth = minApdValue;
            }
            else if (pwmWidth > maxApdValue)
            {
                pwmWidth = maxApdValue;
            }
            // The clamped value replaces AplValue as well as being returned.
            return model.AplValue = pwmWidth;
        }
    }
}
