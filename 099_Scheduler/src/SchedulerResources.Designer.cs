namespace Scheduler
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal partial class SchedulerResources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SchedulerResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Scheduler.SchedulerResources", typeof(SchedulerResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        internal static string CmdItem_ErrorMessage => ResourceManager.GetString("CmdItem_ErrorMessage", resourceCulture);

        internal static string CmdItem_Label => ResourceManager.GetString("CmdItem_Label", resourceCulture);

        internal static string CmdItem_ToString => ResourceManager.GetString("CmdItem_ToString", resourceCulture);

        internal static string CmdItem_UnknownCommand => ResourceManager.GetString("CmdItem_UnknownCommand", resourceCulture);

        internal static string CmdItem_WrongItemClicked => ResourceManager.GetString("CmdItem_WrongItemClicked", resourceCulture);

        internal static string CommandExecutor_ExecuteConversionError => ResourceManager.GetString("CommandExecutor_ExecuteConversionError", resourceCulture);

        internal static string CommandExecutor_ExecuteNoResultError => ResourceManager.GetString("CommandExecutor_ExecuteNoResultError", resourceCulture);

        internal static string CommandExecutor_ExecutingCommand => ResourceManager.GetString("CommandExecutor_ExecutingCommand", resourceCulture);

        internal static string DcItem_ToString => ResourceManager.GetString("DcItem_ToString", resourceCulture);

        internal static string DelayCommand_CmdErrorMessage => ResourceManager.GetString("DelayCommand_CmdErrorMessage", resourceCulture);

        internal static string DelayCommand_ExecutingCommand => ResourceManager.GetString("DelayCommand_ExecutingCommand", resourceCulture);

        internal static string DelayCommand_Label => ResourceManager.GetString("DelayCommand_Label", resourceCulture);

        internal static string DelayCommand_ToString => ResourceManager.GetString("DelayCommand_ToString", resourceCulture);

        internal static string DownloadBulk_CmdErrorMessage => ResourceManager.GetString("DownloadBulk_CmdErrorMessage", resourceCulture);

        internal static string DownloadExecutor_DownloaderFileNamePrefix => ResourceManager.GetString("DownloadExecutor_DownloaderFileNamePrefix", resourceCulture);

        internal static string Report_CmdErrorMessage => ResourceManager.GetString("Report_CmdErrorMessage", resourceCulture);

        internal static string ScheduleItem_LogCscResponseError => ResourceManager.GetString("ScheduleItem_LogCscResponseError", resourceCulture);

        internal static string ScheduleItem_LogDoesNotMatchError => ResourceManager.GetString("ScheduleItem_LogDoesNotMatchError", resourceCulture);

        internal static string ScheduleItem_LogErrorMessage => ResourceManager.GetString("ScheduleItem_LogErrorMessage", resourceCulture);

        internal static string ScheduleItem_LogResponseMismatch => ResourceManager.GetString("ScheduleItem_LogResponseMismatch", resourceCulture);

        internal static string Schedule_ACDevicesError => ResourceManager.GetString("Schedule_ACDevicesError", resourceCulture);

        internal static string Schedule_BeginForWithoutEndForError => ResourceManager.GetString("Schedule_BeginForWithoutEndForError", resourceCulture);

        internal static string Schedule_CannotLoadFileError => ResourceManager.GetString("Schedule_CannotLoadFileError", resourceCulture);

        internal static string Schedule_CannotSaveFileError => ResourceManager.GetString("Schedule_CannotSaveFileError", resourceCulture);

        internal static string Schedule_OfflinePreviouslyOfflineErrorMessage => ResourceManager.GetString("Schedule_OfflinePreviouslyOfflineErrorMessage", resourceCulture);

        internal static string Schedule_OfflineWentOfflineErrorMessage => ResourceManager.GetString("Schedule_OfflineWentOfflineErrorMessage", resourceCulture);

        internal static string ScheduleWriter_CmdErrorMessage => ResourceManager.GetString("ScheduleWriter_CmdErrorMessage", resourceCulture);
    }
}
