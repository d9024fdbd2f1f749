using System;
using System.Linq;
using System.Reflection;
using ThreatModeling.ThreatsManager.Aspects;

namespace ThreatModeling.ThreatsManager.Model
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The EnumLabel of the member, or its name when it has none.
        /// </summary>
        public static string GetEnumLabel(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<EnumLabelAttribute>()?.Label ?? value.ToString();
        }

        /// <summary>
        /// The member whose label or name is the text. Throws ArgumentException for any other text.
        /// </summary>
        public static T GetEnumValue<T>(this string label) where T : struct, Enum
        {
            var values = Enum.GetValues(typeof(T)).Cast<T>();
            foreach (var value in values)
            {
                if (string.CompareOrdinal(((Enum)(object)value).GetEnumLabel(), label) == 0)
                    return value;
            }
            return (T)Enum.Parse(typeof(T), label);
        }
    }
}
