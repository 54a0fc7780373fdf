/*
 * Reads an XML string into an object of type T with XmlSerializer, disposing the StringReader
 * afterward.
 */
using System.IO;
using System.Xml.Serialization;

public static class DataUtility
{
    public static T DeserializeObject<T>(string xml)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using (StringReader reader = new StringReader(xml))
        {
            return (T)serializer.Deserialize(reader);
        }
    }
}
