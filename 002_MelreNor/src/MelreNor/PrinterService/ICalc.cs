using System.Printing;
using System.ServiceModel;

namespace MelreNor.PrinterService
{
    /// <summary>
    /// Operation names, GetPrinterSate included, are part of the contract. Renaming one breaks
    /// clients that were built against the service.
    /// </summary>
    [ServiceContract]
    public interface ICalc
    {
        [OperationContract]
        int Add(int a, int b);

        [OperationContract]
        int Sub(int a, int b);

        [OperationContract]
        bool Print(PringJob job);

        [OperationContract]
        bool TestPrint(string printerName, string text);

        [OperationContract]
        PrinterState GetPrinterSate(string printerName);

        [OperationContract]
        PrintQueueStatus GetPrinterStatus(string printerName);
    }
}
