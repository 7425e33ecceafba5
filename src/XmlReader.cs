using System;

namespace System.Xml
{
    // Represents a reader that provides fast, non-cached, forward-only access to XML data.
    public abstract class XmlReader
    {
        /// <summary>
        /// Protected so only derived readers construct it; the base holds no state of its own.
        /// </summary>
        protected XmlReader()
        {
        }

        // Gets the local name of the current node.
        public abstract string LocalName { get; }

        // True if the attribute value was generated from the default value defined in the DTD or schema
        public abstract bool IsDefault { get; }

        // Gets the value of the attribute with the specified index.
        public abstract string this[int i] { get; }

        // Gets a value indicating whether the current node can have a Value.
        public abstract bool HasValue { get; }

        // Gets the namespace prefix associated with the current node.
        public abstract string Prefix { get; }

        // Gets the text value of the current node.
        public abstract string Value { get; }

        // Gets the number of attributes on the current node.
        public abstract int AttributeCount { get; }

        // Gets the namespace URI (as defined in the W3C Namespace specification) of the node on which the reader is positioned.
        public abstract string NamespaceURI { get; }

        // Gets the depth of the current node in the XML document.
        public abstract int Depth { get; }

        // Gets the state of the reader.
        public abstract ReadState ReadState { get; }

        // Gets the qualified name of the current node.
        public abstract string Name { get; }

        // Indicates the quote character (" or ') used to enclose the value of an attribute node.
        public abstract char QuoteChar { get; }

        // Gets the XmlNodeType of the current node.
        public abstract XmlNodeType NodeType { get; }

        // Gets the value of the attribute with the specified Name.
        public abstract string this[string name] { get; }

        // Gets a value indicating whether the element can have an associated value.
        public abstract bool IsEmptyElement { get; }

        // Gets a value indicating whether the reader is positioned at the end of the stream.
        public abstract bool EOF { get; }

        // Returns a value indicating whether entity can be resolved.
        public virtual bool canResolveEntity
        {
            // Default for readers that never resolve entities; derived readers that can must
            // override it.
            get { return false; }
        }

        // Gets a value indicating whether the current node has any attributes.
        public virtual bool HasAttributes
        {
            // Always false here even when AttributeCount is overridden; a derived reader that
            // exposes attributes should keep the two consistent.
            get { return false; }
        }

        // Changes the ReadState to Closed.
        public abstract void Close();

        // When overridden in a derived class, returns the string value of the attribute with the specified index.
        public abstract string GetAttribute(int i);

        // When overridden in a derived class, gets the value of the attribute with the specified name.
        public abstract string GetAttribute(string name);

        // Resolves a namespace prefix in the current element's scope.
        public abstract string LookupNamespace(string prefix);

        // Tests whether the current content node is a start tag.
        public virtual bool IsStartElement()
        {
            // Always false, so loops that wait for a start tag through this base method never find
            // one.
            return false;
        }

        // Checks whether the current node is a content (non-whitespace text, CDATA, Element, EndElement, EntityReference, or EndEntity) node.  If the node is not a content node, the reader skips ahead to the next content node or end of file.
        public virtual XmlNodeType MoveToContent()
        {
            // Returns None without moving, so a caller looping until content appears gets no
            // progress from this base version.
            return XmlNodeType.None;
        }

        // When overridden in a derived class, moves to the attribute with the specified index.
        public abstract void MoveToAttribute(int i);

        // When overridden in a derived class, moves to the attribute with the specified name.
        public abstract bool MoveToAttribute(string name);

        // When overridden in a derived class, moves to the element that contains the current attribute node.
        public abstract bool MoveToElement();

        // When overridden in a derived class, reads the next node from the stream.
        public abstract bool Read();

        // Returns True if the current Element matches the name specified.
        public virtual bool IsStartElement(string name)
        {
            // Always false, whatever the name, including null or empty.
            return false;
        }

        // Returns True if the current Element matches the localName and namespaceURI specified.
        public virtual bool IsStartElement(string localname, string ns)
        {
            // Always false, whatever the local name and namespace.
            return false;
        }

        // Reads simple content of the specified element localName and ns and returns it as string.
        public virtual string ReadElementString(string localname, string ns)
        {
            // Returns null rather than an empty string, so callers must handle null.
            return null;
        }

        // Reads simple content of the specified element name and returns it as a string.
        public virtual string ReadElementString(string name)
        {
            // Returns null rather than an empty string, so callers must handle null.
            return null;
        }

        // Reads a text-only element and returns the contents as String.
        public virtual string ReadElementString()
        {
            // Returns null and consumes nothing.
            return null;
        }

        // When overridden in a derived class, moves to the first attribute.
        public abstract bool MoveToFirstAttribute();

        // When overridden in a derived class, moves to the next attribute.
        public abstract bool MoveToNextAttribute();

        // When overridden, checks element end tag.
        public virtual void ReadEndElement()
        {
            // Does no checking and never throws, so a mismatched end tag goes unreported.
            return;
        }

        // Checks element name and namespace.
        public virtual void ReadStartElement(string localname, string ns)
        {
            // Does no checking and never moves the reader.
            return;
        }

        // Checks element name.
        public virtual void ReadStartElement(string name)
        {
            // Does no checking and never moves the reader.
            return;
        }

        // Checks that the current element is start tag.
        public virtual void ReadStartElement()
        {
            // Does no checking and never moves the reader.
            return;
        }

        // When overridden in a derived class, parses the attribute value into one or more Text, EntityReference, or EndEntity nodes.
        public abstract bool ReadAttributeValue();

        // Reads the content of an element or a text node as a String.
        public abstract string ReadString();

        // Skips the children of the current node.
        public virtual void Skip()
        {
            // Never moves the reader, so a loop that calls Skip until EOF will not end on this
            // base version.
            return;
        }

        // When overridden in a derived class, returns all the XML content, including markup, inside the current node.
        public abstract string ReadInnerXml();

        // When overridden in a derived class, returns all the XML content, including markup, of the current node. Markup includes the start tag, attributes, and end tag.
        public abstract string ReadOuterXml();
    }
}
