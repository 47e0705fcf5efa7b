using System.Collections;
using NXOpen;

namespace PB2PC.Backend
{
    /// <summary>
    /// Information of the machine tool part open in NX.
    /// </summary>
    public class MtbInfo
    {
        /// <summary>
        /// The full path of the work part and the names of its top-level components. Without a
        /// work part, or when it is no assembly, the list stays empty.
        /// </summary>
        public void GetPartfile(ref string partFile, ref ArrayList components)
        {
            Part workPart = Session.GetSession().Parts.Work;
            if (workPart == null)
            {
                return;
            }
            partFile = workPart.FullPath;

            Component root = workPart.ComponentAssembly.RootComponent;
            if (root == null)
            {
                return;
            }
            foreach (Component child in root.GetChildren())
            {
                components.Add(child.Name);
            }
        }
    }
}
