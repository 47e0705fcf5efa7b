// Stand-in for NX's NXOpen session: only the members this project calls, written from its callers.
using System;

namespace NXOpen
{
    /// <summary>
    /// The one NX session of the process: its environment and its parts.
    /// </summary>
    public class Session
    {
        private static readonly Session m_session = new Session();

        private readonly PartCollection m_parts = new PartCollection();

        public static Session GetSession()
        {
            return m_session;
        }

        public PartCollection Parts
        {
            get { return m_parts; }
        }

        /// <summary>
        /// The value of an environment variable of the session, "" when it is not set.
        /// </summary>
        public string GetEnvironmentVariableValue(string name)
        {
            return Environment.GetEnvironmentVariable(name) ?? "";
        }
    }
}
