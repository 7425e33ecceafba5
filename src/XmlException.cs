using System;

namespace System.Xml
{
    /// <summary>
    /// Constructors here take their arguments but keep nothing, so Message and InnerException carry
    /// only base defaults.
    /// </summary>
    public class XmlException : SystemException
    {
        public XmlException()
        {
        }

        public XmlException(string message)
        {
        }

        public XmlException(string message, Exception innerException)
        {
        }
    }
}
