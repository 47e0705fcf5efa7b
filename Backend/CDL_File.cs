namespace PB2PC.Backend
{
    /// <summary>
    /// A .cdl file of a layer.
    /// </summary>
    public class CDL_File
    {
        /// <summary>
        /// The file name without its extension.
        /// </summary>
        public string m_Filename;
    }
}
