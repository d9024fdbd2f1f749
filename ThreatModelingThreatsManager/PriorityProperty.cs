/*
 * Stores a priority setting as a configuration element: a name, a label, and a values collection
 * of named numbers written as add, clear and remove items. CompareTo orders by name, then label,
 * then a joined text of the values, and returns 0 only when all three match.
 */
using System;
using System.Configuration;
using System.Linq;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// The threat property that gives the priority of a threat type, with the number of each of
    /// its values. Two priorities compare equal when their name, label and values are equal.
    /// </summary>
    public class PriorityProperty : ConfigurationElement, IComparable
    {
        /// <summary>
        /// The configuration system needs a parameterless constructor to create the element when
        /// reading settings.
        /// </summary>
        public PriorityProperty()
        {
        }

        public PriorityProperty(string name, string label)
        {
            Name = name;
            Label = label;
        }

        [ConfigurationProperty("name", IsRequired = false)]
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

        [ConfigurationProperty("label", IsRequired = false)]
        public string Label
        {
            get
            {
                return (string)this["label"];
            }
            set
            {
                this["label"] = value;
            }
        }

        /// <summary>
        /// In the XML this reads as a values element holding add items, each with a name and a
        /// value attribute.
        /// </summary>
        [ConfigurationProperty("values", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(PriorityValuesCollection),
            AddItemName = "add",
            ClearItemsName = "clear",
            RemoveItemName = "remove")]
        public PriorityValuesCollection PriorityValues
        {
            get
            {
                return (PriorityValuesCollection)this["values"];
            }
        }

        /// <summary>
        /// Always modified: Mono's Configuration.Save writes back only the elements changed since
        /// they were read, and would drop this priority from user.config whenever a save leaves it
        /// alone.
        /// </summary>
        protected override bool IsModified()
        {
            return true;
        }

        public int CompareTo(object obj)
        {
            // Anything that is not a PriorityProperty, null included, compares as greater.
            int ret = 1;
            if (obj is PriorityProperty priority)
            {
                ret = string.CompareOrdinal(Name, priority.Name);
                if (ret == 0)
                    ret = string.CompareOrdinal(Label, priority.Label);
                if (ret == 0)
                    ret = string.CompareOrdinal(GetValuesText(), priority.GetValuesText());
            }
            return ret;
        }

        private string GetValuesText()
        {
            // Pairs are joined in collection order: High=3 then Low=1 gives "High=3\nLow=1", so
            // the same pairs in another order compare unequal.
            return string.Join("\n", PriorityValues.OfType<PriorityValueProperty>().Select(x => x.Name + "=" + x.Value));
        }
    }

    public class PriorityValueProperty : ConfigurationElement
    {
        public PriorityValueProperty()
        {
        }

        public PriorityValueProperty(string name, int value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The name is the element's key in the collection.
        /// </summary>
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

        /// <summary>
        /// A value attribute missing from the file reads as 0 through DefaultValue.
        /// </summary>
        [ConfigurationProperty("value", IsRequired = false, DefaultValue = 0)]
        public int Value
        {
            get
            {
                return (int)this["value"];
            }
            set
            {
                this["value"] = value;
            }
        }
    }

    public class PriorityValuesCollection : NamedElementCollection<PriorityValueProperty>
    {
    }
}
