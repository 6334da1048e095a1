using System;
using System.Drawing;

namespace PrinterModule
{
    /// <summary>
    /// A label printer: prints a label bitmap and reports the outcome through PrintCommandIssued.
    /// </summary>
    public interface IPrinter
    {
        event EventHandler<PrinterEventArgs> PrintCommandIssued;

        void Print(Bitmap labelData);
    }
}
