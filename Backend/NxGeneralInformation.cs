using System.IO;
using System.Linq;
using NXOpen;

namespace PB2PC.Backend
{
    /// <summary>
    /// Information of the NX session about the Post Configurator library.
    /// </summary>
    public class NxGeneralInformation
    {
        /// <summary>
        /// The library folder the session names, "" when it names none.
        /// </summary>
        public void GetPostConfiguratorLibrary(out string path)
        {
            path = Session.GetSession().GetEnvironmentVariableValue("UGII_CAM_POST_CONFIGURATOR_LIBRARY_DIR");
        }

        /// <summary>
        /// The first line of version.txt in the library, "" when there is none.
        /// </summary>
        public void GetPostConfiguratorLibraryVersion(out string version)
        {
            GetPostConfiguratorLibrary(out string path);
            string versionFile = Path.Combine(path, "version.txt");
            version = path.Length > 0 && File.Exists(versionFile) ? File.ReadLines(versionFile).FirstOrDefault() ?? "" : "";
        }
    }
}
