/*
 * Prints a bitmap label on a named Windows printer and reports the outcome through
 * PrintCommandIssued. Print pads the bitmap into _labelBitmap. The PrintPage handler draws it, and
 * the EndPrint handler disposes it and then reads the print queue's exit code. Invalid-printer and
 * Win32 exceptions, and a queue that cannot be opened, are reported through the event instead of
 * being thrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Printing;

namespace PrinterModule
{
    /// <inheritdoc />
    internal class LabelPrinter : IPrinter
    {
        /// <summary>
        /// X and Y stay 0, so a plain LabelPrinter adds no padding. PrintSettings is built here so
        /// subclass constructors can adjust it afterwards.
        /// </summary>
        internal LabelPrinter(string printerName)
        {
            X = 0;
            Y = 0;
            PrintSettings = new PrinterSettings {PrinterName = printerName};
        }

        /// <inheritdoc />
        public event EventHandler<PrinterEventArgs> PrintCommandIssued;

        public void Print(Bitmap labelData)
        {
            // This must be set before Print starts the job, because both handlers read this field.
            _labelBitmap = EnlargeBitmap(labelData);
            try
            {
                using (var printDoc = new PrintDocument
                {
                    PrinterSettings = PrintSettings,
                    PrintController = new StandardPrintController()
                })
                {
                    printDoc.PrintPage += PrintLabel;
                    printDoc.EndPrint += EndOfUnstableWinApi;
                    // This call is synchronous. PrintLabel never sets HasMorePages, so one page
                    // prints and then EndPrint fires.
                    printDoc.Print();
                }
            }
            catch (InvalidPrinterException ex)
            {
                PrintCommandIssued?.Invoke(this,
                    new PrinterEventArgs(PrintExitCode.InvalidPrinterConfig, null, ex.Message));
            }
            catch (Win32Exception ex)
            {
                PrintCommandIssued?.Invoke(this,
                    new PrinterEventArgs(PrintExitCode.UnspecifiedPrinterError, ex.NativeErrorCode, ex.Message));
            }
        }

        private void PrintLabel(object sender, PrintPageEventArgs ppeArgs)
        {
            var gfxPrinter = ppeArgs.Graphics;
            // Drawing at a point scales the image by its resolution. At 900 DPI, an
            // 1800-pixel-wide label prints 2 inches wide.
            gfxPrinter.DrawImage(_labelBitmap, new PointF(0, 0));
        }

        private void EndOfUnstableWinApi(object sender, EventArgs e)
        {
            // Disposing here is possible because no page is drawn after EndPrint.
            _labelBitmap.Dispose();
            CheckForErrors();
        }

        private void CheckForErrors()
        {
            // System.Printing
            var server = new LocalPrintServer();
            var queue = GetPrintQueue(server, PrintSettings.PrinterName);
            PrintExitCode exitCode;
            if (queue != null)
            {
                exitCode = PrinterUtility.GetExitCode(queue);
            }
            else
                return;

            PrintCommandIssued?.Invoke(this, new PrinterEventArgs(exitCode, null, string.Empty));
        }

        private PrintQueue GetPrintQueue(PrintServer server, string printerName)
        {
            try
            {
                return new PrintQueue(server, printerName,
                    PrintSystemDesiredAccess.AdministratePrinter);
            }
            catch (PrintQueueException ex)
            {
                // The case is chosen from the exception text: this phrase maps to PrinterNotFound
                // and anything else to UnspecifiedPrinterError. Both cases return null.
                if (ex.Message.Contains("does not exist"))
                {
                    PrintCommandIssued?.Invoke(this,
                        new PrinterEventArgs(PrintExitCode.PrinterNotFound, default, string.Empty));
                    return null;
                }

                PrintCommandIssued?.Invoke(this,
                    new PrinterEventArgs(PrintExitCode.UnspecifiedPrinterError, default, string.Empty));
                return null;
            }
        }

        private Bitmap EnlargeBitmap(Bitmap bitmap)
        {
            // Padding enlarges the canvas and offsets the image. With vertical padding 40, a
            // 300x200 label becomes 300x240 with 40 blank rows at the top.
            var largeBitmap = new Bitmap(bitmap.Width + HorizontalPadding, bitmap.Height + VerticalPadding);
            largeBitmap.SetResolution(DPI, DPI); //always at 900 otherwise you muck up the text size!
            using (var gfx = Graphics.FromImage(largeBitmap))
            {
                gfx.SmoothingMode = SmoothingMode.AntiAlias;
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                gfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                gfx.DrawImage(bitmap, HorizontalPadding, VerticalPadding);
                gfx.Flush();
            }
            return largeBitmap;
        }

        internal virtual int HorizontalPadding => X;

        internal virtual int VerticalPadding => Y;

        protected PrinterSettings PrintSettings { get; set; }
        private const int DPI = 900;
        private Bitmap _labelBitmap;
        private readonly int X;
        private readonly int Y;
    }
}
