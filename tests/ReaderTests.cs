/*
 * Exercises an XmlTextReader reached through the Xml extern alias by feeding it small XML texts
 * and comparing what it reports with expected strings. Most tests build a reader with Reader and
 * flatten everything Read yields into one string through Nodes or Names, so a single Assert.Equal
 * checks the whole node sequence, where an extra or missing node shows up as a mismatch. Every
 * Read or helper call moves the reader, so each assert checks where the cursor stands after the
 * calls before it.
 */
extern alias Xml;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xml::System.Xml;
using Xunit;

public class ReaderTests
{
    static XmlTextReader Reader(string xml)
    {
        return new XmlTextReader(new StringReader(xml));
    }

    // Each node that Read gives as "NodeType Name=Value Depth", with "/" for an empty element.
    static string Nodes(XmlTextReader r)
    {
        // Element and end-tag nodes carry an empty Value, so entries look like "Element a= 0"; '|'
        // closes every entry.
        string nodes = "";
        while (r.Read())
            nodes += r.NodeType + " " + r.Name + "=" + r.Value + " " + r.Depth + (r.IsEmptyElement ? "/" : "") + "|";
        return nodes;
    }

    [Fact]
    public void ReadsEveryKindOfNode()
    {
        // The declared entity e stays an EntityReference node rather than being expanded, while
        // &lt;, &amp; and the character references become part of one Text node; CDATA sits at
        // depth 1 as a child of a.
        var r = Reader("<?xml version='1.0'?><!DOCTYPE a [<!ENTITY e 'x'>]><!--c--><?pi do it?><a><b>x &lt;&amp;&#65;&#x42;&e;</b><![CDATA[<c>]]><e/></a>");
        Assert.Equal("XmlDeclaration xml=version='1.0' 0|DocumentType a=<!ENTITY e 'x'> 0|Comment =c 0|ProcessingInstruction pi=do it 0|"
            + "Element a= 0|Element b= 1|Text =x <&AB 2|EntityReference e= 2|EndElement b= 1|CDATA =<c> 1|Element e= 1/|EndElement a= 0|", Nodes(r));
    }

    [Fact]
    public void ReadsFromPathStreamAndTextReader()
    {
        string xml = "<a x='1'>t</a>", path = Path.GetTempFileName();
        File.WriteAllText(path, xml, Encoding.UTF8);
        // The stream starts with a UTF-16 byte order mark while the file is UTF-8, so the same
        // nodes must come out of both encodings.
        var stream = new MemoryStream(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes(xml)).ToArray());
        var text = new StringReader(xml);
        foreach (var r in new[] { new XmlTextReader(path), new XmlTextReader(stream), new XmlTextReader(text) })
        {
            Assert.Equal("Element a= 0|Text =t 1|EndElement a= 0|", Nodes(r));
            r.Close();
        }
        // After Close, the test expects the stream to be still readable and the StringReader to be
        // read to its end.
        Assert.True(stream.CanRead);
        Assert.Equal(-1, text.Peek());
        File.Delete(path);
        // The constructor accepts a missing path; the FileNotFoundException is expected only on
        // the first Read.
        Assert.Throws<FileNotFoundException>(() => new XmlTextReader(path).Read());
    }

    [Fact]
    public void ReadStateGoesFromInitialToClosed()
    {
        var r = Reader("<a/>");
        Assert.Equal(ReadState.Initial, r.ReadState);
        Assert.True(r.Read());
        Assert.Equal(ReadState.Interactive, r.ReadState);
        Assert.False(r.Read() || r.HasValue);
        Assert.Equal(ReadState.EndOfFile, r.ReadState);
        Assert.True(r.EOF);
        r.Close();
        Assert.Equal(ReadState.Closed, r.ReadState);
        // A closed reader reports EOF as false even though Read returns false.
        Assert.False(r.Read() || r.EOF);
    }

    [Theory]
    [InlineData("<a></b>", "'b'")]
    [InlineData("<a><b></b>", "'a' is not closed")]
    [InlineData("<a><!-- c", "end of input")]
    [InlineData("<a x=1/>", "quoted")]
    [InlineData("<a><=/></a>", "name")]
    [InlineData("<a>&#xD800;</a>", "&#xD800;")]
    [InlineData("<p:a/>", "'p'")]
    public void MalformedInputThrowsAndLeavesError(string xml, string message)
    {
        var r = Reader(xml);
        // Any parse failure must surface as an XmlException whose message contains the given
        // fragment, for example the undeclared prefix 'p' or a surrogate character reference.
        Assert.Contains(message, Assert.Throws<XmlException>(() => Nodes(r)).Message);
        // After the failure the reader stays in Error: further Read calls return false and
        // NodeType is None.
        Assert.Equal(ReadState.Error, r.ReadState);
        Assert.False(r.Read());
        Assert.Equal(XmlNodeType.None, r.NodeType);
    }

    [Fact]
    public void WalksAttributes()
    {
        var r = Reader("<?xml version='1.0' encoding=\"utf-8\"?><a x='1' y=\"2\"><b/></a>");
        r.Read();
        // On the XML declaration the pseudo-attributes are readable by name.
        Assert.Equal("utf-8", r["encoding"]);
        r.Read();
        Assert.True(r.HasAttributes);
        Assert.Equal("2", r[1]);
        // Index 2 is past the two attributes, so the indexer returns null.
        Assert.Null(r[2]);
        r.MoveToAttribute(1);
        // An attribute reports a depth one greater than its element (0 + 1).
        Assert.Equal("Attribute y 2 \" 1", r.NodeType + " " + r.Name + " " + r.Value + " " + r.QuoteChar + " " + r.Depth);
        Assert.False(r.MoveToNextAttribute());
        Assert.True(r.MoveToFirstAttribute() && r.QuoteChar == '\'');
        Assert.True(r.MoveToElement());
        // Already on the element, MoveToElement returns false.
        Assert.False(r.MoveToElement());
        Assert.True(r.MoveToAttribute("x"));
        Assert.Null(r.GetAttribute("z"));
        Assert.False(r.MoveToAttribute("z"));
        // A failed MoveToAttribute leaves the reader on x.
        Assert.Equal("x", r.Name);
        r.Read();
        Assert.Equal("b", r.Name);
    }

    [Fact]
    public void SplitsAttributeValueIntoParts()
    {
        var r = Reader("<a v='x &amp; y&e;z' w='1'/>");
        r.Read();
        r.MoveToAttribute("v");
        // Value expands &amp; but keeps the undeclared &e; as written.
        Assert.Equal("x & y&e;z", r.Value);
        string parts = "";
        // ReadAttributeValue splits the value into Text and EntityReference nodes at depth 2, one
        // below the attribute.
        while (r.ReadAttributeValue())
            parts += r.NodeType + " " + r.Name + "=" + r.Value + " " + r.Depth + "|";
        Assert.Equal("Text =x & y 2|EntityReference e= 2|Text =z 2|", parts);
        // Walking the value does not stop the move to the next attribute.
        Assert.True(r.MoveToNextAttribute());
        Assert.Equal("w", r.Name);
    }

    // Prefix:LocalName=NamespaceURI of each element and its attributes.
    static string Names(XmlTextReader r)
    {
        string names = "";
        while (r.Read())
        {
            if (r.NodeType == XmlNodeType.Element)
            {
                // The do-while records the element once, then each attribute in turn.
                do
                    names += r.Prefix + ":" + r.LocalName + "=" + r.NamespaceURI + " ";
                while (r.MoveToNextAttribute());
            }
        }
        return names;
    }

    [Fact]
    public void ResolvesNamespaces()
    {
        string xml = "<r xmlns='urn:d' xmlns:p='urn:p'><p:a p:x='1' y='2'><b xmlns='urn:e' xml:lang='en'/></p:a></r>";
        // Namespace declarations get the reserved xmlns namespace, xml:lang the xml namespace, and
        // the unprefixed y an empty namespace instead of the default urn:d.
        Assert.Equal(":r=urn:d :xmlns=http://www.w3.org/2000/xmlns/ xmlns:p=http://www.w3.org/2000/xmlns/ p:a=urn:p p:x=urn:p :y= "
            + ":b=urn:e :xmlns=http://www.w3.org/2000/xmlns/ xml:lang=http://www.w3.org/XML/1998/namespace ", Names(Reader(xml)));
        var r = Reader(xml);
        r.Read();
        r.Read();
        r.Read();
        // Three Reads land on b, whose own xmlns overrides urn:d for the empty prefix.
        Assert.Equal("urn:e", r.LookupNamespace(""));
        Assert.Equal("urn:p", r.LookupNamespace("p"));
        Assert.Null(r.LookupNamespace("q"));
        r = Reader(xml);
        // With Namespaces off, Prefix and NamespaceURI are empty and LocalName keeps the whole
        // qualified name.
        r.Namespaces = false;
        Assert.Equal(":r= :xmlns= :xmlns:p= :p:a= :p:x= :y= :b= :xmlns= :xml:lang= ", Names(r));
    }

    [Theory]
    [InlineData(WhitespaceHandling.All, " Whitespace SignificantWhitespace Text EndElement Whitespace EndElement")]
    [InlineData(WhitespaceHandling.Significant, " SignificantWhitespace Text EndElement EndElement")]
    [InlineData(WhitespaceHandling.None, " Text EndElement EndElement")]
    public void HandlesWhitespace(WhitespaceHandling handling, string types)
    {
        // The space under a is plain Whitespace, the newline inside b with xml:space='preserve' is
        // SignificantWhitespace, and the tab after b is Whitespace again.
        var r = Reader("<a> <b xml:space='preserve'>\n<c/>x y</b>\t</a>");
        r.WhitespaceHandling = handling;
        string read = "";
        while (r.Read())
            read += r.NodeType == XmlNodeType.Element ? "" : " " + r.NodeType;
        Assert.Equal(types, read);
    }

    [Fact]
    public void ReadsTextAndBinaryContent()
    {
        var r = Reader("<r><t>a &amp; <![CDATA[<b>]]></t><c>abcdefg</c><h>01 02ff</h><s>AQL/</s></r>");
        r.Read();
        r.Read();
        // ReadString joins the text, the entity and the CDATA, then stops on the end tag.
        Assert.Equal("a & <b>", r.ReadString());
        Assert.Equal(XmlNodeType.EndElement, r.NodeType);
        r.Read();
        var chars = new char[5];
        string text = "";
        // Each call fills at most 3 chars from offset 1, so the seven letters come back as 3, 3,
        // 1, then 0.
        for (int n; (n = r.ReadChars(chars, 1, 3)) > 0;)
            text += new string(chars, 1, n) + "|";
        Assert.Equal("abc|def|g|", text);
        Assert.Equal(XmlNodeType.EndElement, r.NodeType);
        r.Read();
        var bytes = new byte[4];
        // The hex pairs 01, 02 and ff are written to bytes[1..3].
        Assert.Equal(3, r.ReadBinHex(bytes, 1, 4));
        r.Read();
        Assert.Equal(2, r.ReadBase64(bytes, 0, 2));
        // Two calls return 2 and 1 bytes, overwriting bytes[0..2]; bytes[3] keeps 255 from
        // ReadBinHex, and Name is still s afterwards.
        Assert.Equal(1, r.ReadBase64(bytes, 2, 2));
        Assert.Equal(0, r.ReadBase64(bytes, 0, 2));
        Assert.Equal(new byte[] { 1, 2, 255, 255 }, bytes);
        Assert.Equal("s", r.Name);
    }

    [Fact]
    public void ContentErrorsAndStops()
    {
        var r = Reader("<r><h>0g</h><s>A*==</s><t>x<c/>y</t></r>");
        r.Read();
        r.Read();
        // The invalid hex digit g is wrapped: the XmlException carries a FormatException.
        Assert.IsType<FormatException>(Assert.Throws<XmlException>(() => r.ReadBinHex(new byte[4], 0, 4)).InnerException);
        r.Read();
        Assert.Throws<XmlException>(() => r.ReadBase64(new byte[4], 0, 4));
        r.Read();
        // ReadString stops at the child element and leaves the reader on c.
        Assert.Equal("x", r.ReadString());
        Assert.Equal("c", r.Name);
    }

    [Fact]
    public void ReadsMarkup()
    {
        var r = Reader("<r><a x='1' y=\"&lt;\">t &amp; &#60;<b/><!--c--><![CDATA[d]]><?p q?></a><i><j/>k</i><!--z--></r>");
        r.Read();
        r.Read();
        r.MoveToAttribute("x");
        // On an attribute, ReadOuterXml returns its markup with its own quotes and ReadInnerXml
        // its value, and neither moves off the attribute.
        Assert.Equal("x='1' 1 Attribute", r.ReadOuterXml() + " " + r.ReadInnerXml() + " " + r.NodeType);
        r.MoveToElement();
        // The element is written back with &#60; as &lt; and <b/> as "<b />", and the reader moves
        // on to i.
        Assert.Equal("<a x='1' y=\"&lt;\">t &amp; &lt;<b /><!--c--><![CDATA[d]]><?p q?></a>", r.ReadOuterXml());
        // ReadInnerXml gives i's content and moves past its end tag to the comment.
        Assert.Equal("<j />k", r.ReadInnerXml());
        Assert.Equal("<!--z-->", r.ReadOuterXml());
        Assert.Equal(XmlNodeType.EndElement, r.NodeType);
    }

    [Fact]
    public void ResetStateReadsWhatTheStreamHoldsLater()
    {
        var stream = new MemoryStream();
        // The reader wraps an empty stream; the bytes are written afterwards.
        var r = new XmlTextReader(stream);
        stream.Write(Encoding.UTF8.GetBytes("<a/>"));
        stream.Position = 0;
        r.ResetState();
        Assert.Equal("Element a= 0/|", Nodes(r));
        stream.Write(Encoding.UTF8.GetBytes("<b/>"));
        // Moving back 4 bytes puts the position at the start of the newly written <b/>.
        stream.Position -= 4;
        r.ResetState();
        // ResetState puts the reader straight into Interactive.
        Assert.Equal(ReadState.Interactive, r.ReadState);
        Assert.True(r.Read());
        Assert.True(r.IsCurrentNode("b"));
    }

    [Fact]
    public void ReadsRecordsWithContentHelpers()
    {
        var r = Reader("<?xml version='1.0'?>\n<!--list-->\n<list xmlns:n='urn:n'>\n <item><n:name>A</n:name><skip><x/>y</skip><note/></item>\n"
            + " <!--c--> <item><n:name>B</n:name><skip/><note>b</note></item>\n</list>");
        // ReadStartElement first skips the declaration, comment and whitespace before list.
        r.ReadStartElement("list");
        string read = "";
        // IsStartElement skips the comment and whitespace between items before checking the name.
        while (r.IsStartElement("item"))
        {
            r.ReadStartElement();
            read += r.ReadElementString("name", "urn:n");
            // Skip passes the whole skip element, including its children, whether empty or not.
            r.Skip();
            read += r.ReadElementString("note") + ";";
            r.ReadEndElement();
        }
        r.ReadEndElement();
        Assert.Equal("A;Bb;", read);
        // Once the closing list tag is consumed, nothing is left, so MoveToContent returns None.
        Assert.Equal(XmlNodeType.None, r.MoveToContent());
    }

    [Fact]
    public void HelpersThrowOnTheWrongNode()
    {
        var r = Reader("<a><b><c/></b></a>");
        // The first element is a, not b, so the named ReadStartElement throws.
        Assert.Throws<XmlException>(() => r.ReadStartElement("b"));
        r.ReadStartElement("a");
        // The reader is on the start of b, not an end tag.
        Assert.Throws<XmlException>(() => r.ReadEndElement());
        // ReadElementString throws because b contains the element c instead of only text.
        Assert.Throws<XmlException>(() => r.ReadElementString());
    }
}
