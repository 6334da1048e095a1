/*
 * Carries the outcome of a print attempt: an exit code, an optional native Win32 error code and a
 * message.
 */
using System;

namespace PrinterModule
{
    public class PrinterEventArgs : EventArgs
    {
        public PrinterEventArgs(PrintExitCode exitCode, int? win32ErrorCode, string exceptionMessage)
        {
            ExitCode = exitCode;
            ExceptionMessage = exceptionMessage;
            Win32ErrorCode = win32ErrorCode;
        }

        public PrintExitCode ExitCode { get; set; }
        public int? Win32ErrorCode { get; set; }
        public string ExceptionMessage { get; set; }

        public string ToStringCustom()
        {
            // A null Win32ErrorCode formats as empty text, so the line ends at "Win32Error:" with
            // no number.
            return string.Format("Printer message:\n{0}\nWin32Error:{1}", ExceptionMessage, Win32ErrorCode);
        }
    }
}
