/*
 * Stand-in for Mono's small XML parser (Mono.Xml.SecurityParser), written on System.Xml.
 * LoadXml reads a document with XmlReader; ToXml hands back its root element as a
 * System.Security.SecurityElement tree with attributes, text and children. As with Mono's parser,
 * Children stays null for an element that has no child elements.
 */
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement root;

        public void LoadXml(string xml)
        {
            root = null;
            Stack<SecurityElement> stack = new Stack<SecurityElement>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.DtdProcessing = DtdProcessing.Ignore;

            using (XmlReader reader = XmlReader.Create(new StringReader(xml), settings))
            {
                while (reader.Read())
                {
                    switch (reader.NodeType)
                    {
                        case XmlNodeType.Element:
                            SecurityElement element = new SecurityElement(reader.Name);
                            bool isEmpty = reader.IsEmptyElement;
                            if (reader.MoveToFirstAttribute())
                            {
                                do
                                {
                                    element.AddAttribute(reader.Name, SecurityElement.Escape(reader.Value));
                                } while (reader.MoveToNextAttribute());
                                reader.MoveToElement();
                            }
                            if (stack.Count == 0)
                            {
                                root = element;
                            }
                            else
                            {
                                stack.Peek().AddChild(element);
                            }
                            if (!isEmpty)
                            {
                                stack.Push(element);
                            }
                            break;
                        case XmlNodeType.EndElement:
                            stack.Pop();
                            break;
                        case XmlNodeType.Text:
                        case XmlNodeType.CDATA:
                        case XmlNodeType.SignificantWhitespace:
                            // Text is kept escaped inside SecurityElement; its getter unescapes it.
                            SecurityElement current = stack.Peek();
                            current.Text = SecurityElement.Escape(current.Text + reader.Value);
                            break;
                    }
                }
            }
        }

        public SecurityElement ToXml()
        {
            return root;
        }
    }
}
