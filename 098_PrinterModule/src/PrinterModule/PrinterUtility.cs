/*
 * Static helpers that query local printers. WMI Win32_Printer queries report whether a named
 * printer is online and which known label-printer driver it uses. System.Drawing lists the
 * installed and default printer names, and a System.Printing queue status maps to a PrintExitCode.
 * Each method runs its own query and shares no state. PrinterInformation is a name, type and
 * connection record that only this assembly can construct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Printing;

namespace PrinterModule
{
    public static class PrinterUtility
    {
        /// <summary>
        /// Compared with == against the WMI DriverName, so a match must be exact and
        /// case-sensitive.
        /// </summary>
        const string DYMO_PRINTER_TYPE = "DYMO LabelWriter 450";
        const string DYMO_TURBO_PRINTER_TYPE = "DYMO LabelWriter 450 Turbo";
        const string ZEBRA_PRINTER_TYPE = "ZDesigner GX430t";

        public const string NO_DEFAULT_PRINTER = "Default printer is not set.";

        /// <summary>
        /// Returns true only when a printer with exactly this name exists and WorkOffline is false;
        /// an unknown name returns false.
        /// </summary>
        public static bool PrinterIsConnected(string printerName)
        {
            ManagementObjectSearcher pq = new ManagementObjectSearcher("Select * from Win32_Printer");
            foreach (ManagementObject printer in pq.Get())
            {
                string name = (string)printer.GetPropertyValue("Name");
                // WorkOffline is read for every printer enumerated, before the name is checked.
                bool workOffline = (bool)printer.GetPropertyValue("WorkOffline");
                if (name == printerName)
                {
                    if (workOffline)
                        return false;
                    else
                        return true;
                }
            }
            return false;
        }

        public static List<string> AllInstalledPrinters()
        {
            return System.Drawing.Printing.PrinterSettings.InstalledPrinters.Cast<string>().ToList();
        }

        public static string DefaultPrinterName()
        {
            // A new PrinterSettings starts out on the system default printer, so its PrinterName
            // is the default name.
            System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();
            return settings.PrinterName;
        }

        /// <summary>
        /// The first printer whose name matches exactly decides the result, and its driver name
        /// picks the type; an unlisted driver or no matching printer gives Unknown.
        /// </summary>
        public static PrinterType GetPrinterType(string printerName)
        {
            using (ManagementObjectSearcher printerQuery = new ManagementObjectSearcher("SELECT * from Win32_Printer"))
            {
                foreach (ManagementObject printer in printerQuery.Get())
                {
                    string name = (string)printer.GetPropertyValue("Name");
                    string model = (string)printer.GetPropertyValue("DriverName");

                    if (name == printerName)
                    {
                        if (model == DYMO_PRINTER_TYPE)
                            return PrinterType.DymoLabelWriter450;
                        else if (model == DYMO_TURBO_PRINTER_TYPE)
                            return PrinterType.DymoLabelWriter450Turbo;
                        else if (model == ZEBRA_PRINTER_TYPE)
                            return PrinterType.ZebraPrinter;
                        else
                            return PrinterType.Unknown;
                    }
                }
            }

            return PrinterType.Unknown;
        }

        /// <summary>
        /// QueueStatus is a flags value compared by equality, so a combined status such as
        /// Offline|Error matches no branch and stays Other; a status of None (0) maps to
        /// PrintExitCode.None.
        /// </summary>
        internal static PrintExitCode GetExitCode(PrintQueue pq)
        {
            PrintExitCode type = PrintExitCode.Other;

            if (pq.QueueStatus == PrintQueueStatus.Offline)
                type = PrintExitCode.Offline;

            if (pq.QueueStatus == PrintQueueStatus.UserIntervention)
                type = PrintExitCode.UserIntervention;

            if (pq.QueueStatus == PrintQueueStatus.Error)
                type = (PrintExitCode.PrintError);

            if (pq.QueueStatus == PrintQueueStatus.None)
                type = (PrintExitCode.None);
            
            return type;
        }
    }

    public class PrinterInformation
    {
        internal PrinterInformation(string name, PrinterType type, bool connected)
        {
            Name = name;
            Type = type;
            Connected = connected;
        }

        public string Name { get; private set; }
        public PrinterType Type { get; private set; }
        public bool Connected { get; private set; }
    }
}
