using System.Runtime.Serialization;

namespace LocalSaferServer
{
    /// <summary>
    /// The server's settings: saved as XML in Globals.FileSettings and sent to the kiosk's manager
    /// through GetSettings/SetSettings.
    /// </summary>
    [DataContract]
    public class Settings
    {
        /// <summary>
        /// The profile that a new Nedarim Plus user gets; 1 is the default profile.
        /// </summary>
        [DataMember]
        public int DefaultNedarimProfile { get; set; } = 1;

        /// <summary>
        /// Whether a new Nedarim Plus user is allowed at once, without a manager's approval.
        /// </summary>
        [DataMember]
        public bool AutoAllowNedarimUsers { get; set; } = true;
    }
}
