namespace ThreatModeling.ThreatsManager.Model
{
    /// <summary>
    /// A named item of a diagram: a flow, or an element through ElementInfo.
    /// </summary>
    public class Info
    {
        public Info(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class ElementInfo : Info
    {
        public ElementInfo(string name, ElementType elementType) : base(name)
        {
            ElementType = elementType;
        }

        public ElementType ElementType { get; private set; }
    }
}
