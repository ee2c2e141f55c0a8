using System.Drawing.Printing;

namespace KioskSafer.print
{
    /// <summary>
    /// A job as PrintJob prints it in this process: its settings, the printer and where its page
    /// images are.
    /// </summary>
    public class PringJob2
    {
        public int JobId { get; set; }

        public string DocumentTitle { get; set; }

        public string PrinterName { get; set; }

        public string ImagesPath { get; set; }

        public int Copies { get; set; }

        public int PagesPerSheet { get; set; }

        public bool Booklet { get; set; }

        public bool IsColor { get; set; }

        public string PageSize { get; set; }

        /// <summary>
        /// 1 for duplex, 0 for single-sided.
        /// </summary>
        public int DuplexState { get; set; }

        public Duplex Duplex
        {
            get
            {
                return DuplexState == 1 ? Duplex.Vertical : Duplex.Simplex;
            }
        }
    }
}
