// Stand-in for an NX assembly component: only the members this project calls.
namespace NXOpen
{
    public class Component
    {
        private readonly Component[] m_children;

        public Component(string name, params Component[] children)
        {
            Name = name;
            m_children = children;
        }

        public string Name { get; }

        public Component[] GetChildren()
        {
            return m_children;
        }
    }
}
