using System.Runtime.Serialization;

namespace MelreNor.PrinterService
{
    /// <summary>
    /// The printer service's state of a printer; the kiosk only shows it as text.
    /// </summary>
    [DataContract]
    public enum PrinterState
    {
    }
}
