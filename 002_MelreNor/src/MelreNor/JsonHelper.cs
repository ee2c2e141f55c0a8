/*
 * Parses JSON text into a string-keyed dictionary, returning an empty dictionary instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace MelreNor
{
    public static class JsonHelper
    {
        public static Dictionary<string, object> JsonParse(string JsonText)
        {
            try
            {
                var jsonSerialiser = new JavaScriptSerializer();
                // The dynamic result is converted inside the try, so JSON that is not an object
                // also falls to the catch.
                return jsonSerialiser.Deserialize<dynamic>(JsonText);
            }
            catch
            {
                return new Dictionary<string, object>();
            }
        }
    }
}
