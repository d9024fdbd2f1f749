/*
 * Holds the user's threats manager settings in memory and writes them back to the per-user
 * configuration section named threatsManager. The public constructor loads that section, creating
 * it when absent, and once imports values from the newest user.config found in a sibling
 * application folder. It then wraps each scalar in a Tarnishable so that edits can be tracked.
 * Property and marker toggles live in dictionaries keyed by name, and Clone gives an independent
 * copy for editing. Save reopens the configuration, writes the dirty scalars and properties (or
 * all of them when the section had to be created) plus every marker, saves, and clears all dirty
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// Setters and Set methods change only the in-memory state, and nothing reaches the file until
    /// Save runs. The one exception is that building a PropertyOptionInfo for a property absent
    /// from the section adds that entry and saves it at once.
    /// </summary>
    public class OptionsInfo : ICloneable
    {
        /// <summary>
        /// Each scalar setting is wrapped so that Save can ask IsDirty and write only what changed
        /// since the last load or ResetDirtyFlag.
        /// </summary>
        private readonly Tarnishable<bool> _smartCopy;
        private readonly Tarnishable<bool> _strictChecking;
        private readonly Tarnishable<int> _completenessThreshold;
        private readonly Tarnishable<CompletenessMethod> _completenessMethod;
        private readonly Tarnishable<bool> _smartBackup;
        private readonly Tarnishable<int> _maxVersions;
        /// <summary>
        /// Keyed by name with the default ordinal string comparison; Dictionary.Add throws on a
        /// repeated name, so the constructors need unique property and marker names.
        /// </summary>
        private readonly Dictionary<string, PropertyOptionInfo> _properties = new Dictionary<string, PropertyOptionInfo>();
        private readonly Dictionary<string, MarkerOptionInfo> _markers = new Dictionary<string, MarkerOptionInfo>();
        /// <summary>
        /// Holds a PriorityProperty whose values can be changed in place, which is why
        /// SetPriorityValue must mark this wrapper dirty itself.
        /// </summary>
        private readonly Tarnishable<PriorityProperty> _priority;
        private readonly Tarnishable<string> _userName;
        private readonly Tarnishable<string> _proxy;
        private readonly Tarnishable<int> _port;

        /// <summary>
        /// Copy constructor behind Clone. Each scalar setting gets a new Tarnishable wrapper, and the
        /// priority, properties and markers are copied, so changing the copy leaves the source
        /// untouched.
        /// </summary>
        private OptionsInfo(OptionsInfo options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            _smartCopy = new Tarnishable<bool>(options.SmartCopy);
            _strictChecking = new Tarnishable<bool>(options.StrictChecking);
            _completenessThreshold = new Tarnishable<int>(options.CompletenessThreshold);
            _completenessMethod = new Tarnishable<CompletenessMethod>(options.CompletenessMethod);
            _smartBackup = new Tarnishable<bool>(options.SmartBackup);
            _maxVersions = new Tarnishable<int>(options.MaxVersions);
            // The priority is rebuilt value by value so the copy's list can be edited without
            // touching the source. When the source has no priority, the loop runs over an empty
            // sequence and the copy's priority stays null, so the null local is never
            // dereferenced.
            var priority = options.Priority == null ? null : new PriorityProperty(options.Priority.Name, options.Priority.Label);
            foreach (var value in options.Priority?.PriorityValues.OfType<PriorityValueProperty>() ?? Enumerable.Empty<PriorityValueProperty>())
            {
                priority.PriorityValues.Add(new PriorityValueProperty(value.Name, value.Value));
            }
            _priority = new Tarnishable<PriorityProperty>(priority);
            _userName = new Tarnishable<string>(options.UserName);
            _proxy = new Tarnishable<string>(options.Proxy);
            _port = new Tarnishable<int>(options.Port);

            // Each property and marker is copied through its own Clone, so toggling Enabled on the
            // copy leaves the original alone.
            if (options.Properties.Any())
            {
                foreach (var property in options.Properties)
                {
                    _properties.Add(property.Name, (PropertyOptionInfo)property.Clone());
                }
            }

            if (options.Markers.Any())
            {
                foreach (var marker in options.Markers)
                {
                    _markers.Add(marker.Name, (MarkerOptionInfo)marker.Clone());
                }
            }
        }

        /// <summary>
        /// Needs at least one property definition; a null or empty set throws before the
        /// configuration is opened. The configuration is opened at the PerUserRoamingAndLocal
        /// level, and its file path also drives the search for older settings.
        /// </summary>
        public OptionsInfo(IEnumerable<PropertyDefinition> properties, IEnumerable<string> markerNames)
        {
            if (properties == null)
            {
                throw new ArgumentNullException(nameof(properties));
            }

            // Materializes the sequence once, because it is checked with Any and then enumerated
            // again in the loop below.
            var definitions = properties as PropertyDefinition[] ?? properties.ToArray();
            if (!definitions.Any())
            {
                throw new ArgumentException(ThreatModeling.Resources.Errors.ArgumentNotDefined, nameof(properties));
            }

            var config =
                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel
                    .PerUserRoamingAndLocal);

            var section = (ThreatsManagerConfigurationSection)config.Sections["threatsManager"];
            if (section == null)
            {
                section = new ThreatsManagerConfigurationSection();
                // Without MachineToLocalUser the section could not be stored in the user-level
                // configuration file that was opened.
                section.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition
                    .MachineToLocalUser;
                config.Sections.Add("threatsManager", section);
            }

            // Updated records that the one-time import has already run, so later loads skip the
            // directory scan. It is set before the search, so a section with no older file to
            // import is marked as well.
            if (!section.Updated)
            {
                section.Updated = true;

                // Check if we need to migrate settings from previous version use of user.config file.
                var oldConfigFile = GetOldConfigFile(config.FilePath);
                // A null or whitespace result means no older settings file was found, and the
                // section stays as loaded.
                if (!string.IsNullOrWhiteSpace(oldConfigFile))
                {
                    using (var stream = File.OpenRead(oldConfigFile))
                    {
                        var serializer = new XmlSerializer(typeof(UserConfig));
                        // The as cast yields null for an unexpected root type, and every read
                        // below goes through ?. and ??, so a null or partial document still
                        // produces the fallback values. A malformed file makes Deserialize throw,
                        // and that exception leaves the constructor.
                        var oldConfig = serializer.Deserialize(stream) as UserConfig;
                        section.SmartCopy = oldConfig?.ThreatsManagerConfig?.SmartCopy ?? true;
                        section.StrictChecking = oldConfig?.ThreatsManagerConfig?.StrictChecking ?? false;
                        section.CompletenessThreshold = oldConfig?.ThreatsManagerConfig?.CompletenessThreshold ?? 100;
                        section.CompletenessMethod = oldConfig?.ThreatsManagerConfig?.CompletenessMethod ?? CompletenessMethod.Threshold;
                        section.SmartBackup = oldConfig?.ThreatsManagerConfig?.SmartBackup ?? true;
                        section.MaxVersions = oldConfig?.ThreatsManagerConfig?.MaxVersions ?? 0;
                        section.UserName = oldConfig?.ThreatsManagerConfig?.UserName;
                        section.Proxy = oldConfig?.ThreatsManagerConfig?.Proxy;
                        section.Port = oldConfig?.ThreatsManagerConfig?.Port ?? 0;

                        var oldProperties = oldConfig?.ThreatsManagerConfig?.Properties;
                        if (oldProperties != null)
                        {
                            foreach (var property in oldProperties)
                            {
                                section.ThreatProperties.Add(new Property(property.Name, property.Enabled ));
                            }
                        }

                        var markers = oldConfig?.ThreatsManagerConfig?.Markers;
                        if (markers != null)
                        {
                            foreach (var marker in markers)
                            {
                                section.Markers.Add(new Property(marker.Name, marker.Enabled));
                            }
                        }

                        // A priority object is always created, even when the old file has none; in
                        // that case its name and label are null and its value list is empty.
                        var priority = new PriorityProperty(oldConfig?.ThreatsManagerConfig?.Priority?.Name, oldConfig?.ThreatsManagerConfig?.Priority?.Label);
                        var values = oldConfig?.ThreatsManagerConfig?.Priority?.Values;
                        if (values != null)
                        {
                            foreach (var value in values)
                            {
                                priority.PriorityValues.Add(new PriorityValueProperty(value.Name, value.Value));
                            }
                        }
                        section.Priority = priority;
                    }

                    // Saved only when an older file was imported. Otherwise the new Updated flag
                    // reaches disk only if something later saves this configuration, such as a
                    // PropertyOptionInfo adding a missing entry.
                    config.Save();
                }
            }

            // The wrappers are built from the section after any import, so imported settings are
            // the starting values.
            _smartCopy = new Tarnishable<bool>(section.SmartCopy);
            _strictChecking = new Tarnishable<bool>(section.StrictChecking);
            _completenessThreshold = new Tarnishable<int>(section.CompletenessThreshold);
            _completenessMethod = new Tarnishable<CompletenessMethod>(section.CompletenessMethod);
            _smartBackup = new Tarnishable<bool>(section.SmartBackup);
            _maxVersions = new Tarnishable<int>(section.MaxVersions);
            _priority = new Tarnishable<PriorityProperty>(section.Priority);
            _userName = new Tarnishable<string>(section.UserName);
            _proxy = new Tarnishable<string>(section.Proxy);
            _port = new Tarnishable<int>(section.Port);

            // Definitions flagged HideFromUi get no entry, so SetProperty rejects their names and
            // Save never touches them. Each PropertyOptionInfo reads its entry from the section,
            // or creates it.
            foreach (var property in definitions)
            {
                if (!property.HideFromUi)
                {
                    _properties.Add(property.Name, new PropertyOptionInfo(config, section, property));
                }
            }

            // Every requested marker name gets an entry. An existing section entry supplies its
            // stored Enabled value; otherwise the constructor without that value is used.
            foreach (var name in markerNames)
            {
                var marker = section.Markers.OfType<Property>().FirstOrDefault(x =>
                    string.CompareOrdinal(x.Name, name) == 0);
                if (marker != null)
                {
                    _markers.Add(name, new MarkerOptionInfo(config, section, name, marker.Enabled));
                }
                else
                {
                    _markers.Add(name, new MarkerOptionInfo(config, section, name));
                }
            }
        }

        /// <summary>
        /// Returns the full path of the most recently created user.config belonging to another
        /// folder of this application, or null when there is none. For a config at
        /// Root/AppA/Sub1/user.config, it climbs to Root and keeps each folder of Root whose name
        /// contains the current process name. It gathers all of their subfolders and drops Sub1
        /// itself (compared case-insensitively) along with any folder lacking a user.config. Of the
        /// rest, it picks the one with the latest CreationTime.
        /// </summary>
        private string GetOldConfigFile(string configFilePath)
        {
            string filePath = null;

            var di = new DirectoryInfo(Path.GetDirectoryName(configFilePath));
            var dirParent = di.Parent.Parent;
            if (Directory.Exists(dirParent.FullName))
            {
                var subDirs = dirParent.EnumerateDirectories().Where(x => x.Name.Contains(System.Diagnostics.Process
                    .GetCurrentProcess().ProcessName));

                var dirsFound = new List<DirectoryInfo>();
                foreach (var dir in subDirs)
                {
                    dirsFound.AddRange(dir.EnumerateDirectories());
                }

                var latestDir = dirsFound.Where(x => string.Compare(di.FullName, x.FullName, StringComparison.OrdinalIgnoreCase) != 0 &&
                        File.Exists(Path.Combine(x.FullName, "user.config")))
                    .OrderByDescending(x => x.CreationTime).FirstOrDefault();
                if (latestDir != null)
                {
                    filePath = Path.Combine(latestDir.FullName, "user.config");
                }
            }

            return filePath;
        }

        /// <summary>
        /// Reopens the configuration on each call rather than reusing one from the constructor, so
        /// it writes into the file's current contents.
        /// </summary>
        public void Save()
        {
            var config =
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel
                        .PerUserRoamingAndLocal);

            var section = (ThreatsManagerConfigurationSection) config.Sections["threatsManager"];
            bool noFile;
            // A missing section is created and saved at once. noFile then forces every setting
            // below to be written, dirty or not, since nothing stored matches memory yet.
            if (section == null)
            {
                var sectionNew = new ThreatsManagerConfigurationSection();
                sectionNew.SectionInformation.AllowExeDefinition = ConfigurationAllowExeDefinition
                    .MachineToLocalUser;
                config.Sections.Add("threatsManager", sectionNew);
                config.Save();
                section = sectionNew;
                noFile = true;
            }
            else
            {
                noFile = false;
            }

            // Clean settings keep whatever the file holds, so a value another instance saved after
            // this one loaded survives unless it was also edited here.
            if (noFile || _smartCopy.IsDirty)
            {
                section.SmartCopy = _smartCopy.Value;
            }

            if (noFile || _strictChecking.IsDirty)
            {
                section.StrictChecking = _strictChecking.Value;
            }

            if (noFile || _completenessThreshold.IsDirty)
            {
                section.CompletenessThreshold = _completenessThreshold.Value;
            }

            if (noFile || _completenessMethod.IsDirty)
            {
                section.CompletenessMethod = _completenessMethod.Value;
            }

            if (noFile || _smartBackup.IsDirty)
            {
                section.SmartBackup = _smartBackup.Value;
            }

            if (noFile || _maxVersions.IsDirty)
            {
                section.MaxVersions = _maxVersions.Value;
            }

            if (noFile || _priority.IsDirty)
            {
                section.Priority = _priority.Value;
            }

            if (noFile || _userName.IsDirty)
            {
                section.UserName = _userName.Value;
            }

            if (noFile || _proxy.IsDirty)
            {
                section.Proxy = _proxy.Value;
            }

            if (noFile || _port.IsDirty)
            {
                section.Port = _port.Value;
            }

            // Only properties already present in the section are updated; a missing entry is not
            // added here, because PropertyOptionInfo creates it during construction.
            foreach (var property in _properties.Values)
            {
                if (noFile || property.IsDirty)
                {
                    var entry = section.ThreatProperties.OfType<Property>().FirstOrDefault(x =>
                        string.CompareOrdinal(x.Name, property.Name) == 0);
                    if (entry != null)
                    {
                        entry.Enabled = property.Enabled;
                    }
                }
            }

            // Markers are written regardless of dirty state, and a name absent from the section is
            // appended. This is how markers added through SetMarker or the Markers setter first
            // reach the file.
            foreach (var marker in _markers.Values)
            {
                var entry = section.Markers.OfType<Property>().FirstOrDefault(x =>
                    string.CompareOrdinal(x.Name, marker.Name) == 0);
                if (entry != null)
                {
                    entry.Enabled = marker.Enabled;
                }
                else
                {
                    section.Markers.Add(new Property(marker.Name, marker.Enabled));
                }
            }

            config.Save();
            // Clearing the flags after the save means the next Save writes only later edits.
            ResetDirtyFlag();
        }

        /// <summary>
        /// Gets or sets if the "Smart Copy" feature shall be enabled.
        /// </summary>
        public bool SmartCopy
        {
            get => _smartCopy.Value;
            set => _smartCopy.Value = value;
        }

        /// <summary>
        /// Gets or sets if the "Strict Checking" feature shall be enabled.
        /// </summary>
        public bool StrictChecking
        {
            get => _strictChecking.Value;
            set => _strictChecking.Value = value;
        }

        /// <summary>
        /// Gets set the completeness threshold.
        /// </summary>
        public int CompletenessThreshold
        {
            get => _completenessThreshold.Value;
            set => _completenessThreshold.Value = value;
        }

        /// <summary>
        /// Gets set the completeness method.
        /// </summary>
        public CompletenessMethod CompletenessMethod
        {
            get => _completenessMethod.Value;
            set => _completenessMethod.Value = value;
        }

        /// <summary>
        /// Gets or sets if the Smart Backup feature shall be enabled.
        /// </summary>
        public bool SmartBackup
        {
            get => _smartBackup.Value;
            set => _smartBackup.Value = value;
        }

        /// <summary>
        /// Gets or sets the maximum number of version to keep.
        /// </summary>
        public int MaxVersions
        {
            get => _maxVersions.Value;
            set => _maxVersions.Value = value;
        }

        /// <summary>
        /// Gets or sets the priority property.
        /// </summary>
        public PriorityProperty Priority
        {
            get => _priority.Value;
            set => _priority.Value = value;
        }

        /// <summary>
        /// Gets or sets the markers. Setting the markers will add any new value
        /// and update values for existing ones.
        /// </summary>
        public IEnumerable<MarkerOptionInfo> Markers
        {
            // The getter lazily yields only the enabled markers from the live dictionary, so later
            // changes show through, and changing the dictionary while iterating throws. The setter
            // updates known names and adds unknown ones.
            get => _markers.Where(x => x.Value.Enabled).Select(x => x.Value);
            set
            {
                var initialized = false;
                Configuration config = null;
                ThreatsManagerConfigurationSection section = null;
                foreach (var marker in value)
                {
                    if (_markers.ContainsKey(marker.Name))
                    {
                        _markers[marker.Name].Enabled = marker.Enabled;
                    }
                    else
                    {
                        // The configuration is opened at most once per assignment, and only if an
                        // unknown marker name appears.
                        if (!initialized)
                        {
                            config =
                                ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel
                                    .PerUserRoamingAndLocal);
                            section = (ThreatsManagerConfigurationSection)config.Sections["threatsManager"];

                            initialized = true;
                        }

                        _markers[marker.Name] = new MarkerOptionInfo(config, section, marker.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Set the marker visibility value.
        /// </summary>
        /// <param name="name">The name of the marker.</param>
        /// <param name="enabled">true if the marker is visible by default when opening a model and false otherwise.</param>
        /// <exception cref="ArgumentException">Raised when the name of the marker is not a non empty, non whitespace string.</exception>
        public void SetMarker(string name, bool enabled)
        {
            // Unlike SetProperty, an unknown name is not rejected: a new MarkerOptionInfo is
            // created with the requested state and appended to the section on the next Save.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(ThreatModeling.Resources.Errors.ArgumentNotDefined, nameof(name));
            }

            if (_markers.ContainsKey(name))
            {
                _markers[name].Enabled = enabled;
            }
            else
            {
                var config =
                    ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel
                        .PerUserRoamingAndLocal);
                var section = (ThreatsManagerConfigurationSection)config.Sections["threatsManager"];

                _markers[name] = new MarkerOptionInfo(config, section, name, enabled);
            }
        }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName
        {
            get => _userName.Value;
            set => _userName.Value = value;
        }

        /// <summary>
        /// Gets or sets the proxy net address to connect to Internet when a proxy is used.
        /// </summary>
        public string Proxy
        {
            get => _proxy.Value;
            set => _proxy.Value = value;
        }

        /// <summary>
        /// Gets or sets the proxy port to connect to Internet when a proxy is used.
        /// </summary>
        public int Port
        {
            get => _port.Value;
            set => _port.Value = value;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        public IEnumerable<PropertyOptionInfo> Properties => _properties.Values;

        /// <summary>
        /// Set the value of the priority value.
        /// </summary>
        /// <param name="name">The name of the priority value.</param>
        /// <param name="priorityValue">The numeric priority value.</param>
        public void SetPriorityValue(string name, int priorityValue)
        {
            // Changing a value inside the priority bypasses the wrapper's setter, so the flag is
            // set by hand for Save to write the priority. A null priority or an unknown name
            // leaves everything unchanged and raises no error.
            var priority = _priority.Value;
            var value = priority?.PriorityValues.OfType<PriorityValueProperty>().FirstOrDefault(x =>
                string.CompareOrdinal(x.Name, name) == 0);

            if (value != null)
            {
                value.Value = priorityValue;
                _priority.SetDirtyFlag();
            }
        }

        /// <summary>
        /// Set the value of a property.
        /// </summary>
        /// <param name="name">The name of the property to update.</param>
        /// <param name="enabled">true if the property is visible by default on a threat, false otherwise.</param>
        /// <exception cref="ArgumentException">Raised when an unknown property name is passed in.</exception>
        public void SetProperty(string name, bool enabled)
        {
            // Only names from definitions not flagged HideFromUi are in the dictionary, so a
            // hidden property's name also throws UnknownProperty.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(ThreatModeling.Resources.Errors.ArgumentNotDefined, nameof(name));
            }

            if (!_properties.ContainsKey(name))
            {
                throw new ArgumentException(ThreatModeling.Resources.Errors.UnknownProperty, nameof(name));
            }

            _properties[name].Enabled = enabled;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public object Clone()
        {
            // Edits on the copy, including a Save of the copy, leave this instance's values and
            // flags unchanged.
            return new OptionsInfo(this);
        }

        /// <summary>
        /// Resets the dirty flag for all the properties in this object.
        /// </summary>
        public void ResetDirtyFlag()
        {
            // Properties and markers carry their own flags, so each one is reset along with the
            // scalars.
            _smartCopy.ResetDirtyFlag();
            _strictChecking.ResetDirtyFlag();
            _completenessThreshold.ResetDirtyFlag();
            _completenessMethod.ResetDirtyFlag();
            _smartBackup.ResetDirtyFlag();
            _maxVersions.ResetDirtyFlag();
            _priority.ResetDirtyFlag();
            _userName.ResetDirtyFlag();
            _proxy.ResetDirtyFlag();
            _port.ResetDirtyFlag();

            foreach (var property in _properties)
            {
                property.Value.ResetDirtyFlag();
            }

            foreach (var marker in _markers)
            {
                marker.Value.ResetDirtyFlag();
            }
        }
    }
}
