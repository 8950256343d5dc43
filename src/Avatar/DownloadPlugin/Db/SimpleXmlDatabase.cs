/*
 * Stores documents as XML with XmlSerializer by overriding the SimpleFileDatabase serialization
 * hooks. Output goes through StringWriterWithEncoding, which reports UTF-8 instead of
 * StringWriter's default UTF-16, so the XML declaration names UTF-8.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Avatar.DownloadPlugin.Db
{
    public sealed class SimpleXmlDatabase : SimpleFileDatabase
    {
        public SimpleXmlDatabase(string directory) : base(directory)
        {
            FileExtension = "xml";
        }

        protected override string Serialize(object value)
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));

            using (var sw = new StringWriterWithEncoding(Encoding.UTF8))
            {
                // The serializer is built from the runtime type, so a derived object is written
                // with its own members.
                var xmlSerializer = new XmlSerializer(value.GetType());
                xmlSerializer.Serialize(sw, value);
                return sw.ToString();
            }
        }

        protected override TDocument Deserialize<TDocument>(string data)
        {
            if (string.IsNullOrEmpty(data))
                throw new ArgumentNullException(nameof(data));

            using (var sr = new StringReader(data))
            {
                // Unlike Serialize, this uses the requested TDocument type rather than a runtime
                // type.
                var serializer = new XmlSerializer(typeof(TDocument));
                return (TDocument) serializer.Deserialize(sr);
            }
        }
    }

    public sealed class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding _encoding;

        public StringWriterWithEncoding(Encoding encoding)
        {
            _encoding = encoding;
        }

        public override Encoding Encoding => _encoding;
    }
}
