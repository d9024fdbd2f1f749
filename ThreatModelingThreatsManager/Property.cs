using System.Configuration;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// A stored on/off setting, for a threat property or a marker.
    /// </summary>
    public class Property : ConfigurationElement
    {
        public Property()
        {
        }

        public Property(string name, bool enabled)
        {
            Name = name;
            Enabled = enabled;
        }

        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                return (string)this["name"];
            }
            set
            {
                this["name"] = value;
            }
        }

        [ConfigurationProperty("enabled", IsRequired = false, DefaultValue = true)]
        public bool Enabled
        {
            get
            {
                return (bool)this["enabled"];
            }
            set
            {
                this["enabled"] = value;
            }
        }
    }

    public class PropertiesCollection : NamedElementCollection<Property>
    {
    }

    /// <summary>
    /// A collection of configuration elements keyed by their "name" attribute.
    /// </summary>
    public class NamedElementCollection<T> : ConfigurationElementCollection where T : ConfigurationElement, new()
    {
        /// <summary>
        /// Always modified: Mono's Configuration.Save writes back only the elements changed since
        /// they were read, and would drop this collection from user.config whenever a save leaves it
        /// alone.
        /// </summary>
        protected override bool IsModified()
        {
            return true;
        }

        public void Add(T element)
        {
            BaseAdd(element);
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new T();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return element.ElementInformation.Properties["name"].Value;
        }
    }
}
