namespace PB2PC.Backend
{
    /// <summary>
    /// A .def file of a layer.
    /// </summary>
    public class Def_File
    {
        /// <summary>
        /// The file name without its extension.
        /// </summary>
        public string m_Filename;
    }
}
