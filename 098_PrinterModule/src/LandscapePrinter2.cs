/*
 * Makes a label printer for the named printer that sets its default pages to landscape and reports
 * a fixed padding of 99 on both axes.
 */
using System.Printing;

namespace PrinterModule;

internal class LandscapePrinter2 : LabelPrinter
{
    internal LandscapePrinter2(string printerName)
        : base(printerName)
    {
        PrintSettings.DefaultPageSettings.Landscape = true;
    }

    internal override int HorizontalPadding
    {
        get
        {
            return 99;
        }
    }

    internal override int VerticalPadding
    {
        get
        {
            return 99;
        }
    }
}
