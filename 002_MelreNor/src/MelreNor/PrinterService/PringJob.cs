using System.Runtime.Serialization;

namespace MelreNor.PrinterService
{
    /// <summary>
    /// A job as the printer service receives it.
    /// </summary>
    [DataContract]
    public class PringJob
    {
        [DataMember]
        public int JobId { get; set; }

        [DataMember]
        public string DocumentTitle { get; set; }

        [DataMember]
        public string PrinterName { get; set; }

        [DataMember]
        public string ImagesPath { get; set; }

        /// <summary>
        /// Not checked here, so 0 or a negative count reaches the printer service as it is.
        /// </summary>
        [DataMember]
        public int Copies { get; set; }

        [DataMember]
        public int PagesPerSheet { get; set; }

        [DataMember]
        public bool IsDuplex { get; set; }

        [DataMember]
        public bool Booklet { get; set; }

        [DataMember]
        public bool IsColor { get; set; }

        [DataMember]
        public bool DeleteAfterPrinting { get; set; }
    }
}
