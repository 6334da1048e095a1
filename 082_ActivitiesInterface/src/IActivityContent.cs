using System;

namespace ActivitiesInterface
{
    /// <summary>
    /// The storage a step works on; every step's own content interface derives from it.
    /// </summary>
    public interface IActivityContent
    {
        /// <summary>
        /// Raised when the storage changes, e.g. when the user picks an action.
        /// </summary>
        event EventHandler StorageChangedEvent;

        UserAction UserAction { get; set; }

        /// <summary>
        /// Set once any step of the run ended other than with success or retry.
        /// </summary>
        bool EarlierActivityFailed { get; set; }

        ExitCode LastExitCode { get; set; }

        /// <summary>
        /// The failed step's name and the message to show for it.
        /// </summary>
        Tuple<string, string> StepAndGuiMessage { get; set; }

        /// <summary>
        /// The failed step's name, the message to show for it and the message's format arguments.
        /// </summary>
        Tuple<string, string, object[]> StepAndGuiMessageParams { get; set; }

        void SetCurrentStep(string step);
    }
}
