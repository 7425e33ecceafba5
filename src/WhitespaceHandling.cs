namespace System.Xml
{
    // Specifies how white space is handled.
    public enum WhitespaceHandling
    {
        /// <summary>
        /// Numbers are explicit and Significant lies between All and None; keep them fixed for
        /// stored or cast values.
        /// </summary>
        All = 0,
        None = 2,
        Significant = 1,
    }
}
