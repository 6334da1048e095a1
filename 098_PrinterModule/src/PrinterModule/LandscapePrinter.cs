/*
 * Prints like LabelPrinter but on landscape pages, shifting the label down 40 blank pixel rows
 * with no horizontal offset.
 */
using System.Drawing.Printing;
using System.Printing;

namespace PrinterModule
{
    internal class LandscapePrinter : LabelPrinter
    {
        internal LandscapePrinter(string printerName) : base(printerName)
        {
            PrintSettings.DefaultPageSettings.Landscape = true;
        }

        internal override int HorizontalPadding => 0;

        internal override int VerticalPadding => 40;
    }
}
