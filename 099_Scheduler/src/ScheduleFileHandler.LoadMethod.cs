namespace Scheduler
{
    using System;

    public partial class ScheduleFileHandler
    {
        /// <summary>
        /// XML schedules are read by the file accessor; encrypted (.mos) schedules need the
        /// decrypting loader.
        /// </summary>
        private Func<string, Type, object> SelectLoadMethod(string filePath)
        {
            if (GetFileExtension(filePath) == FileExtension.Mos)
            {
                return LoadEncrypted;
            }

            return _fileAccessor.Load;
        }

        /// <summary>
        /// The program encrypts its files with the conversion library (ConversionWrapper), whose
        /// cipher is not part of this code, so no encrypted schedule can be read.
        /// </summary>
        private static object LoadEncrypted(string filePath, Type type)
        {
            throw new NotSupportedException("Encrypted schedule files (.mos) are decrypted by the conversion library (ConversionWrapper), whose cipher is not available; load the schedule as XML instead.");
        }
    }
}
