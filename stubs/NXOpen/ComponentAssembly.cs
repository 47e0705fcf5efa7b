// Stand-in for an NX component assembly: only the members this project calls.
namespace NXOpen
{
    public class ComponentAssembly
    {
        public ComponentAssembly(Component rootComponent)
        {
            RootComponent = rootComponent;
        }

        public Component RootComponent { get; }
    }
}
