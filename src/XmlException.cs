using System;

namespace System.Xml
{
    /// <summary>
    /// Constructors hand the message and the inner exception on to the base class, so Message and
    /// InnerException carry them.
    /// </summary>
    public class XmlException : SystemException
    {
        public XmlException()
        {
        }

        public XmlException(string message)
            : base(message)
        {
        }

        public XmlException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
