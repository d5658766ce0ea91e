using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;
using System.Runtime.Serialization.Json;

namespace Tallalix.Foundation.Serialization
{
    /// <summary>
    /// Bietet Methoden für die Serialisierung von Objekten in Binary, XML und auch Json.
    /// </summary>
    public static class Serialize
    {
        public static byte[] ToBinary<T>(T value)
        {
            MemoryStream mem = new MemoryStream();
            UTF8Encoding encoding = new UTF8Encoding();
            using(XmlTextWriter writer = new XmlTextWriter(mem, encoding))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));

                using (GZipStream gz = new GZipStream(mem, CompressionMode.Compress))
                {
                    using (XmlDictionaryWriter binaryWriter = XmlDictionaryWriter.CreateBinaryWriter(gz))
                    {
                        serializer.WriteObject(binaryWriter, value);
                    }
                }
            }

            return mem.ToArray();
            
        }

        public static T FromBinary<T>(byte[] value)
        {
            T t = default(T);
            using(MemoryStream mem = new MemoryStream(value))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                using (GZipStream gz = new GZipStream(mem, CompressionMode.Decompress))
                {
                    using (XmlDictionaryReader binaryReader = XmlDictionaryReader.CreateBinaryReader(gz, XmlDictionaryReaderQuotas.Max))
                    {
                        t = (T)serializer.ReadObject(binaryReader);
                    }
                }
            }

            return t; 
        }

        /// <summary>
        /// Serialisiert einen Wert in einen Xml-Text.
        /// </summary>
        /// <typeparam name="T">Typ des zu serialisierenden Objektes.</typeparam>
        /// <param name="value">zu serialisierendes Objekt.</param>
        /// <returns>Wert als XML-Text.</returns>
        public static string ToXmlString<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // XML-Stream als String erzeugen
            MemoryStream stream = new MemoryStream();
            UTF8Encoding encoding = new UTF8Encoding();
            XmlTextWriter writer = new XmlTextWriter(stream, encoding);
            serializer.Serialize(writer, value);

            // Stream in Byte-Speicher ablegen
            byte[] memory = stream.ToArray();

            // String für Rückgabewert erzeugen
            return encoding.GetString(memory);
        }


        /// <summary>
        /// Deserialisiert einen Wert aus einem XML-Text.
        /// </summary>
        /// <typeparam name="T">Typ des zu deserialisierenden Objektes.</typeparam>
        /// <param name="value">gespeicherter Wert als XML-Text.</param>
        /// <returns>zu serialisierendes Objekt.</returns>
        public static T FromXmlString<T>(string value)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));

            // XML-Stream aus String erzeugen
            byte[] memory = System.Text.Encoding.UTF8.GetBytes(value);
            MemoryStream stream = new MemoryStream(memory);
            XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null });

            // Deserialisieren und Rückgabewert liefern
            return (T)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Serializes the specified value of type T using the Serializer.
        /// </summary>
        /// <typeparam name="T">The Type of the incoming value.</typeparam>
        /// <param name="value">The instance.</param>
        /// <returns>The serialized value as a string.</returns>
        public static string ToJsonString<T>(T value)
        {
            var dataContractJsonSerializer = new DataContractJsonSerializer(typeof(T));
            var memoryStream = new MemoryStream();

            dataContractJsonSerializer.WriteObject(memoryStream, value);

            return Encoding.UTF8.GetString(memoryStream.ToArray());
        }
        /// <summary>
        /// Deserializes the specified value to an instance of Type T using the Serializer.
        /// </summary>
        /// <typeparam name="T">The Type of the value.</typeparam>
        /// <param name="value">The serialized value.</param>
        /// <returns>An instance of the deserialized value.</returns>
        public static T FromJsonString<T>(string value)
        {
            var stream = new MemoryStream(Encoding.Unicode.GetBytes(value));

            
            var dataContractJsonSerializer = new DataContractJsonSerializer(typeof(T));
            var obj = dataContractJsonSerializer.ReadObject(stream);
            
            stream.Close();
            

            return (T)obj;
        }
        
    }
}
