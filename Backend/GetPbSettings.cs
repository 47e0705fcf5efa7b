using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PB2PC.Backend
{
    /// <summary>
    /// Reads the base information of a Post Builder post from its .pui file.
    /// </summary>
    public class GetPbSettings
    {
        /// <summary>
        /// Fills the names of the def and tcl file, the description, the controller type, the output
        /// unit and the user tcl settings. What the post lacks comes back empty; the user tcl flag
        /// is "ON" only when the listing file enables it.
        /// </summary>
        public void GetBaseInformation(string pui, out string defFile, out string tclFile, out string description,
            out string controllerType, out string unit, out string userTclFlag, out string userTclFile)
        {
            string[] lines = File.ReadAllLines(pui);

            Dictionary<string, string> handler = ReadKeyValues(ReadSection(lines, "POST EVENT HANDLER"));
            defFile = GetValue(handler, "def_file");
            tclFile = GetValue(handler, "tcl_file");

            // Older posts have no POST INFORMATION section
            string[] information = ReadSection(lines, "POST INFORMATION").ToArray();
            description = string.Join(Environment.NewLine, ReadSection(information, "DESCRIPTION"));
            controllerType = ReadSection(information, "CONTROLLER TYPE").Select(l => l.Trim()).FirstOrDefault() ?? "";

            unit = ReadPairs(lines, "KINEMATIC VARIABLES").Where(p => p[0] == "$mom_kin_output_unit").Select(p => p[1]).FirstOrDefault() ?? "";

            Dictionary<string, string> listing = ReadKeyValues(ReadSection(lines, "LISTING FILE"));
            userTclFlag = GetValue(listing, "Listfileflag_usertcl_check") == "1" ? "ON" : "OFF";
            userTclFile = GetValue(listing, "Listfileflag_usertcl_name");
        }

        /// <summary>
        /// The lines between "# NAME START" and "# NAME END", without the markers.
        /// </summary>
        internal static List<string> ReadSection(string[] lines, string name)
        {
            List<string> section = new List<string>();
            bool inSection = false;
            foreach (string line in lines)
            {
                string trimmed = line.Trim();
                if (trimmed.StartsWith("#") && trimmed.EndsWith(" " + name + " END"))
                {
                    break;
                }
                if (inSection)
                {
                    section.Add(line);
                }
                if (trimmed.StartsWith("#") && trimmed.EndsWith(" " + name + " START"))
                {
                    inSection = true;
                }
            }
            return section;
        }

        /// <summary>
        /// The lines of a .pui section that hold two quoted values, such as "$mom_kin_output_unit" "MM".
        /// </summary>
        internal static List<string[]> ReadPairs(string[] lines, string name)
        {
            List<string[]> pairs = new List<string[]>();
            foreach (string line in ReadSection(lines, name))
            {
                Match match = Regex.Match(line, "^\\s*\"([^\"]*)\"\\s+\"([^\"]*)\"");
                if (match.Success)
                {
                    pairs.Add(new string[] { match.Groups[1].Value, match.Groups[2].Value });
                }
            }
            return pairs;
        }

        private static Dictionary<string, string> ReadKeyValues(List<string> lines)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                string[] words = line.Trim().Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 2 && !values.ContainsKey(words[0]))
                {
                    values.Add(words[0], words[1].Trim());
                }
            }
            return values;
        }

        private static string GetValue(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : "";
        }
    }
}
