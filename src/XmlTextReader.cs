using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace System.Xml
{
    /// <summary>
    /// Reads XML node by node; entities other than the five predefined ones are not resolved.
    /// </summary>
    public class XmlTextReader : System.Xml.XmlReader
    {
        // The namespace that the prefix xml is bound to.
        private const string XmlNamespace = "http://www.w3.org/XML/1998/namespace";

        // The namespace of xmlns attributes.
        private const string XmlnsNamespace = "http://www.w3.org/2000/xmlns/";

        // The characters that XML counts as white space.
        private static readonly char[] Space = { ' ', '\t', '\r', '\n' };

        // The five predefined entities, in the order of "<>&'\"".
        private static readonly string[] Predefined = { "lt", "gt", "amp", "apos", "quot" };

        // The node kinds that MoveToContent stops on.
        private static readonly XmlNodeType[] ContentTypes = { XmlNodeType.Element, XmlNodeType.EndElement, XmlNodeType.Text, XmlNodeType.CDATA, XmlNodeType.EntityReference, XmlNodeType.EndEntity };

        // The node kinds that ReadString joins.
        private static readonly XmlNodeType[] TextTypes = { XmlNodeType.Text, XmlNodeType.CDATA, XmlNodeType.Whitespace, XmlNodeType.SignificantWhitespace };

        // The node of no kind, before the first Read and after the last.
        private static readonly Node NoNode = new Node();

        // The file to open at the first Read, or null.
        private string path;

        // Where the characters come from.
        private TextReader reader;

        // The character looked at but not yet taken, or null.
        private int? peeked;

        // The node that Read stands on.
        private Node node = NoNode;

        // The node that the properties show: node, an attribute or a part of its value.
        private Node current = NoNode;

        // The index of the current attribute; -1 when not on one.
        private int attributeIndex = -1;

        // The parts of the attribute's value that ReadAttributeValue has still to give.
        private Queue<Node> parts;

        // The open elements, the outermost first.
        private List<Node> open = new List<Node>();

        // The rest of a text that holds entity references.
        private Queue<Node> pending = new Queue<Node>();

        // What ReadChars, ReadBase64 or ReadBinHex hand out.
        private Array content;

        // How much of content is handed out.
        private int contentIndex;

        // The state that ReadState gives.
        private ReadState state = ReadState.Initial;

        // The value of Namespaces.
        private bool namespaces = true;

        // The value of WhitespaceHandling.
        private WhitespaceHandling whitespaceHandling = WhitespaceHandling.All;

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
            this.path = path;
        }

        /// <summary>
        /// The stream is read through a StreamReader, and the caller still owns and must dispose it.
        /// </summary>
        public XmlTextReader(Stream input)
            : this(new StreamReader(input))
        {
        }

        /// <summary>
        /// The text reader is read directly, and the caller still owns and must dispose it.
        /// </summary>
        public XmlTextReader(TextReader input)
        {
            reader = input;
        }

        public bool Namespaces
        {
            // True by default; set it before the first Read.
            get { return namespaces; }
            set { namespaces = value; }
        }

        public WhitespaceHandling WhitespaceHandling
        {
            // All by default: which white space nodes Read returns.
            get { return whitespaceHandling; }
            set { whitespaceHandling = value; }
        }

        // Resets ReadState to Interactive after it has reached EndOfFile by attempting to read past end.
        public void ResetState()
        {
            if (state == ReadState.EndOfFile)
            {
                state = ReadState.Interactive;
                peeked = null;
            }
        }

        // Changes the ReadState to Closed.
        public override void Close()
        {
            if (path != null && reader != null)
                reader.Dispose();
            state = ReadState.Closed;
            current = node = NoNode;
        }

        // Gets the local name of the current node.
        public override string LocalName
        {
            // An empty string rather than null, as with every name property here.
            get { return current.LocalName ?? current.Name; }
        }

        // True if the attribute value was generated from the default value defined in the DTD or schema
        public override bool IsDefault
        {
            get { return false; }
        }

        // Gets the value of the attribute with the specified index.
        public override string this[int i]
        {
            // Null for a negative or out-of-range index; no exception is thrown.
            get { return GetAttribute(i); }
        }

        // Gets the value of the attribute with the specified index.
        public override string GetAttribute(int i)
        {
            if (i >= 0 && i < AttributeCount)
                return node.Attributes[i].Value;
            return null;
        }

        // Gets the value of the attribute with the specified name.
        public override string GetAttribute(string name)
        {
            foreach (Node a in node.Attributes)
            {
                if (a.Name == name)
                    return a.Value;
            }
            return null;
        }

        // Gets a value indicating whether the current node has any attributes.
        public override bool HasAttributes
        {
            get { return AttributeCount > 0; }
        }

        // Gets a value indicating whether the current node can have a Value.
        public override bool HasValue
        {
            get { return Array.IndexOf(new[] { XmlNodeType.None, XmlNodeType.Element, XmlNodeType.EndElement, XmlNodeType.EntityReference }, current.Type) < 0; }
        }

        // Gets the namespace prefix associated with the current node.
        public override string Prefix
        {
            get { return current.Prefix; }
        }

        // Gets the text value of the current node.
        public override string Value
        {
            get { return current.Value; }
        }

        // Gets the number of attributes on the current node.
        public override int AttributeCount
        {
            // The attributes of the element or declaration that Read stands on.
            get { return node.Attributes.Count; }
        }

        // Returns the namespace URI that is mapped to the specified Prefix
        public override string LookupNamespace(string prefix)
        {
            // Null when the prefix is not declared in scope; "" for an undeclared default namespace.
            if (prefix == "xml")
                return XmlNamespace;
            if (prefix == "xmlns")
                return XmlnsNamespace;
            return InScope(prefix == "" ? "xmlns" : "xmlns:" + prefix) ?? (prefix == "" ? "" : null);
        }

        // Moves the reader to the specified attribute.
        public override void MoveToAttribute(int i)
        {
            current = node.Attributes[i];
            attributeIndex = i;
            parts = null;
        }

        // Moves the reader to the attribute with the specified name.
        public override bool MoveToAttribute(string name)
        {
            // False when there is no such attribute, and the position does not change then.
            int i = node.Attributes.FindIndex(a => a.Name == name);
            if (i >= 0)
            {
                MoveToAttribute(i);
                return true;
            }
            return false;
        }

        // Moves the reader to the element that contains the current attribute node.
        public override bool MoveToElement()
        {
            if (current != node)
            {
                current = node;
                attributeIndex = -1;
                parts = null;
                return true;
            }
            return false;
        }

        // Gets the namespace URI (as defined in the W3C Namespace specification) of the node on which the reader is positioned.
        public override string NamespaceURI
        {
            get { return current.NamespaceURI; }
        }

        /// <summary>
        /// True when the current node's LocalName is localName.
        /// </summary>
        public bool IsCurrentNode(string localName)
        {
            return LocalName == localName;
        }

        // Gets the depth of the current node in the XML document.
        public override int Depth
        {
            get { return current.Depth; }
        }

        // Gets the state of the reader.
        public override ReadState ReadState
        {
            // Initial until the first Read, then Interactive, EndOfFile, Error or Closed.
            get { return state; }
        }

        // Gets the value of the attribute with the specified Name.
        public override string this[string name]
        {
            get { return GetAttribute(name); }
        }

        // Gets the qualified name of the current node.
        public override string Name
        {
            get { return current.Name; }
        }

        // Indicates the quote character (" or ') used to enclose the value of an attribute node.
        public override char QuoteChar
        {
            // The quote of the current attribute; '"' on other nodes.
            get { return current.Quote; }
        }

        // Gets the XmlNodeType of the current node.
        public override XmlNodeType NodeType
        {
            // None before the first Read and after the last.
            get { return current.Type; }
        }

        // Moves to the first attribute.
        public override bool MoveToFirstAttribute()
        {
            if (AttributeCount > 0)
            {
                MoveToAttribute(0);
                return true;
            }
            return false;
        }

        // When overridden in a derived class, moves to the next attribute.
        public override bool MoveToNextAttribute()
        {
            if (attributeIndex + 1 < AttributeCount)
            {
                MoveToAttribute(attributeIndex + 1);
                return true;
            }
            return false;
        }

        // Parses the attribute value into one or more Text, EntityReference, or EndEntity nodes.
        public override bool ReadAttributeValue()
        {
            if (attributeIndex >= 0 && parts == null)
                parts = new Queue<Node>(Parts(node.Attributes[attributeIndex].Raw, node.Depth + 2));
            if (parts != null && parts.Count > 0)
            {
                current = parts.Dequeue();
                return true;
            }
            return false;
        }

        // Reads the next node from the stream.
        public override bool Read()
        {
            // False at the end, after an error and after Close; a path is opened at the first Read.
            if (state != ReadState.Initial && state != ReadState.Interactive)
                return false;
            if (reader == null)
                reader = new StreamReader(path);
            MoveToElement();
            content = null;
            if (node.Type == XmlNodeType.EndElement || node.Empty)
                open.RemoveAt(open.Count - 1);
            try
            {
                do
                {
                    node = pending.Count > 0 ? pending.Dequeue() : ParseNode();
                }
                while (node != null && (node.Type == XmlNodeType.Whitespace && whitespaceHandling != WhitespaceHandling.All || node.Type == XmlNodeType.SignificantWhitespace && whitespaceHandling == WhitespaceHandling.None));
                if (node == null && open.Count > 0)
                    throw new XmlException("Unexpected end of input: element '" + open[open.Count - 1].Name + "' is not closed");
                state = node == null ? ReadState.EndOfFile : ReadState.Interactive;
            }
            catch (XmlException)
            {
                state = ReadState.Error;
                node = null;
                throw;
            }
            finally
            {
                current = node = node ?? NoNode;
            }
            return node != NoNode;
        }

        // Gets a value indicating whether the element can have an associated value.
        public override bool IsEmptyElement
        {
            get { return current.Empty; }
        }

        // Gets a value indicating whether the reader is positioned at the end of the stream.
        public override bool EOF
        {
            // True once Read has returned false at the end of the input.
            get { return state == ReadState.EndOfFile; }
        }

        // Reads the text contents of an element into a character buffer.
        public int ReadChars(char[] buffer, int index, int count)
        {
            // The number of chars written; 0 once all is read.
            return ReadContent(buffer, index, count, text => text.ToCharArray());
        }

        // Reads the contents of an element into a buffer and decodes it as base64 binary
        public int ReadBase64(byte[] buffer, int index, int count)
        {
            // The number of bytes decoded; 0 once all is read.
            return ReadContent(buffer, index, count, Convert.FromBase64String);
        }

        // Reads the contents of an element into a buffer and decodes it as BinHex binary
        public int ReadBinHex(byte[] buffer, int index, int count)
        {
            // The number of bytes decoded from hex digit pairs; 0 once all is read.
            return ReadContent(buffer, index, count, text => Convert.FromHexString(string.Concat(text.Split(Space))));
        }

        // Reads the contents of an element and returns a String containing the concatenated values of the node and all its children.
        public override string ReadString()
        {
            // The text up to the first node that is not text; "" when there is none.
            MoveToElement();
            if (node.Type == XmlNodeType.Element && !node.Empty)
                Read();
            var text = new StringBuilder();
            while (Array.IndexOf(TextTypes, node.Type) >= 0)
            {
                text.Append(node.Value);
                Read();
            }
            return text.ToString();
        }

        // Reads the contents of an element including markup and returns as String.
        public override string ReadInnerXml()
        {
            return ReadXml(false);
        }

        // Reads the contents of an element including markup, start-tag, attributes and end-tag as String.
        public override string ReadOuterXml()
        {
            return ReadXml(true);
        }

        // Skips white space, comments, PIs, the declaration and the document type, and returns the NodeType it stops on.
        public override XmlNodeType MoveToContent()
        {
            MoveToElement();
            while (Array.IndexOf(ContentTypes, node.Type) < 0 && Read())
            {
            }
            return node.Type;
        }

        // Tests whether the current content node is a start tag.
        public override bool IsStartElement()
        {
            return MoveToContent() == XmlNodeType.Element;
        }

        // Returns True if the current Element matches the name specified.
        public override bool IsStartElement(string name)
        {
            return IsStartElement() && Name == name;
        }

        // Returns True if the current Element matches the localName and namespaceURI specified.
        public override bool IsStartElement(string localname, string ns)
        {
            return IsStartElement() && LocalName == localname && NamespaceURI == ns;
        }

        // Checks that the current content node is a start tag and reads past it.
        public override void ReadStartElement()
        {
            ReadPast(IsStartElement(), "a start tag");
        }

        // Checks the element name and reads past its start tag.
        public override void ReadStartElement(string name)
        {
            ReadPast(IsStartElement(name), "<" + name + ">");
        }

        // Checks the element's local name and namespace and reads past its start tag.
        public override void ReadStartElement(string localname, string ns)
        {
            ReadPast(IsStartElement(localname, ns), "<" + localname + "> of " + ns);
        }

        // Checks that the current content node is an end tag and reads past it.
        public override void ReadEndElement()
        {
            ReadPast(MoveToContent() == XmlNodeType.EndElement, "an end tag");
        }

        // Reads a text-only element and returns the contents as String.
        public override string ReadElementString()
        {
            return ReadElementText(IsStartElement(), "a start tag");
        }

        // Reads simple content of the specified element name and returns it as a string.
        public override string ReadElementString(string name)
        {
            return ReadElementText(IsStartElement(name), "<" + name + ">");
        }

        // Reads simple content of the specified element localName and ns and returns it as string.
        public override string ReadElementString(string localname, string ns)
        {
            return ReadElementText(IsStartElement(localname, ns), "<" + localname + "> of " + ns);
        }

        // Moves past the current element and all that it holds, or to the next node.
        public override void Skip()
        {
            MoveToElement();
            ReadInnerXml();
        }

        // Throws XmlException, naming what was wanted, unless it was found; reads past it.
        private void ReadPast(bool found, string wanted)
        {
            if (!found)
                throw new XmlException("Expected " + wanted + ", not " + NodeType + " '" + Name + "'");
            Read();
        }

        // Reads the content of the text-only element that was wanted, and moves past the element.
        private string ReadElementText(bool found, string wanted)
        {
            string end = "</" + node.Name + ">";
            bool empty = node.Empty;
            string text = found ? ReadString() : "";
            ReadPast(found && (empty || node.Type == XmlNodeType.EndElement), found ? end : wanted);
            return text;
        }

        // Hands out the current element's text, decoded, in pieces of at most count: for ReadChars, ReadBase64 and ReadBinHex.
        private int ReadContent<T>(T[] buffer, int index, int count, Func<string, T[]> decode)
        {
            if (content == null && node.Type == XmlNodeType.Element)
            {
                try
                {
                    content = decode(ReadString());
                }
                catch (FormatException e)
                {
                    throw new XmlException("The content does not decode: " + e.Message, e);
                }
                contentIndex = 0;
            }
            if (content == null)
                return 0;
            int n = Math.Min(count, content.Length - contentIndex);
            Array.Copy(content, contentIndex, buffer, index, n);
            contentIndex += n;
            if (n == 0)
                content = null;
            return n;
        }

        // Gives the markup of the current node with its own tags (outer) or without them and moves past it; on an attribute it stays.
        private string ReadXml(bool outer)
        {
            if (attributeIndex >= 0)
                return outer ? AttributeMarkup(node.Attributes[attributeIndex]) : node.Attributes[attributeIndex].Raw;
            Node start = node;
            Node end = NoNode;
            var inner = new StringBuilder();
            if (start.Type == XmlNodeType.Element && !start.Empty)
            {
                while (Read() && node.Depth > start.Depth)
                    inner.Append(Markup(node));
                end = node;
            }
            Read();
            return outer ? Markup(start) + inner + Markup(end) : inner.ToString();
        }

        // The markup of a node read.
        private static string Markup(Node n)
        {
            switch (n.Type)
            {
                case XmlNodeType.Element:
                    return "<" + n.Name + string.Concat(n.Attributes.Select(a => " " + AttributeMarkup(a))) + (n.Empty ? " />" : ">");
                case XmlNodeType.EndElement:
                    return "</" + n.Name + ">";
                case XmlNodeType.CDATA:
                    return "<![CDATA[" + n.Value + "]]>";
                case XmlNodeType.Comment:
                    return "<!--" + n.Value + "-->";
                case XmlNodeType.ProcessingInstruction:
                case XmlNodeType.XmlDeclaration:
                    return "<?" + n.Name + " " + n.Value + "?>";
                case XmlNodeType.DocumentType:
                    return "<!DOCTYPE " + n.Name + (n.Value == "" ? "" : " [" + n.Value + "]") + ">";
                case XmlNodeType.EntityReference:
                    return "&" + n.Name + ";";
                default:
                    return n.Value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            }
        }

        // An attribute as written: name="value", with its own quotes.
        private static string AttributeMarkup(Node a)
        {
            return a.Name + "=" + a.Quote + a.Raw + a.Quote;
        }

        // Parses the next node of the input; null at its end.
        private Node ParseNode()
        {
            if (Peek() < 0)
                return null;
            if (Peek() != '<')
                return ParseText();
            Next();
            Node n = new Node { Depth = open.Count };
            if (Peek() == '/')
            {
                Next();
                n.Type = XmlNodeType.EndElement;
                n.Name = ReadName();
                SkipSpace();
                Expect(">");
                if (open.Count == 0 || open[open.Count - 1].Name != n.Name)
                    throw new XmlException("End tag '" + n.Name + "' does not match the open element" + (open.Count == 0 ? "" : " '" + open[open.Count - 1].Name + "'"));
                n.Depth--;
                Resolve(n);
            }
            else if (Peek() == '?')
            {
                Next();
                n.Name = ReadName();
                n.Type = n.Name == "xml" ? XmlNodeType.XmlDeclaration : XmlNodeType.ProcessingInstruction;
                if (n.Type == XmlNodeType.XmlDeclaration)
                {
                    n.Attributes = ReadAttributes(n.Depth + 1);
                    n.Value = string.Join(" ", n.Attributes.Select(AttributeMarkup));
                    Expect("?>");
                }
                else
                {
                    SkipSpace();
                    n.Value = ReadUntil("?>");
                }
            }
            else if (Peek() == '!')
            {
                Next();
                if (Peek() == '-')
                {
                    Expect("--");
                    n.Type = XmlNodeType.Comment;
                    n.Value = ReadUntil("-->");
                }
                else if (Peek() == '[')
                {
                    Expect("[CDATA[");
                    n.Type = XmlNodeType.CDATA;
                    n.Value = ReadUntil("]]>");
                }
                else
                {
                    Expect("DOCTYPE");
                    SkipSpace();
                    n.Type = XmlNodeType.DocumentType;
                    n.Name = ReadName();
                    for (char c = Next(); c != '>'; c = Next())
                    {
                        if (c == '[')
                            n.Value = ReadUntil("]");
                        else if (c == '"' || c == '\'')
                            ReadUntil(c.ToString());
                    }
                }
            }
            else
            {
                n.Type = XmlNodeType.Element;
                n.Name = ReadName();
                n.Attributes = ReadAttributes(n.Depth + 1);
                n.Empty = Peek() == '/';
                Expect(n.Empty ? "/>" : ">");
                open.Add(n);
                Resolve(n);
                n.Attributes.ForEach(Resolve);
            }
            return n;
        }

        // Parses the text up to the next markup into Text, white space and EntityReference nodes, and gives the first.
        private Node ParseText()
        {
            var raw = new StringBuilder();
            while (Peek() >= 0 && Peek() != '<')
                raw.Append(Next());
            foreach (Node part in Parts(raw.ToString(), open.Count))
            {
                if (part.Type == XmlNodeType.Text && part.Value.Trim(Space) == "")
                    part.Type = InScope("xml:space") == "preserve" ? XmlNodeType.SignificantWhitespace : XmlNodeType.Whitespace;
                pending.Enqueue(part);
            }
            return pending.Dequeue();
        }

        // Reads the attributes of a start tag or declaration, up to its closing markup.
        private List<Node> ReadAttributes(int depth)
        {
            var attributes = new List<Node>();
            for (SkipSpace(); Peek() != '>' && Peek() != '/' && Peek() != '?'; SkipSpace())
            {
                Node a = new Node { Type = XmlNodeType.Attribute, Name = ReadName(), Depth = depth };
                SkipSpace();
                Expect("=");
                SkipSpace();
                a.Quote = Next();
                if (a.Quote != '"' && a.Quote != '\'')
                    throw new XmlException("The value of attribute '" + a.Name + "' is not quoted");
                a.Raw = ReadUntil(a.Quote.ToString());
                a.Value = string.Concat(Parts(a.Raw, depth + 1).Select(p => p.Type == XmlNodeType.Text ? p.Value : "&" + p.Name + ";"));
                attributes.Add(a);
            }
            return attributes;
        }

        // Splits text as written into Text parts, with predefined entities and character references expanded, and EntityReference parts.
        private static List<Node> Parts(string raw, int depth)
        {
            var parts = new List<Node>();
            var text = new StringBuilder();
            void Flush()
            {
                if (text.Length > 0)
                    parts.Add(new Node { Type = XmlNodeType.Text, Value = text.ToString(), Depth = depth });
                text.Clear();
            }
            for (int i = 0; i < raw.Length; i++)
            {
                if (raw[i] != '&')
                {
                    text.Append(raw[i]);
                    continue;
                }
                int end = raw.IndexOf(';', i);
                if (end < 0)
                    throw new XmlException("A reference is not closed by ';' in '" + raw + "'");
                string name = raw.Substring(i + 1, end - i - 1);
                i = end;
                bool hex = name.StartsWith("#x");
                int code;
                if (Array.IndexOf(Predefined, name) >= 0)
                    text.Append("<>&'\""[Array.IndexOf(Predefined, name)]);
                else if (!name.StartsWith("#"))
                {
                    if (name == "" || !IsNameChar(name[0], true) || !name.All(c => IsNameChar(c, false)))
                        throw new XmlException("Invalid entity reference '&" + name + ";'");
                    Flush();
                    parts.Add(new Node { Type = XmlNodeType.EntityReference, Name = name, Depth = depth });
                }
                else if (int.TryParse(name.Substring(hex ? 2 : 1), hex ? NumberStyles.AllowHexSpecifier : NumberStyles.None, null, out code) && code > 0 && code <= 0x10FFFF && (code < 0xD800 || code > 0xDFFF))
                    text.Append(char.ConvertFromUtf32(code));
                else
                    throw new XmlException("Invalid character reference '&" + name + ";'");
            }
            Flush();
            return parts;
        }

        // Splits the name of an element or attribute into Prefix and LocalName and finds its NamespaceURI, when Namespaces is on.
        private void Resolve(Node n)
        {
            if (!namespaces)
                return;
            int colon = n.Name.IndexOf(':');
            n.Prefix = n.Name.Substring(0, Math.Max(colon, 0));
            n.LocalName = n.Name.Substring(colon + 1);
            bool attribute = n.Type == XmlNodeType.Attribute;
            if (attribute && (n.Prefix == "xmlns" || n.Name == "xmlns"))
                n.NamespaceURI = XmlnsNamespace;
            else if (!attribute || n.Prefix != "")
                n.NamespaceURI = LookupNamespace(n.Prefix) ?? throw new XmlException("The prefix '" + n.Prefix + "' is not declared");
        }

        // The value of the attribute of this name on the innermost open element that has one; null when none has.
        private string InScope(string name)
        {
            return Enumerable.Reverse(open).SelectMany(e => e.Attributes).FirstOrDefault(a => a.Name == name)?.Value;
        }

        // Gives the next character without taking it; -1 at the end of the input.
        private int Peek()
        {
            if (peeked == null)
                peeked = reader.Read();
            return peeked.Value;
        }

        // Takes the next character; the input must not end here.
        private char Next()
        {
            int c = Peek();
            if (c < 0)
                throw new XmlException("Unexpected end of input inside markup");
            peeked = null;
            return (char)c;
        }

        // Takes white space.
        private void SkipSpace()
        {
            while (Peek() >= 0 && Array.IndexOf(Space, (char)Peek()) >= 0)
                Next();
        }

        // Takes the given markup, or throws.
        private void Expect(string markup)
        {
            foreach (char c in markup)
            {
                if (Next() != c)
                    throw new XmlException("'" + markup + "' was expected");
            }
        }

        // Takes the characters up to the given end and the end itself, and gives those before it.
        private string ReadUntil(string end)
        {
            var text = new StringBuilder();
            while (text.Length < end.Length || text.ToString(text.Length - end.Length, end.Length) != end)
                text.Append(Next());
            return text.ToString(0, text.Length - end.Length);
        }

        // Takes a name.
        private string ReadName()
        {
            var name = new StringBuilder();
            while (Peek() >= 0 && IsNameChar((char)Peek(), name.Length == 0))
                name.Append(Next());
            if (name.Length == 0)
                throw new XmlException("A name was expected at '" + Next() + "'");
            return name.ToString();
        }

        // True for a character that may stand in a name, or at its start.
        private static bool IsNameChar(char c, bool first)
        {
            return char.IsLetter(c) || c == '_' || c == ':' || !first && (char.IsDigit(c) || c == '-' || c == '.');
        }

        // A node or an attribute as read; the properties of the reader show the current one.
        private class Node
        {
            // The kind of node.
            public XmlNodeType Type = XmlNodeType.None;

            // The qualified name.
            public string Name = "";

            // The name after the prefix; null when the name was not split.
            public string LocalName;

            // The prefix of the name.
            public string Prefix = "";

            // The namespace of the name.
            public string NamespaceURI = "";

            // The value, with references expanded.
            public string Value = "";

            // An attribute's value as written.
            public string Raw = "";

            // The quote around an attribute's value.
            public char Quote = '"';

            // The depth in the document.
            public int Depth;

            // True for an element written as <a/>.
            public bool Empty;

            // The attributes of an element or declaration.
            public List<Node> Attributes = new List<Node>();
        }
    }
}
