using System.Drawing;
using PrinterModule;
using Xunit;

namespace Tests.PrinterModuleTests
{
    public class PrinterModuleTests
    {
        // Under Mono a printer name CUPS does not list fails inside PrinterSettings; the empty name
        // (the default printer) works with or without printers.
        [Theory]
        [InlineData(PrinterType.PdfPrinter, "LandscapePrinter2")]
        [InlineData(PrinterType.ZebraPrinter, "LandscapePrinter")]
        [InlineData(PrinterType.DymoLabelWriter450, "LabelPrinter")]
        [InlineData(PrinterType.DymoLabelWriter450Turbo, "LabelPrinter")]
        [InlineData(PrinterType.Unknown, "LabelPrinter")]
        public void FactoryChoosesThePrinterClassForTheType(PrinterType type, string printerClass)
        {
            Assert.Equal(printerClass, PrinterFactory.CreatePrinter(string.Empty, type).GetType().Name);
        }

        [Fact]
        public void PrintWithoutAnInstalledPrinterReportsInvalidPrinterConfig()
        {
            // Never send a label to a real printer: this runs only where none is installed.
            if (PrinterUtility.AllInstalledPrinters().Count > 0)
                return;
            var printer = PrinterFactory.CreatePrinter(PrinterUtility.DefaultPrinterName(), PrinterType.ZebraPrinter);
            PrinterEventArgs result = null;
            printer.PrintCommandIssued += (s, e) => result = e;

            using (var label = new Bitmap(20, 10))
                printer.Print(label);

            Assert.Equal(PrintExitCode.InvalidPrinterConfig, result.ExitCode);
            Assert.Null(result.Win32ErrorCode);
        }
    }
}
