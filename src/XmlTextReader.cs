using System;
using System.IO;

namespace System.Xml
{
    /// <summary>
    /// Every member returns a fixed empty or default value; no input is ever read.
    /// </summary>
    public class XmlTextReader : System.Xml.XmlReader
    {
        /// <summary>
        /// Protected so derived readers can be built without a source.
        /// </summary>
        protected XmlTextReader()
        {
        }

        /// <summary>
        /// The path is not opened or checked here, so a bad path raises no error at construction.
        /// </summary>
        public XmlTextReader(string path)
        {
        }

        /// <summary>
        /// The stream is neither read nor kept, and the caller still owns and must dispose it.
        /// </summary>
        public XmlTextReader(Stream input)
        {
        }

        /// <summary>
        /// The text reader is neither read nor kept, and the caller still owns and must dispose it.
        /// </summary>
        public XmlTextReader(TextReader input)
        {
        }

        public bool Namespaces
        {
            // Always false, and the setter drops the value, so a value set is never read back.
            get { return false; }
            set { return; }
        }

        public WhitespaceHandling WhitespaceHandling
        {
            // Always All, whatever was set; the setter drops the value.
            get { return WhitespaceHandling.All; }
            set { return; }
        }

        // Resets ReadState to Interactive after it has reached EndOfFile by attempting to read past end.
        public void ResetState()
        {
        }

        // Changes the ReadState to Closed.
        public override void Close()
        {
        }

        // Gets the local name of the current node.
        public override string LocalName
        {
            // Null rather than an empty string, as with every name property here.
            get { return null; }
        }

        // True if the attribute value was generated from the default value defined in the DTD or schema
        public override bool IsDefault
        {
            get { return false; }
        }

        // Gets the value of the attribute with the specified index.
        public override string this[int i]
        {
            // Null for any index, including negative or out-of-range ones; no exception is thrown.
            get { return null; }
        }

        // Gets the value of the attribute with the specified index.
        public override string GetAttribute(int i)
        {
            return null;
        }

        // Gets the value of the attribute with the specified name.
        public override string GetAttribute(string name)
        {
            return null;
        }

        // Gets a value indicating whether the current node can have a Value.
        public override bool HasValue
        {
            get { return false; }
        }

        // Gets the namespace prefix associated with the current node.
        public override string Prefix
        {
            get { return null; }
        }

        // Gets the text value of the current node.
        public override string Value
        {
            get { return null; }
        }

        // Gets the number of attributes on the current node.
        public override int AttributeCount
        {
            // Zero always, so loops from 0 to AttributeCount run no times.
            get { return 0; }
        }

        // Returns the namespace URI that is mapped to the specified Prefix
        public override string LookupNamespace(string prefix)
        {
            // Null for any prefix, so every prefix reads as unmapped.
            return null;
        }

        // Moves the reader to the specified attribute.
        public override void MoveToAttribute(int i)
        {
        }

        // Moves the reader to the attribute with the specified name.
        public override bool MoveToAttribute(string name)
        {
            // False for any name, and the position never changes.
            return false;
        }

        // Moves the reader to the element that contains the current attribute node.
        public override bool MoveToElement()
        {
            return false;
        }

        // Gets the namespace URI (as defined in the W3C Namespace specification) of the node on which the reader is positioned.
        public override string NamespaceURI
        {
            get { return null; }
        }

        /// <summary>
        /// Always false for any local name.
        /// </summary>
        public bool IsCurrentNode(string localName)
        {
            return false;
        }

        // Gets the depth of the current node in the XML document.
        public override int Depth
        {
            get { return 0; }
        }

        // Gets the state of the reader.
        public override ReadState ReadState
        {
            // Stays Initial even after Close or Read, so callers cannot see reaching the end
            // through this state.
            get { return ReadState.Initial; }
        }

        // Gets the value of the attribute with the specified Name.
        public override string this[string name]
        {
            get { return null; }
        }

        // Gets the qualified name of the current node.
        public override string Name
        {
            get { return null; }
        }

        // Indicates the quote character (" or ') used to enclose the value of an attribute node.
        public override char QuoteChar
        {
            // The null character, not a quote, because no attribute is ever current.
            get { return '\0'; }
        }

        // Gets the XmlNodeType of the current node.
        public override XmlNodeType NodeType
        {
            // None always, matching the Read that never advances.
            get { return XmlNodeType.None; }
        }

        // Moves to the first attribute.
        public override bool MoveToFirstAttribute()
        {
            return false;
        }

        // When overridden in a derived class, moves to the next attribute.
        public override bool MoveToNextAttribute()
        {
            return false;
        }

        // Parses the attribute value into one or more Text, EntityReference, or EndEntity nodes.
        public override bool ReadAttributeValue()
        {
            return false;
        }

        // Reads the next node from the stream.
        public override bool Read()
        {
            // False on the first call, so a standard while (Read()) loop runs no times.
            return false;
        }

        // Gets a value indicating whether the element can have an associated value.
        public override bool IsEmptyElement
        {
            get { return false; }
        }

        // Gets a value indicating whether the reader is positioned at the end of the stream.
        public override bool EOF
        {
            // False even though Read has already returned false, so loops that test only EOF do
            // not end.
            get { return false; }
        }

        // Reads the text contents of an element into a character buffer.
        public int ReadChars(char[] buffer, int index, int count)
        {
            // Zero means nothing was read; the buffer, index and count are neither checked nor
            // written.
            return 0;
        }

        // Reads the contents of an element into a buffer and decodes it as base64 binary
        public int ReadBase64(byte[] buffer, int index, int count)
        {
            // Zero bytes decoded; the buffer is left untouched and arguments are not checked.
            return 0;
        }

        // Reads the contents of an element into a buffer and decodes it as BinHex binary
        public int ReadBinHex(byte[] buffer, int index, int count)
        {
            // Zero bytes decoded; the buffer is left untouched and arguments are not checked.
            return 0;
        }

        // Reads the contents of an element and returns a String containing the concatenated values of the node and all its children.
        public override string ReadString()
        {
            // Null rather than an empty string, unlike typical text content.
            return null;
        }

        // Reads the contents of an element including markup and returns as String.
        public override string ReadInnerXml()
        {
            return null;
        }

        // Reads the contents of an element including markup, start-tag, attributes and end-tag as String.
        public override string ReadOuterXml()
        {
            return null;
        }
    }
}
