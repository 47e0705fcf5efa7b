using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace PB2PC.Backend
{
    /// <summary>
    /// Reads the .def file of the Post Builder post and its UDE .cdl files.
    /// </summary>
    public class ParseDefFile
    {
        /// <summary>
        /// Every line of the INCLUDE statements of the post's .def file, as written, whether a
        /// statement stands on one line or spreads over several up to its closing brace.
        /// </summary>
        public void GetUdeFiles(string pui, out ArrayList includes)
        {
            includes = new ArrayList();
            bool inInclude = false;
            foreach (string line in File.ReadAllLines(Path.ChangeExtension(pui, ".def")))
            {
                inInclude = inInclude || line.Trim().StartsWith("INCLUDE");
                if (inInclude)
                {
                    includes.Add(line);
                    inInclude = !line.Contains("}");
                }
            }
        }

        /// <summary>
        /// The names of the EVENT entries of a .cdl file, in order.
        /// </summary>
        public void GetUdeEvents(string cdl, out ArrayList events)
        {
            events = new ArrayList();
            foreach (string line in File.ReadAllLines(cdl))
            {
                string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 1 && words[0] == "EVENT")
                {
                    events.Add(words[1]);
                }
            }
        }

        /// <summary>
        /// The text of the .def file from its FORMATTING line to the end, "" without one.
        /// </summary>
        public void GetDefinitionElements(string def, out string definitions)
        {
            definitions = string.Join(Environment.NewLine, File.ReadAllLines(def).SkipWhile(l => l.Trim() != "FORMATTING"));
        }
    }
}
