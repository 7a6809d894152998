using System.IO;
using System.Xml;

namespace NortaRixShared
{
    /// Carga de XML sin DTD ni resolución externa.
    public static class Security
    {
        /// <summary>
        /// Throws XmlException when the text holds a DTD.
        /// </summary>
        public static XmlDocument LoadSafeXml(string xml)
        {
            var doc = new XmlDocument { XmlResolver = null };
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
                doc.Load(reader);
            return doc;
        }
    }
}
