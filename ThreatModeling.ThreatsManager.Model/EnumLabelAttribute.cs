using System;

namespace ThreatModeling.ThreatsManager.Aspects
{
    /// <summary>
    /// The text shown for an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumLabelAttribute : Attribute
    {
        public EnumLabelAttribute(string label)
        {
            Label = label;
        }

        public string Label { get; private set; }
    }
}
