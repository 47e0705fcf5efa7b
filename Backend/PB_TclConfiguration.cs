using System;
using System.Collections.Generic;

namespace PB2PC.Backend
{
    /// <summary>
    /// One event of the Post Builder post: its body, the custom commands it calls and their procs.
    /// </summary>
    public class PB_TclConfiguration
    {
        public string m_TclEventName = "";
        public List<String> m_TclContent = new List<String>();
        public List<String> m_CalledCustomCommands = new List<String>();
        public List<String> m_TclEventhandler = new List<String>();
    }
}
