// Stand-in for Mono's Mono.Xml.SecurityParser: parses with the framework's System.Xml and hands
// the document back as a System.Security.SecurityElement tree.
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private XmlDocument m_document;

        public void LoadXml(string xml)
        {
            m_document = new XmlDocument();
            m_document.LoadXml(xml);
        }

        public SecurityElement ToXml()
        {
            return ToElement(m_document.DocumentElement);
        }

        private static SecurityElement ToElement(XmlElement node)
        {
            SecurityElement element = new SecurityElement(node.Name);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                element.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }
            bool hasChildElements = false;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlElement childElement)
                {
                    hasChildElements = true;
                    element.AddChild(ToElement(childElement));
                }
            }
            if (!hasChildElements && node.InnerText.Length > 0)
            {
                element.Text = SecurityElement.Escape(node.InnerText);
            }
            return element;
        }
    }
}
