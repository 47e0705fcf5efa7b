using System.IO;

namespace PB2PC.Backend
{
    /// <summary>
    /// Writes the events of the Post Builder post into PB_Imported_CMD.tcl.
    /// </summary>
    public class WritePBCommands
    {
        /// <summary>
        /// Writes a comment naming the event, then its body as comment lines, so the file stays
        /// loadable Tcl. Writes nothing for an absent event.
        /// </summary>
        public static void WriteTclCommands(StreamWriter writer, PB_TclConfiguration configuration)
        {
            if (configuration.m_TclContent.Count == 0)
            {
                return;
            }
            writer.WriteLine("# " + configuration.m_TclEventName);
            foreach (string line in configuration.m_TclContent)
            {
                writer.WriteLine("#" + line);
            }
        }
    }
}
