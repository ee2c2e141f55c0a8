using System.IO;
using System.Xml.Serialization;

namespace SettingsIO
{
    /// <summary>
    /// Saves and loads a settings object as an XML file (XmlSerializer).
    /// </summary>
    public static class SettingsHelpers
    {
        public static class SettingsSaver
        {
            public static void Save(object obj, string path)
            {
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                using (StreamWriter writer = new StreamWriter(path))
                    serializer.Serialize(writer, obj);
            }
        }

        public class SettingsLoader<T>
        {
            public T Load(string path)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamReader reader = new StreamReader(path))
                    return (T)serializer.Deserialize(reader);
            }
        }
    }
}
