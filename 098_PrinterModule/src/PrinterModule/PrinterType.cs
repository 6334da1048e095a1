namespace PrinterModule
{
    public enum PrinterType
    {
        Unknown,
        DymoLabelWriter450,
        DymoLabelWriter450Turbo,
        ZebraPrinter,
        PdfPrinter
    }
}
