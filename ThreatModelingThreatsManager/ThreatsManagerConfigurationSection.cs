/*
 * Defines the configuration section for the threats manager. It holds flags, completeness
 * settings, version limits, the priority scale, marker and threat property collections, and user
 * and proxy settings. The constructor registers each scalar setting and the priority element with
 * a default. The typed properties read and write them by key through the section's indexer,
 * casting to the declared type. The properties and markers collections are declared only through
 * attributes. Reading Priority never returns null or a nameless priority, because it falls back to
 * a freshly built default.
 */
using System;
using System.Configuration;
using ThreatModeling.Resources;

namespace ThreatModelingThreatsManager
{
    public class ThreatsManagerConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// Each default registered here matches the DefaultValue in that property's attribute where
        /// the attribute gives one, for example completenessThreshold 100 and smartCopy true.
        /// </summary>
        public ThreatsManagerConfigurationSection()
        {
            Properties.Add(
                new ConfigurationProperty(
                    "updated",
                    typeof(bool),
                    false));
            Properties.Add(
                new ConfigurationProperty(
                    "smartCopy",
                    typeof(bool),
                    true));
            Properties.Add(
                new ConfigurationProperty(
                    "strictChecking",
                    typeof(bool),
                    false));
            Properties.Add(
                new ConfigurationProperty(
                    "completenessThreshold",
                    typeof(int),
                    100));
            Properties.Add(
                new ConfigurationProperty(
                    "completenessMethod",
                    typeof(CompletenessMethod),
                    CompletenessMethod.MitigatedAndNotApplicable));
            Properties.Add(
                new ConfigurationProperty(
                    "smartBackup",
                    typeof(bool),
                    true));
            Properties.Add(
                new ConfigurationProperty(
                    "maxVersions",
                    typeof(Int32),
                    0));
            // The default priority comes from the same helper the Priority getter falls back on.
            Properties.Add(
                new ConfigurationProperty(
                    "priority",
                    typeof(PriorityProperty),
                    GetDefaultPriority()));
            // userName, proxy and port default here to null, null and 0; their attributes give no
            // DefaultValue.
            Properties.Add(
                new ConfigurationProperty(
                    "userName",
                    typeof(string),
                    null));
            Properties.Add(
                new ConfigurationProperty(
                    "proxy",
                    typeof(string),
                    null));
            Properties.Add(
                new ConfigurationProperty(
                    "port",
                    typeof(Int32),
                    0));
        }

        [ConfigurationProperty("updated", IsRequired = false, DefaultValue = false)]
        public bool Updated
        {
            get
            {
                // The indexer returns object, so each getter casts. When the setting isn't
                // present, the registered default is returned.
                return (bool)this["updated"];
            }
            set
            {
                this["updated"] = value;
            }
        }

        [ConfigurationProperty("smartCopy", IsRequired = false, DefaultValue = true)]
        public bool SmartCopy
        {
            get
            {
                return (bool)this["smartCopy"];
            }
            set
            {
                this["smartCopy"] = value;
            }
        }

        [ConfigurationProperty("strictChecking", IsRequired = false, DefaultValue = false)]
        public bool StrictChecking
        {
            get
            {
                return (bool)this["strictChecking"];
            }
            set
            {
                this["strictChecking"] = value;
            }
        }

        [ConfigurationProperty("completenessThreshold", IsRequired = false, DefaultValue = 100)]
        public int CompletenessThreshold
        {
            get
            {
                return (int)this["completenessThreshold"];
            }
            set
            {
                this["completenessThreshold"] = value;
            }
        }

        [ConfigurationProperty("completenessMethod", IsRequired = false,
            DefaultValue = CompletenessMethod.MitigatedAndNotApplicable)]
        public CompletenessMethod CompletenessMethod
        {
            get
            {
                return (CompletenessMethod)this["completenessMethod"];
            }
            set
            {
                this["completenessMethod"] = value;
            }
        }

        [ConfigurationProperty("smartBackup", IsRequired = false, DefaultValue = true)]
        public bool SmartBackup
        {
            get
            {
                return (bool)this["smartBackup"];
            }
            set
            {
                this["smartBackup"] = value;
            }
        }

        [ConfigurationProperty("maxVersions", IsRequired = false, DefaultValue = 0)]
        public int MaxVersions
        {
            get
            {
                return (int)this["maxVersions"];
            }
            set
            {
                this["maxVersions"] = value;
            }
        }

        [ConfigurationProperty("properties", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PropertiesCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public PropertiesCollection ThreatProperties
        {
            get
            {
                // Entries use the add, clear and remove element names listed in the
                // ConfigurationCollection attribute.
                return (PropertiesCollection)this["properties"];
            }
        }

        [ConfigurationProperty("priority", IsRequired = false)]
        public PriorityProperty Priority
        {
            get
            {
                PriorityProperty priority = (PriorityProperty)this["priority"];
                // A missing element or one with a blank name yields the default scale instead.
                if (priority == null || string.IsNullOrWhiteSpace(priority.Name))
                {
                    // This default is a new instance on each read and isn't stored. Changes made
                    // to it are kept only if it is assigned back through the setter.
                    priority = GetDefaultPriority();
                }
                return priority;
            }
            set
            {
                this["priority"] = value;
            }
        }

        private PriorityProperty GetDefaultPriority()
        {
            // The default scale is named by Strings.ThreatPriority and has three values: High 4,
            // Medium 2, Low 1.
            return new PriorityProperty(Strings.ThreatPriority, Strings.ThreatPriority)
                { PriorityValues = { new PriorityValueProperty("High", 4), new PriorityValueProperty("Medium", 2), new PriorityValueProperty("Low", 1)} };
        }

        [ConfigurationProperty("markers", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PropertiesCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public PropertiesCollection Markers
        {
            get
            {
                // Uses the same PropertiesCollection type and add/clear/remove names as
                // ThreatProperties.
                return (PropertiesCollection)this["markers"];
            }
        }

        [ConfigurationProperty("userName", IsRequired = false)]
        public string UserName
        {
            get
            {
                return (string)this["userName"];
            }
            set
            {
                this["userName"] = value;
            }
        }

        [ConfigurationProperty("proxy", IsRequired = false)]
        public string Proxy
        {
            get
            {
                return (string)this["proxy"];
            }
            set
            {
                this["proxy"] = value;
            }
        }

        [ConfigurationProperty("port", IsRequired = false)]
        public int Port
        {
            get
            {
                // Cast to int; with no stored value the registered default of 0 is returned.
                return (int)this["port"];
            }
            set
            {
                this["port"] = value;
            }
        }
    }
}
