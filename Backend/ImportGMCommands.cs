using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PB2PC.Backend
{
    /// <summary>
    /// Reads the G and M codes of the Post Builder post.
    /// </summary>
    public class ImportGMCommands
    {
        /// <summary>
        /// Per variable of the GCODES and MCODES sections of the .pui, in their order, its set line
        /// from the .tcl, trimmed and with runs of blanks made one. Variables the .tcl does not set
        /// are skipped.
        /// </summary>
        public void GetGcodes(string pui, out ArrayList gCodes, out ArrayList mCodes)
        {
            string[] lines = File.ReadAllLines(pui);
            string[] tcl = File.ReadAllLines(Path.ChangeExtension(pui, ".tcl"))
                .Select(l => Regex.Replace(l.Trim(), "\\s+", " ")).ToArray();
            gCodes = GetSetLines(lines, "GCODES", tcl);
            mCodes = GetSetLines(lines, "MCODES", tcl);
        }

        private static ArrayList GetSetLines(string[] pui, string section, string[] tcl)
        {
            ArrayList setLines = new ArrayList();
            foreach (string[] pair in GetPbSettings.ReadPairs(pui, section))
            {
                string setLine = tcl.FirstOrDefault(l => l.StartsWith("set " + pair[0].TrimStart('$') + " "));
                if (setLine != null)
                {
                    setLines.Add(setLine);
                }
            }
            return setLines;
        }
    }
}
