/*
 * Four printing modes, numbered zero to three in declaration order.
 */
namespace MelreNor
{
    public enum PrinterType
    {
        UseBuiltInPrinters,
        UsePostScriptPrinter,
        UseVirtualPrinter,
        UsePrinterMonitor
    }
}
