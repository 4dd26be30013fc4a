using System.IO;
using System.Xml.Serialization;

namespace RogueLib.Common
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Reads an object of type T from its XML text.
        /// </summary>
        public static T FromXml<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
    }
}
