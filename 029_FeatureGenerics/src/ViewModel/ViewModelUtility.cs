namespace FeatureGenerics.ViewModel
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion

    /// <summary>
    /// Helpers for parameters that are made of other parameters.
    /// </summary>
    public static class ViewModelUtility
    {
        /// <summary>
        /// Valid when every parameter is valid, else Invalid. The message becomes the messages of
        /// the parameters that are not valid, one a line, in list order.
        /// </summary>
        public static ParameterStatus GetCombinedStatus(List<Parameter> parameters, ref string message)
        {
            return GetCombinedStatus(parameters, ref message, false);
        }

        /// <summary>
        /// As GetCombinedStatus, but a message that several parameters carry appears once.
        /// </summary>
        public static ParameterStatus GetCombinedUniqueStatus(List<Parameter> parameters, ref string message)
        {
            return GetCombinedStatus(parameters, ref message, true);
        }

        private static ParameterStatus GetCombinedStatus(List<Parameter> parameters, ref string message, bool unique)
        {
            var invalid = parameters.Where(p => !p.IsValid).ToList();
            IEnumerable<string> messages = invalid.Select(p => p.StatusMessage).Where(m => !string.IsNullOrEmpty(m));
            if (unique)
            {
                messages = messages.Distinct();
            }

            message = string.Join(Environment.NewLine, messages.ToArray());
            return invalid.Any() ? ParameterStatus.Invalid : ParameterStatus.Valid;
        }
    }
}
