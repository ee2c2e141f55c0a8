using System.IO;
using System.Xml.Serialization;

namespace LocalSaferServer
{
    /// <summary>
    /// Saves an object to an XML file and loads it back, with XmlSerializer.
    /// </summary>
    public static class XmlHelper
    {
        public static class xmlSave
        {
            public static void SaveData(object data, string path)
            {
                XmlSerializer serializer = new XmlSerializer(data.GetType());
                // StreamWriter creates or overwrites the file, and the using closes it even when
                // Serialize throws.
                using (StreamWriter writer = new StreamWriter(path))
                    serializer.Serialize(writer, data);
            }
        }

        public class xmlLoad<T>
        {
            public T LoadData(string path)
            {
                // Throws when the file is missing or its XML does not fit T; nothing is caught
                // here.
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                using (StreamReader reader = new StreamReader(path))
                    return (T)serializer.Deserialize(reader);
            }
        }
    }
}
