using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace PB2PC.Backend
{
    /// <summary>
    /// Reads the procs of the Post Builder post's .tcl file.
    /// </summary>
    public class PB_TclStructureObjects
    {
        /// <summary>
        /// Fills the body of the event, the body lines that call a custom command (PB_CMD_...) and
        /// the proc of each custom command so called, once each. An absent event leaves all empty.
        /// </summary>
        public static void GetTclContent(string pui, PB_TclConfiguration configuration)
        {
            string[] tcl = File.ReadAllLines(Path.ChangeExtension(pui, ".tcl"));
            List<string> proc = GetProc(tcl, configuration.m_TclEventName);
            if (proc.Count == 0)
            {
                return;
            }

            // The body lies between the proc line and the closing brace
            configuration.m_TclContent.AddRange(proc.Skip(1).Take(proc.Count - 2));
            foreach (string line in configuration.m_TclContent)
            {
                MatchCollection commands = Regex.Matches(line, "PB_CMD_\\w+");
                if (commands.Count == 0)
                {
                    continue;
                }
                configuration.m_CalledCustomCommands.Add(line.Trim());
                foreach (Match command in commands)
                {
                    string handler = string.Join(Environment.NewLine, GetProc(tcl, command.Value));
                    if (handler.Length > 0 && !configuration.m_TclEventhandler.Contains(handler))
                    {
                        configuration.m_TclEventhandler.Add(handler);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each custom command proc of source that target lacks.
        /// </summary>
        public static void AddTclEventhandler(PB_TclConfiguration source, PB_TclConfiguration target)
        {
            target.m_TclEventhandler.AddRange(source.m_TclEventhandler.Where(h => !target.m_TclEventhandler.Contains(h)).ToList());
        }

        /// <summary>
        /// The lines of "proc name", from the proc line to the closing brace at column 0; none
        /// when the file has no such proc.
        /// </summary>
        internal static List<string> GetProc(string[] tcl, string name)
        {
            List<string> proc = new List<string>();
            foreach (string line in tcl)
            {
                if (proc.Count == 0 && !Regex.IsMatch(line, "^proc\\s+" + Regex.Escape(name) + "\\s"))
                {
                    continue;
                }
                proc.Add(line);
                if (line.TrimEnd() == "}")
                {
                    break;
                }
            }
            return proc;
        }
    }
}
