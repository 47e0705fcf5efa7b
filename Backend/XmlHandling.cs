using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace PB2PC.Backend
{
    /// <summary>
    /// Reads the controllers of the Post Configurator library and writes layers into a .psc file.
    /// </summary>
    public class XmlHandling
    {
        /// <summary>
        /// Adds the name of each controller of the library, sorted. A missing library adds nothing.
        /// </summary>
        public void GetPostXML(ref ArrayList controllers)
        {
            controllers.AddRange(GetControllerFiles().Select(c => c.Root.Attribute("name").Value).OrderBy(n => n).ToList());
        }

        /// <summary>
        /// Appends the layer PB_Imported_Layer with its tcl, cdl and def files to the .psc file.
        /// </summary>
        public void AddLayerPsc(string psc, AddLayer layer)
        {
            XDocument post = XDocument.Load(psc);
            XElement element = new XElement("layer", new XAttribute("name", "PB_Imported_Layer"));
            element.Add(layer.m_tcl_files.Select(f => new XElement("tcl_file", f.m_Filename)));
            element.Add(layer.m_cdl_files.Select(f => new XElement("cdl_file", f.m_Filename)));
            element.Add(layer.m_def_files.Select(f => new XElement("def_file", f.m_Filename)));
            post.Root.Add(element);
            post.Save(psc);
        }

        /// <summary>
        /// The controller files of the library; none when the library folder is missing.
        /// </summary>
        internal static IEnumerable<XDocument> GetControllerFiles()
        {
            new NxGeneralInformation().GetPostConfiguratorLibrary(out string library);
            string folder = Path.Combine(library, "controller");
            if (string.IsNullOrEmpty(library) || !Directory.Exists(folder))
            {
                return Enumerable.Empty<XDocument>();
            }
            return Directory.GetFiles(folder, "*.xml").Select(f => XDocument.Load(f));
        }
    }
}
