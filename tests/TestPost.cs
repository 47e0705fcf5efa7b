using System;
using System.IO;
using Xunit;

// The tests share the process environment and the NX session
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PB2PC.Tests
{
    /// <summary>
    /// The small post under data/, the library stand-in and fresh output folders.
    /// </summary>
    internal static class TestPost
    {
        public static readonly string Pui = Path.Combine(AppContext.BaseDirectory, "data", "Sample.pui");

        public static readonly string Cdl = Path.Combine(AppContext.BaseDirectory, "data", "ude.cdl");

        public static readonly string Template = Path.Combine(AppContext.BaseDirectory, "Templates", "GUI_PC.tcl");

        public static string UseLibrary()
        {
            string library = Path.Combine(AppContext.BaseDirectory, "PostConfiguratorLibrary");
            Environment.SetEnvironmentVariable("UGII_CAM_POST_CONFIGURATOR_LIBRARY_DIR", library);
            return library;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pb2pc_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
