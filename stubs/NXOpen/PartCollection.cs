// Stand-in for NX's NXOpen part collection: only the members this project calls.
namespace NXOpen
{
    /// <summary>
    /// The parts of the session. There is no work part until one is set.
    /// </summary>
    public class PartCollection
    {
        public Part Work { get; set; }
    }
}
