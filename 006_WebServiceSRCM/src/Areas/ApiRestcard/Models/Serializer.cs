/*
 * Wraps XmlSerializer for string input and output, with VFPData as the root type of Restcard card
 * files.
 */
namespace WebServiceSRCM.Areas.ApiRestcard.Models
{
    using System;
    using System.Data.SqlClient;
    using System.IO;
    using System.Xml.Serialization;
    using CadConexion;
    public class Serializer
    {

        /// <summary>
        /// Throws InvalidOperationException when the text is malformed or its root element is not
        /// the one T expects.
        /// </summary>
        public T Deserialize<T>(String input) where T : class
        {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            using (StringReader stringReader = new System.IO.StringReader(input))
            {
                return (T)ser.Deserialize(stringReader);
            }
        }

        public string Serialize<T>(T ObjectToSerialize)
        {
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(ObjectToSerialize.GetType());
            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, ObjectToSerialize);
                return textWriter.ToString();
            }
        }
    }

    /// <summary>
    /// Element names are case-sensitive, so the file must use VFPData and curinformacion exactly.
    /// </summary>
    [XmlRoot(ElementName = "VFPData")]
    public class VFPData
    {
        [XmlElement(ElementName = "curinformacion")]
        public curinformacion Curinformacion { get; set; }
    }
}
