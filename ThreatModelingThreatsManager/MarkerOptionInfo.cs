/*
 * A toggleable marker option with a name and no label, enabled by default, whose enabled state
 * starts with its dirty flag cleared.
 */
using System.Configuration;

namespace ThreatModelingThreatsManager
{
    public class MarkerOptionInfo : Toggled
    {
        public MarkerOptionInfo(Configuration config, ThreatsManagerConfigurationSection section, string name) :
            this(config, section, name, true)
        {
        }

        public MarkerOptionInfo( Configuration config, ThreatsManagerConfigurationSection section, string name, bool enabled) :
            base(config, section, name, null)
        {
            _enabled = new Tarnishable<bool>(enabled);
        }
    }
}
