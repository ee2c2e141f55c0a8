/*
 * Pairs a job ID with the name of its printer.
 */
namespace PrintCatcherV2
{
    public class JobInPrinter
    {
        public int ID { get; set; }
        public string PrinterName { get; set; }
    }
}
