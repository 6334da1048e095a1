/*
 * Loads a project file into the activity content when the configuration type is ProjectFile, then
 * reports success through InvokeDone. Text from EncryptedProjectFile or from a .mprj file goes
 * through ConversionDllWrapper.Convert and is deserialized as an XML blob, while other files are
 * opened by FeatureFileHandler directly. The result is stored on the content. Failures record an
 * exit code and message, may wait for the user, and end as terminated, canceled or failed.
 */
using System;
using System.IO;
using ActivitiesInterface;
using ConversionWrapper;
using FeaturesHandler.FileHandler;
using Languages.Resources;
using Languages;

namespace FeaturesHandler.Activity
{
    public class LoadProjectFileActivity : ActivitiesInterface.Activity
    {
        /// <summary>
        /// Shared content object: inputs are read from it, and the step, loaded ProjectFile, exit
        /// code and error message are written back to it.
        /// </summary>
        private readonly ILoadProjectFileActivityContent _activityContent;    
        /// <summary>
        /// Compared exactly, case included, with Path.GetExtension; a match sends the file through
        /// the conversion path even without EncryptedProjectFile content.
        /// </summary>
        private const string ENCRYPTED_EXTENSION = ".mprj";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="activityContent">Data processed in activity</param>
        /// <param name="waitForUserInput">If activity should wait for user input</param>
        public LoadProjectFileActivity(ILoadProjectFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;
        }

        /// <summary>
        /// Activity name
        /// </summary>
        public override string Name { get { return Strings.LocalizedText08; } }

        /// <summary>
        /// Sets back to the first step
        /// </summary>
        protected override void ResetActivity()
        {
            // Set to initial step
            _activityContent.SetCurrentStep(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.ExtractFileData));
        }
        
        /// <summary>
        /// Run the activity
        /// </summary>
        protected override void RunActivity()
        {
            // Set step to open project file
            _activityContent.SetCurrentStep(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.OpenProjectFile));

            // With SkipReloadingFile set, or any configuration type other than ProjectFile,
            // nothing is loaded and the run falls through to the success at the end.
            if (!_activityContent.SkipReloadingFile)
            {
                // Check if the user is loading a project file        
                if (_activityContent.ConfigurationType == ConfigurationTypes.ProjectFile)
                {
                    // First determine encryption                    
                    bool isEncrypted = !string.IsNullOrEmpty(_activityContent.EncryptedProjectFile);                    

                    // Make sure file exists
                    if (!File.Exists(_activityContent.FileLocation) && !isEncrypted)
                    {
                        // Reached only when the file is missing and no in-memory content was
                        // given; with EncryptedProjectFile set, FileLocation is never read, so its
                        // absence is not an error.
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist), LoggableEventArgs.Levels.Error);
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_ProjectFileNotExist), ExitCode.VSERR_FILE_NOT_EXIST_ERROR);                    
                        return;
                    }

                    // Any exception from reading, converting or deserializing is caught and
                    // reported as a wrong or corrupt file with VSERR_FILE_OPEN_ERROR.
                    try
                    {
                        ProjectFile projectFile;

                        // Determine encrypted extension
                        if (Path.GetExtension(_activityContent.FileLocation) == ENCRYPTED_EXTENSION || isEncrypted)
                        {
                            // This is a multiple processor with encryption project file, proceed according to the new format
                            string xmlBlob;

                            // In-memory content wins over the path: with EncryptedProjectFile
                            // non-empty and FileLocation "a.mprj", only the string is converted;
                            // with it empty, the text of a.mprj is read and converted.
                            if (isEncrypted)
                                xmlBlob = ConversionDllWrapper.Convert($"{_activityContent.EncryptedProjectFile}", false);
                            else
                                xmlBlob = ConversionDllWrapper.Convert($"{File.ReadAllText(_activityContent.FileLocation)}", false);

                            projectFile = FeatureFileHandler.DeserializeProjectFileXmlBlob(xmlBlob);
                        }
                        else
                        {                       
                            // Support old file format...
                            projectFile = FeatureFileHandler.OpenProjectFile(_activityContent.FileLocation);
                        }

                        // Put it on the content
                        ExitActivity(projectFile);
                    }
                    catch (Exception)
                    {
                        // Log
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_CannotConvertFile), LoggableEventArgs.Levels.Error);
                        // Prepare error message
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_LoadProjectFileActivity_WrongFileOrCorrupt), ExitCode.VSERR_FILE_OPEN_ERROR);
                        return;
                    }
                }
            }

            // Success is reported both after a load, with ProjectFile set, and when loading was
            // skipped, with ProjectFile left as it was.
            InvokeDone(new SuccessPurpose());
        }

        // Special exit for project file data
        private void ExitActivity(ProjectFile projectFile)
        {
            // Send back project file data
            _activityContent.ProjectFile = projectFile;                        
        }

        /// <summary>
        /// Common failure exit: records the exit code and the OpenProjectFile step with the
        /// message, then ends the activity through exactly one InvokeDone call.
        /// </summary>
        private void ExitActivity(string logMessage, ExitCode exitCode)
        {
            _activityContent.LastExitCode = exitCode;

            // Log error message
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(LoadProjectFileActivityStep), LoadProjectFileActivityStep.OpenProjectFile), logMessage);

            // Waiting comes before the Terminating and UserAction checks, so the outcome reflects
            // what happened during the wait.
            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }

            // Termination outranks a user cancel; FailurePurpose is used only when neither
            // applies.
            if (Terminating)
            {
                InvokeDone(new TerminatedPurpose());
                return;
            }

            // Cancellation?
            if (_activityContent.UserAction == UserAction.Cancel)
            {
                InvokeDone(new CancelPurpose());
                return;
            }

            InvokeDone(new FailurePurpose());
        }
        
    }
}
