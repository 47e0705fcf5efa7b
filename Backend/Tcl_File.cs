namespace PB2PC.Backend
{
    /// <summary>
    /// A .tcl file of a layer.
    /// </summary>
    public class Tcl_File
    {
        /// <summary>
        /// The file name without its extension.
        /// </summary>
        public string m_Filename;
    }
}
