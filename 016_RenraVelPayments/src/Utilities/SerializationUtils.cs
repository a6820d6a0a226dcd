/*
 * Turns objects into XML with XmlSerializer. One helper writes the XML to a file at a given path.
 * The other returns it as an indented UTF-8 string with no XML declaration. Each call builds its
 * own serializer, and the two share no state.
 */
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Xml;

namespace RenraVel.Payments.Utilities
{
    static class SerializationUtils
    {
        /// <summary>
        /// The serializer is built from the static type T, whereas Serialize uses the runtime type
        /// of the value. StreamWriter(path) replaces any existing file at that path.
        /// </summary>
        public static void serializationClass<T>(T Class, string path)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            using (TextWriter textWriter = new StreamWriter(path))
            {
                xmlSerializer.Serialize(textWriter, Class);
                textWriter.Close();
            }
        }

        public static string Serialize<T>(this T value)
        {
            // Because value.GetType() is called first, a null value throws NullReferenceException
            // before anything is written.
            var xmlserializer = new XmlSerializer(value.GetType());
            using (var memorystream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte-order mark, so the decoded string begins
                // directly with the root element.
                var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, NewLineOnAttributes = true, OmitXmlDeclaration = true };
                using (var writer = XmlWriter.Create(memorystream, settings))
                {
                    xmlserializer.Serialize(writer, value);
                    return Encoding.UTF8.GetString(memorystream.ToArray());
                }
            }
        }


    }
}
