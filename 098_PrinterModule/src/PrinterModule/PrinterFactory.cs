/*
 * Picks the IPrinter for a printer type: PdfPrinter gets LandscapePrinter2, ZebraPrinter gets
 * LandscapePrinter, and any other value falls back to LabelPrinter.
 */
namespace PrinterModule
{
    public static class PrinterFactory
    {
        public static IPrinter CreatePrinter(string printerName, PrinterType printerType)
        {
            switch (printerType)
            {
                case PrinterType.PdfPrinter:
                    return new LandscapePrinter2(printerName);
                case PrinterType.ZebraPrinter:
                    return new LandscapePrinter(printerName);
                default:
                    return new LabelPrinter(printerName);
            }
        }
    }
}
