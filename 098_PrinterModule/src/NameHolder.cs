/// <summary>
/// Holds one mutable printer name, set by the constructor and readable or replaceable through
/// PrinterName.
/// </summary>
internal class NameHolder
{
    private string printerName;
    public string PrinterName
    {
        get
        {
            return printerName;
        }
        set
        {
            this.printerName = value;
        }
    }
    public NameHolder(string p_PrinterName)
    {
        this.printerName = p_PrinterName;
    }
}
