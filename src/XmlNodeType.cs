/*
 * Numbers each kind of node that the reader's NodeType reports, with explicit values that do not
 * depend on member order.
 */
using System;

namespace System.Xml
{
    // Specifies the types of XML nodes.
    public enum XmlNodeType
    {
        Attribute = 2,
        CDATA = 4,
        Comment = 8,
        Document = 9,
        DocumentFragment = 11,
        DocumentType = 10,
        Element = 1,
        EndElement = 15,
        EndEntity = 16,
        Entity = 6,
        EntityReference = 5,
        None = 0,
        Notation = 12,
        ProcessingInstruction = 7,
        /// <summary>
        /// Given to blank text when the innermost open element declaring xml:space sets it to
        /// preserve.
        /// </summary>
        SignificantWhitespace = 14,
        Text = 3,
        Whitespace = 13,
        XmlDeclaration = 17,
    }
}
