/*
 * Validates a feature file and loads its data into the activity content before reporting success.
 * ResetActivity picks the starting step, and RunActivity waits for user input when configured,
 * honours termination and cancel, then for a FeatureFile configuration checks the path, opens the
 * file through FeatureFileHandler, copies any OEM write protection password, drops the energy
 * meter feature and rejects duplicate or unsupported features. A ProjectFile configuration is
 * rejected as a wrong file. Each failure goes through ExitActivity, which stores the exit code and
 * message and ends as terminated, canceled or failed.
 */
using System;
using System.IO;
using System.Linq;
using ActivitiesInterface;
using FeaturesHandler.FileHandler;
using Languages;
using Languages.Resources;

namespace FeaturesHandler.Activity
{
    public class OpenFileActivity : ActivitiesInterface.Activity
    {
        private readonly IOpenFileActivityContent _activityContent;                
        
        public OpenFileActivity(IOpenFileActivityContent activityContent, bool waitForUserInput)
            : base(activityContent, waitForUserInput)
        {
            _activityContent = activityContent;            
        }

        public override string Name { get { return Strings.LocalizedText16; } }

        /// <summary>
        /// FirstTimeOrBatchCanceled selects LoadFeatureFile, otherwise the step starts at
        /// getUserInput2; the flag is cleared afterwards, so only the first reset after it is set
        /// starts at LoadFeatureFile.
        /// </summary>
        protected override void ResetActivity()
        {            
            // Set first step according to the new task
            if (_activityContent.FirstTimeOrBatchCanceled)            
                _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.LoadFeatureFile));                            
            else            
                _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.getUserInput2));

            // Enable each user step again
            _activityContent.FirstTimeOrBatchCanceled = false;
        }
        
        /// <summary>
        /// SkipReloadingFile bypasses the user wait and every validation, going straight to
        /// success.
        /// </summary>
        protected override void RunActivity()
        {            
            // Check to skip reloading the file
            if (!_activityContent.SkipReloadingFile)
            {
                // Waiting happens before the termination and cancel checks, so those checks see
                // the state left by the user interaction.
                if (WaitForUserInput)
                {
                    WaitForUserToCompleteInteraction();
                }

                // Check for termination
                if (Terminating)
                {
                    InvokeDone(new TerminatedPurpose());
                    return;
                }

                // Cancellation?
                var userAction = _activityContent.UserAction;

                if (userAction == UserAction.Cancel)
                {
                    InvokeDone(new CancelPurpose());
                    return;
                }

                // Set step to processing feature file
                _activityContent.SetCurrentStep(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.ProcessFile));

                InvokeLoggableEvent(Strings.LocalizedText17, LoggableEventArgs.Levels.Warning);

                // Only FeatureFile and ProjectFile are handled; any other configuration type loads
                // nothing and still reaches the success at the end.
                if (_activityContent.ConfigurationType == ConfigurationTypes.FeatureFile)
                {
                    // Check file name is null
                    if (string.IsNullOrEmpty(_activityContent.FileLocation))
                    {
                        // A null or empty path fails with VSERR_INVALID_PARAMETER before
                        // File.Exists is consulted.
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty), LoggableEventArgs.Levels.Error);
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileIsNullOrEmpty), ExitCode.VSERR_INVALID_PARAMETER);
                        return;
                    }

                    // The chosen path is logged before the existence check, so it appears in the
                    // log even when the file is missing.
                    string loggableEvent = string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileChosenMessage), _activityContent.FileLocation);
                    InvokeLoggableEvent(loggableEvent, LoggableEventArgs.Levels.Warning);

                    // Check file exist
                    if (!File.Exists(_activityContent.FileLocation))
                    {
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist), LoggableEventArgs.Levels.Error);
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileDoesNotExist), ExitCode.VSERR_FILE_NOT_EXIST_ERROR);
                        return;
                    }

                    // Only IOException is mapped to VSERR_FILE_OPEN_ERROR; any other exception
                    // from opening the file leaves this method uncaught.
                    try
                    {
                        _activityContent.FeatureConfigFileData = FeatureFileHandler.OpenFeatureFile(_activityContent.FileLocation);

                        // A new OemWriteProtection object receives only the password; when the
                        // file has no write protection, the content's existing OemWriteProtection
                        // is left untouched.
                        if (_activityContent.FeatureConfigFileData.OemWriteProtection != null)
                        {
                            _activityContent.OemWriteProtection = new FeatureGenerics.DataHandler.OemWriteProtection();
                            _activityContent.OemWriteProtection.Password = _activityContent.FeatureConfigFileData.OemWriteProtection.Password;
                        }
                    }
                    catch (IOException)
                    {
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureFileNotOpened), LoggableEventArgs.Levels.Error);
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt), ExitCode.VSERR_FILE_OPEN_ERROR);
                        return;
                    }

                    // Remove energy meter feature from the list
                    if (_activityContent.FeatureConfigFileData.Features.Any(x => x.FeatureId == Utility.FeatureSet.EnergyMeter.FeatureId))
                    {
                        // Find returns the first match and Remove deletes just that entry, so a
                        // file listing the energy meter feature twice still keeps one copy.
                        FeatureGenerics.DataHandler.FeatureData ecoFactoryLinkFeature = _activityContent.FeatureConfigFileData.Features.Find(x => x.FeatureId == Utility.FeatureSet.EnergyMeter.FeatureId);
                        _activityContent.FeatureConfigFileData.Features.Remove(ecoFactoryLinkFeature);
                    }

                    // Check for duplicated features - (The master processor is the entry point of each file (HW or CS))
                    if( FeatureFileHandler.ContainsDuplicateFeatures(_activityContent.FeatureConfigFileData))
                    {
                        // The duplicate check runs on the list after the energy meter entry has
                        // been removed.
                        InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures), LoggableEventArgs.Levels.Error);
                        ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_DuplicateFeatures), ExitCode.VSERR_DUPLICATES_FOUND);
                        return;
                    }

                    // Verify that no features are unsuppported
                    foreach (FeatureGenerics.DataHandler.FeatureData featureData in _activityContent.FeatureConfigFileData.Features.Where(IsUnsupported))
                    {
                        // Returns inside the loop, so only the first unsupported feature in list
                        // order is logged and reported, its FeatureId filling the message
                        // placeholder.
                        InvokeLoggableEvent(string.Format(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported), featureData.FeatureId), LoggableEventArgs.Levels.Error);
                        ExitActivity(string.Format(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_FeatureNotSupported), featureData.FeatureId), ExitCode.VSERR_UNSUPPORTED_FEATURE);
                        return;
                    }
                }
                else if (_activityContent.ConfigurationType == ConfigurationTypes.ProjectFile)                
                {
                    // This activity accepts no project files: a ProjectFile configuration is
                    // always reported as a wrong or corrupt file.
                    InvokeLoggableEvent(Languages.Languages.GetEnglishResourceTextFromResource(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt), LoggableEventArgs.Levels.Error);
                    ExitActivity(Languages.Languages.PrefixWithErrorNumber(ComponentStrings.FeaturesHandler_Activity_SelectFeatureFileActivity_WrongFileOrCorrupt), ExitCode.VSERR_FILE_OPEN_ERROR);
                    return;
                }
            }

            // Successful 
            InvokeDone(new SuccessPurpose());
        }
        
        /// <summary>
        /// Failure exit shared by every validation: records the exit code and the ProcessFile step
        /// with the message, optionally waits, then calls InvokeDone once, termination taking
        /// priority over cancel and failure used otherwise.
        /// </summary>
        private void ExitActivity(string logMessage, ExitCode exitCode)
        {
            _activityContent.LastExitCode = exitCode;

            // Log error message
            _activityContent.StepAndGuiMessage = new Tuple<string, string>(Enum.GetName(typeof(OpenFileActivityStep), OpenFileActivityStep.ProcessFile), logMessage);

            if (WaitForUserInput)
            {
                WaitForUserToCompleteInteraction();
            }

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

        /// <summary>
        /// Linear scan of UnsupportedFeatures: a feature is unsupported when any entry equals its
        /// FeatureId, so an empty list makes every feature supported.
        /// </summary>
        private bool IsUnsupported(FeatureGenerics.DataHandler.FeatureData featureData)
        {
            return _activityContent.UnsupportedFeatures.Any(x => featureData.FeatureId == x);            
        }
    }    
}
