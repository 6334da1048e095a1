/*
 * Event data describing one feature's outcome: its name, a success value, a message, an optional
 * title and a communication action.
 */
using System;

namespace FeatureGenerics
{
    public class ResultEventArgs : EventArgs
    {
        public ResultEventArgs(string featureName, Success success, string message, CommunicationAction action)
        {
            this.FeatureName = featureName;
            this.Success = success;
            this.Message = message;
            this.CommunicationAction = action;
        }
        /// <summary>
        /// Runs the four-argument constructor first, then sets Title.
        /// </summary>
        public ResultEventArgs(string featureName, Success success, string message, CommunicationAction action, string title) : this(featureName, success, message, action)
        {
            this.Title = title;
        }

        /// <summary>
        /// Leaves every property at its default, so each one must be assigned through its setter.
        /// </summary>
        public ResultEventArgs() { }

        public string FeatureName { get; set; }

        public Success Success { get; set; }

        public string Message { get; set; }

        public string Title { get; set; }

        public CommunicationAction CommunicationAction { get; set; }


    }
}
