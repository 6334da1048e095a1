/*
 * Saves and loads Schedule objects through an injected file accessor. On save, the Xml choice
 * writes plain XML and any other choice writes an encrypted serialized object. Load gets a load
 * delegate chosen from the path. If reading the file as a whole Schedule throws
 * InvalidOperationException, it reads the file again as a bare list of schedule items and wraps
 * them in a new Schedule. Whatever was loaded is then upgraded, its memory bank details parsed and
 * its command names refreshed, in that order.
 */
using FileHandler;

namespace Scheduler
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;

    using DeviceLayerInterface;

    public partial class ScheduleFileHandler
    {
        private readonly INonStaticFileAccessor _fileAccessor;

        public ScheduleFileHandler(INonStaticFileAccessor fileAccessor)
        {
            _fileAccessor = fileAccessor;
        }

        public void SaveToFile(string filePath, Schedule scheduleToSave, FileExtension fileExtension)
        {
            // Only Xml gives XML output; Mos, the one other value, goes to the encrypted writer.
            if (fileExtension == FileExtension.Xml)
            {
                SaveToXmlFile(filePath, scheduleToSave);
            }
            else
            {
                SaveToSecFile(filePath, scheduleToSave);
            }
        }

        public Schedule Load(string filePath, bool showMemoryBankDetails, Dictionary<int, string> commandsDictionary)
        {
            Func<string, Type, object> loadFunc = SelectLoadMethod(filePath);
            Schedule result = null;
            try
            {
                result = (Schedule)loadFunc(filePath, typeof(Schedule));
                // The caller's dictionary and flag replace whatever values the file held.
                result.CommandsDictionary = commandsDictionary;
                result.ShowMemoryBankDetails = showMemoryBankDetails;
            }
            catch (InvalidOperationException)
            {
                // This fallback reads through the accessor directly, not through the chosen
                // delegate. If it throws, the exception propagates and result stays null.
                var scheduleItems = (List<ScheduleItem>)_fileAccessor.Load(filePath, typeof(List<ScheduleItem>));
                // FileVersion takes the integer value of FileExtension.Xml, which is 0.
                result = new Schedule(showMemoryBankDetails, commandsDictionary) { FileVersion = (int)FileExtension.Xml };
                foreach (var scheduleItem in scheduleItems)
                {
                    result.ScheduleItems.AddLast(scheduleItem);
                }
            }
            finally
            {
                // Result is null when the first load failed and was not caught, or when the
                // fallback threw; the post-load steps are then skipped.
                if (result != null)
                {
                    result.Upgrade();
                    result.ParseMemoryBankDetails();
                    result.UpdateCommandNames();
                }
            }

            return result;
        }

        /// <summary>
        /// Example: "plan.mos" gives "mos" and returns Mos. "plan.MOS" gives Xml, because the match
        /// is case-sensitive against "mos". A path with no extension throws FileFormatException.
        /// </summary>
        private FileExtension GetFileExtension(string filePath)
        {
            string fileExtension = Path.GetExtension(filePath);
            if (string.IsNullOrEmpty(fileExtension))
            {
                throw new FileFormatException();
            }

            fileExtension = fileExtension.Replace(".", string.Empty);
            if (fileExtension.Equals(FileExtension.Mos.ToString().ToLower(CultureInfo.InvariantCulture)))
            {
                return FileExtension.Mos;
            }

            return FileExtension.Xml;
        }

        private void SaveToXmlFile(string filePath, Schedule schedule)
        {
            _fileAccessor.SaveObjectToXml(filePath, schedule, schedule.GetType());
        }

        private void SaveToSecFile(string filePath, Schedule schedule)
        {
            _fileAccessor.SerializeObjectAndEncrypt(schedule, filePath);
        }

        public enum FileExtension
        {
            Xml,
            Mos
        }
    }
}
