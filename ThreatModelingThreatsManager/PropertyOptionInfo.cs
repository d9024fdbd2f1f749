/*
 * Wraps one visible threat property definition as a toggle whose Enabled state comes from the
 * matching threatsManager entry, found by an ordinal name match.
 */
using System.Configuration;
using System.Linq;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    public class PropertyOptionInfo : Toggled
    {
        public PropertyOptionInfo(Configuration config, ThreatsManagerConfigurationSection section, PropertyDefinition definition) : base(config, section, definition.Name, definition.Label)
        {
            var entry = section.ThreatProperties.OfType<Property>().FirstOrDefault(x =>
                string.CompareOrdinal(x.Name, definition.Name) == 0);
            // A definition new to the section is added as enabled and saved immediately, so the
            // file gains the entry.
            if (entry == null)
            {
                entry = new Property(definition.Name, true);
                section.ThreatProperties.Add(entry);
                config.Save();
            }

            _enabled = new Tarnishable<bool>(entry.Enabled);
        }
    }
}
