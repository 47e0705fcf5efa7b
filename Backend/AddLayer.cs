using System.Collections.Generic;

namespace PB2PC.Backend
{
    /// <summary>
    /// The files of a layer that is added to the post.
    /// </summary>
    public class AddLayer
    {
        public List<Tcl_File> m_tcl_files = new List<Tcl_File>();
        public List<CDL_File> m_cdl_files = new List<CDL_File>();
        public List<Def_File> m_def_files = new List<Def_File>();
    }
}
