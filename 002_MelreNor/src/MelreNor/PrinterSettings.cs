/*
 * Holds one printer's display and real names, duplex and color flags, four per-page costs and a
 * free-printer flag.
 */
namespace MelreNor
{
  public class PrinterSettings
  {
    public string PrinterTitle { get; set; }

    public string RealPrinterName { get; set; }

    public bool CanDuplex { get; set; }

    public int BlackPageCost { get; set; }

    public int ColorPageCost { get; set; }

    public int BlackDuplexPageCost { get; set; }

    public int ColorDuplexPageCost { get; set; }

    public bool CanColor { get; set; }

    public bool IsFreePrinter { get; set; }
  }
}
