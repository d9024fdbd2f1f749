/*
 * Base for named options that can be switched on or off and that track whether that switch
 * changed. Options sort by name, then label, then state. Subclasses must assign _enabled, since
 * the constructor only validates and stores Name and Label.
 */
using System;
using System.Configuration;

namespace ThreatModelingThreatsManager
{
    public abstract class Toggled : IComparable
    {
        /// <summary>
        /// Null until a subclass assigns it; Enabled, IsDirty, ResetDirtyFlag and Clone all read
        /// it.
        /// </summary>
        protected Tarnishable<bool> _enabled;

        public Toggled(Configuration config, ThreatsManagerConfigurationSection section, string name, string label)
        {
            if( config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }
            if(section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if(string.IsNullOrWhiteSpace(name))
            {
                // Blank or whitespace names are rejected. A null label is allowed, and ToString
                // then falls back to Name.
                throw new ArgumentException(ThreatModeling.Resources.Errors.ArgumentNotDefined,
                    nameof(name));
            }
            Name = name;
            Label = label;
        }

        public string Name { get; private set; }
        public string Label { get; private set; }
        public bool Enabled
        {
            get
            {
                return _enabled.Value;
            }
            set
            {
                _enabled.Value = value;
            }
        }

        public bool IsDirty
        {
            get { return _enabled.IsDirty;  }
        }

        public void ResetDirtyFlag()
        {
            _enabled.ResetDirtyFlag();
        }

        /// <summary>
        /// A copy with its own enabled state, so that changing the copy leaves this option alone.
        /// </summary>
        public Toggled Clone()
        {
            var result = (Toggled)MemberwiseClone();
            // The new state starts clean even when this option is dirty.
            result._enabled = new Tarnishable<bool>(Enabled);
            return result;
        }

        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(Label))
                return Label;

            return Name;
        }

        public int CompareTo(object obj)
        {
            int ret = 0;
            if (obj is Toggled toggled)
            {
                // Ordinal comparison by Name, then Label, then Enabled, where false sorts before
                // true.
                ret = string.CompareOrdinal(Name, toggled.Name);
                if (ret == 0)
                    ret = string.CompareOrdinal(Label, toggled.Label);
                if (ret == 0)
                    ret = Enabled.CompareTo(toggled.Enabled);
            }
            else
                ret = 1;
            // Anything that isn't a Toggled, including null, gives 1.
            return ret;
        }
    }
}
