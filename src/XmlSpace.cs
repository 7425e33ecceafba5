/*
 * Numbers the xml:space settings; None, being zero, is the default value.
 */
namespace System.Xml
{
    public enum XmlSpace
    {
        Default = 1,
        None = 0,
        Preserve = 2,
    }
}
