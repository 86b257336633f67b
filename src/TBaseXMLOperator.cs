using System.Xml;
namespace Torritix.Tuning.Common.Foundation
{
    /// <summary>
    /// XML helpers shared by the readers and writers. Both read helpers take a reader on an element
    /// and leave it on that element's end tag (on the element itself when it is empty), so the
    /// caller's next Read moves to the following sibling.
    /// </summary>
    public static class TBaseXMLOperator
    {
        /// <summary>
        /// The settings the XML writers use: a new default instance on each call.
        /// </summary>
        public static XmlWriterSettings InterWriteSettings
        {
            get { return new XmlWriterSettings(); }
        }

        /// <summary>
        /// The current element with its whole subtree, as XML text.
        /// </summary>
        public static string readNodeTreeString(XmlReader aReader)
        {
            using (XmlReader subtree = aReader.ReadSubtree())
            {
                subtree.MoveToContent();
                return subtree.ReadOuterXml();
            }
        }

        /// <summary>
        /// The current element's text content, text or CDATA.
        /// </summary>
        public static string readNodeValue(XmlReader aReader)
        {
            using (XmlReader subtree = aReader.ReadSubtree())
            {
                subtree.MoveToContent();
                return subtree.ReadElementContentAsString();
            }
        }
    }
}
