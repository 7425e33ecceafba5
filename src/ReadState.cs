namespace System.Xml
{
    // Indicates the state of the XmlReader.
    public enum ReadState
    {
        /// <summary>
        /// Numbers are explicit and not in member order; comparisons against stored numbers depend
        /// on them staying fixed.
        /// </summary>
        Closed = 4,
        EndOfFile = 3,
        Error = 2,
        Initial = 0,
        Interactive = 1,
    }
}
