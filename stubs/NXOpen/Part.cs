// Stand-in for an NX part: only the members this project calls.
namespace NXOpen
{
    /// <summary>
    /// A part file; its assembly has no root component when the part is no assembly.
    /// </summary>
    public class Part
    {
        public Part(string fullPath, Component rootComponent)
        {
            FullPath = fullPath;
            ComponentAssembly = new ComponentAssembly(rootComponent);
        }

        public string FullPath { get; }

        public ComponentAssembly ComponentAssembly { get; }
    }
}
