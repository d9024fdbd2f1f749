using System.Collections.Generic;

namespace ThreatModeling.ThreatsManager.Model
{
    /// <summary>
    /// A threat property of the knowledge base. A free-text property has no values.
    /// </summary>
    public class PropertyDefinition
    {
        public PropertyDefinition(string name, string label, bool hideFromUi, IEnumerable<string> values)
        {
            Name = name;
            Label = label;
            HideFromUi = hideFromUi;
            Values = values;
        }

        public string Name { get; private set; }
        public string Label { get; private set; }
        public bool HideFromUi { get; private set; }
        public IEnumerable<string> Values { get; private set; }
    }
}
