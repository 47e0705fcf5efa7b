using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PB2PC.Backend
{
    /// <summary>
    /// Takes the user defined events (UDE) of the Post Builder post into the new post.
    /// </summary>
    public class UdeImport
    {
        /// <summary>
        /// Copies the file into the folder, overwriting a copy there; fileName is the copy's name.
        /// </summary>
        public void Copyfile(string source, string targetFolder, out string fileName)
        {
            fileName = Path.GetFileName(source);
            File.Copy(source, Path.Combine(targetFolder, fileName), true);
        }

        /// <summary>
        /// The names of the events of a .cdl file, in order.
        /// </summary>
        public void GetEventNames(string cdl, out ArrayList events)
        {
            new ParseDefFile().GetUdeEvents(cdl, out events);
        }

        /// <summary>
        /// Per event E the whole proc MOM_E of the post's .tcl, ending in a newline; events without
        /// one are skipped.
        /// </summary>
        public void GetTclEventhandler(string pui, ArrayList events, out ArrayList eventhandlers)
        {
            string[] tcl = File.ReadAllLines(Path.ChangeExtension(pui, ".tcl"));
            eventhandlers = new ArrayList();
            foreach (string name in events)
            {
                List<string> proc = PB_TclStructureObjects.GetProc(tcl, "MOM_" + name);
                if (proc.Count > 0)
                {
                    eventhandlers.Add(string.Join(Environment.NewLine, proc) + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Appends to the def file an INCLUDE line for the copy of each cdl file of the layer in
        /// the output folder.
        /// </summary>
        public void IncludeUdeFile(AddLayer layer, string defFile, string outputFolder, string postname)
        {
            File.AppendAllLines(defFile, layer.m_cdl_files
                .Select(f => "INCLUDE { " + CreatePostConfigurator.TclPath(Path.Combine(outputFolder, f.m_Filename + ".cdl")) + " }"));
        }
    }
}
