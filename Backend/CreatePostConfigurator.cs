using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PB2PC.Backend
{
    /// <summary>
    /// Writes the base of a Post Configurator post for a controller of the library.
    /// </summary>
    public class CreatePostConfigurator
    {
        /// <summary>
        /// Writes post.psc with the layers of the controller, post.tcl that sources their tcl files
        /// and post.def that includes their def files.
        /// </summary>
        public void CreatePost(string controller, string postname, string outputFolder)
        {
            new NxGeneralInformation().GetPostConfiguratorLibrary(out string library);
            XDocument controllerFile = XmlHandling.GetControllerFiles().First(c => c.Root.Attribute("name").Value == controller);
            XElement[] layers = controllerFile.Root.Elements("layer").ToArray();

            new XDocument(new XElement("post", new XAttribute("name", postname), new XAttribute("controller", controller), layers))
                .Save(Path.Combine(outputFolder, postname + ".psc"));

            File.WriteAllLines(Path.Combine(outputFolder, postname + ".tcl"),
                layers.Elements("tcl_file").Select(f => "source \"" + TclPath(Path.Combine(library, f.Value)) + "\""));
            File.WriteAllLines(Path.Combine(outputFolder, postname + ".def"),
                layers.Elements("def_file").Select(f => "INCLUDE { " + TclPath(Path.Combine(library, f.Value)) + " }"));
        }

        /// <summary>
        /// The full path with forward slashes, as Tcl reads a backslash as an escape.
        /// </summary>
        internal static string TclPath(string path)
        {
            return Path.GetFullPath(path).Replace('\\', '/');
        }
    }
}
