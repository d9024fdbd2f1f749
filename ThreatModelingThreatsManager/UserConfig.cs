using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// The user.config of an earlier version, as ThreatsManagerConfigurationSection writes it. A
    /// value missing from the file reads as null.
    /// </summary>
    [XmlRoot("configuration")]
    public class UserConfig
    {
        [XmlElement("threatsManager")]
        public UserConfigSection ThreatsManagerConfig { get; set; }

        /// <summary>
        /// Null or blank text gives null, and anything else goes to parse, which throws on
        /// malformed text. For bool.Parse, " " gives null, "True" gives true and "yes" throws
        /// FormatException.
        /// </summary>
        internal static T? Parse<T>(string text, Func<string, T> parse) where T : struct
        {
            return string.IsNullOrWhiteSpace(text) ? (T?)null : parse(text);
        }
    }

    public class UserConfigSection
    {
        [XmlAttribute("smartCopy")] public string SmartCopyText { get; set; }
        [XmlAttribute("strictChecking")] public string StrictCheckingText { get; set; }
        [XmlAttribute("completenessThreshold")] public string CompletenessThresholdText { get; set; }
        [XmlAttribute("completenessMethod")] public string CompletenessMethodText { get; set; }
        [XmlAttribute("smartBackup")] public string SmartBackupText { get; set; }
        [XmlAttribute("maxVersions")] public string MaxVersionsText { get; set; }
        [XmlAttribute("userName")] public string UserName { get; set; }
        [XmlAttribute("proxy")] public string Proxy { get; set; }
        [XmlAttribute("port")] public string PortText { get; set; }

        /// <summary>
        /// Properties and Markers stay null, not empty, when the file lacks the element.
        /// </summary>
        [XmlArray("properties"), XmlArrayItem("add")]
        public List<UserConfigProperty> Properties { get; set; }

        [XmlArray("markers"), XmlArrayItem("add")]
        public List<UserConfigProperty> Markers { get; set; }

        [XmlElement("priority")]
        public UserConfigPriority Priority { get; set; }

        /// <summary>
        /// Each of these parses its text on every read without caching, so a malformed value throws
        /// when the property is read, not while the file is deserialized.
        /// </summary>
        public bool? SmartCopy => UserConfig.Parse(SmartCopyText, bool.Parse);
        public bool? StrictChecking => UserConfig.Parse(StrictCheckingText, bool.Parse);
        /// <summary>
        /// int.Parse throws OverflowException for values above 2147483647.
        /// </summary>
        public int? CompletenessThreshold => UserConfig.Parse(CompletenessThresholdText, int.Parse);
        /// <summary>
        /// Enum.Parse is case-sensitive here and also accepts a numeric string, so "7" gives a
        /// CompletenessMethod even if no member has that value.
        /// </summary>
        public CompletenessMethod? CompletenessMethod =>
            UserConfig.Parse(CompletenessMethodText, x => (CompletenessMethod)Enum.Parse(typeof(CompletenessMethod), x));
        public bool? SmartBackup => UserConfig.Parse(SmartBackupText, bool.Parse);
        public int? MaxVersions => UserConfig.Parse(MaxVersionsText, int.Parse);
        public int? Port => UserConfig.Parse(PortText, int.Parse);
    }

    public class UserConfigProperty
    {
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("enabled")] public string EnabledText { get; set; }

        /// <summary>
        /// A property stored without its flag is enabled, as Property's default says.
        /// </summary>
        public bool Enabled => UserConfig.Parse(EnabledText, bool.Parse) ?? true;
    }

    public class UserConfigPriority
    {
        [XmlAttribute("name")] public string Name { get; set; }
        [XmlAttribute("label")] public string Label { get; set; }

        [XmlArray("values"), XmlArrayItem("add")]
        public List<UserConfigPriorityValue> Values { get; set; }
    }

    public class UserConfigPriorityValue
    {
        [XmlAttribute("name")] public string Name { get; set; }
        /// <summary>
        /// Unlike the text properties, Value is an int, so a missing attribute reads as 0 and a
        /// non-numeric one makes deserialization fail.
        /// </summary>
        [XmlAttribute("value")] public int Value { get; set; }
    }
}
