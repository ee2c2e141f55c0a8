/*
 * Holds a from/to pair of time spans that XML serialization writes as whole seconds under the
 * elements _from and _to, keeping the TimeSpan properties themselves out of the XML.
 */
using System;

namespace MelreNor
{
    public class FromToTime
    {
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan From { get; set; }
        [System.Xml.Serialization.XmlElement("_from")]
        public long FromSeconds
        {
            // The cast truncates toward zero, so a From of 90.7 seconds is written as 90 and reads
            // back as exactly 90 seconds.
            get { return (long)From.TotalSeconds; }
            set { From = TimeSpan.FromSeconds(value); }
        }
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan To { get; set; }
        [System.Xml.Serialization.XmlElement("_to")]
        public long ToSeconds
        {
            get { return (long)To.TotalSeconds; }
            set { To = TimeSpan.FromSeconds(value); }
        }
    }
}
