using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ThreatModeling.Resources;

namespace ThreatModeling.ThreatsManager.Model
{
    /// <summary>
    /// A TM7 threat model loaded as an XML document, with the marks of its companion file. Only
    /// threat values are changed; every other node is written back as it was read.
    /// </summary>
    public class ThreatModel
    {
        internal const string ArraysNs = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        internal const string InstanceNs = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly XmlDocument _document = new XmlDocument { PreserveWhitespace = true };
        private readonly bool _byteOrderMark;
        private readonly List<Threat> _threats = new List<Threat>();
        private readonly List<PropertyDefinition> _properties = new List<PropertyDefinition>();
        private readonly Dictionary<string, string> _threatTypes = new Dictionary<string, string>();
        private readonly Dictionary<Guid, string> _pages = new Dictionary<Guid, string>();
        private readonly Dictionary<Guid, ElementInfo> _elements = new Dictionary<Guid, ElementInfo>();
        private readonly Dictionary<Guid, Info> _flows = new Dictionary<Guid, Info>();
        private readonly Dictionary<string, int> _priorities = new Dictionary<string, int>();
        private readonly Stack<IChange> _changes = new Stack<IChange>();
        private MultipleChange _multipleChange;

        public ThreatModel(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            _byteOrderMark = bytes.Length > 2 && bytes[0] == 0xEF && bytes[1] == 0xBB && bytes[2] == 0xBF;
            using (var stream = new MemoryStream(bytes))
            {
                _document.Load(stream);
            }

            var root = _document.DocumentElement;
            foreach (var page in Children(Child(root, "DrawingSurfaceList"), "DrawingSurfaceModel"))
            {
                _pages[ParseGuid(Child(page, "Guid")?.InnerText)] = Child(page, "Header")?.InnerText;
                foreach (var entry in Children(Child(page, "Borders"), "KeyValueOfguidanyType"))
                {
                    if (Enum.TryParse(GetTypeName(entry), out ElementType elementType))
                        _elements[ParseGuid(Child(entry, "Key")?.InnerText)] = new ElementInfo(GetName(entry), elementType);
                }
                foreach (var entry in Children(Child(page, "Lines"), "KeyValueOfguidanyType"))
                {
                    if (GetTypeName(entry) == "Connector")
                        _flows[ParseGuid(Child(entry, "Key")?.InnerText)] = new Info(GetName(entry));
                }
            }

            foreach (var entry in Children(Child(root, "ThreatInstances"), null)
                .Where(x => x.LocalName.StartsWith("KeyValueOfstringThreat")))
            {
                _threats.Add(new Threat(this, Child(entry, "Key")?.InnerText, Child(entry, "Value")));
            }

            var knowledgeBase = Child(root, "KnowledgeBase");
            foreach (var datum in Children(Child(Child(knowledgeBase, "ThreatMetaData"), "PropertiesMetaData"), "ThreatMetaDatum"))
            {
                // Blank values do not count: a property with no other value is free text.
                var values = Children(Child(datum, "Values"), null).Select(x => x.InnerText)
                    .Where(x => !string.IsNullOrWhiteSpace(x)).ToArray();
                _properties.Add(new PropertyDefinition(Child(datum, "Name")?.InnerText, Child(datum, "Label")?.InnerText,
                    Child(datum, "HideFromUI")?.InnerText == "true", values));
            }
            foreach (var threatType in Children(Child(knowledgeBase, "ThreatTypes"), "ThreatType"))
            {
                _threatTypes[Child(threatType, "Id")?.InnerText ?? string.Empty] = Child(threatType, "ShortTitle")?.InnerText;
            }

            var companion = Path.ChangeExtension(fileName, Strings.CompanionExtension);
            if (File.Exists(companion))
            {
                foreach (var line in File.ReadAllLines(companion))
                {
                    var parts = line.Split('\t');
                    var threat = parts.Length == 2 ? GetThreat(parts[0]) : null;
                    if (threat != null)
                        threat.Mark = parts[1];
                }
            }
        }

        public event Action<string, int> PriorityUpdated;

        public IEnumerable<PropertyDefinition> Properties => _properties;

        public IEnumerable<Threat> Threats => _threats;

        public int UndoQueueLength => _changes.Count;

        public Threat GetThreat(string key)
        {
            return _threats.FirstOrDefault(x => string.CompareOrdinal(x.Key, key) == 0);
        }

        /// <summary>
        /// The short title of the threat type, null when the knowledge base has no such type.
        /// </summary>
        public string GetThreatName(string typeId)
        {
            return typeId != null && _threatTypes.TryGetValue(typeId, out var name) ? name : null;
        }

        public string GetPageName(Guid pageGuid)
        {
            return _pages.TryGetValue(pageGuid, out var name) ? name : null;
        }

        public ElementInfo GetElementInfo(Guid guid)
        {
            return _elements.TryGetValue(guid, out var info) ? info : null;
        }

        public Info GetFlowInfo(Guid guid)
        {
            return _flows.TryGetValue(guid, out var info) ? info : null;
        }

        /// <summary>
        /// Writes the document and, beside it, the companion file with the marks.
        /// </summary>
        public void Save(string fileName)
        {
            // The data contract serializer's own text writer writes the untouched nodes as they
            // were read.
            using (var stream = File.Create(fileName))
            {
                var preamble = new UTF8Encoding(_byteOrderMark).GetPreamble();
                stream.Write(preamble, 0, preamble.Length);
                using (var writer = XmlDictionaryWriter.CreateTextWriter(stream, new UTF8Encoding(false), false))
                {
                    _document.WriteContentTo(writer);
                }
            }
            File.WriteAllLines(Path.ChangeExtension(fileName, Strings.CompanionExtension),
                _threats.Where(x => !string.IsNullOrEmpty(x.Mark)).Select(x => x.Key + "\t" + x.Mark));
        }

        /// <summary>
        /// Computes the priority of every threat type and raises PriorityUpdated for each.
        /// </summary>
        public void UpdatePriorities(string priorityName, Dictionary<string, int> values)
        {
            foreach (var typeId in _threats.Select(x => x.TypeId).Distinct().ToArray())
            {
                UpdatePriority(typeId, priorityName, values);
            }
        }

        /// <summary>
        /// A type's priority is the highest number given to a value of its threats' priority
        /// property, 0 when none of them has a known value.
        /// </summary>
        internal void UpdatePriority(string typeId, string priorityName, Dictionary<string, int> values)
        {
            var priority = 0;
            foreach (var threat in _threats.Where(x => string.CompareOrdinal(x.TypeId, typeId) == 0))
            {
                if (values.TryGetValue(threat.GetValue(priorityName) ?? string.Empty, out var value) && value > priority)
                    priority = value;
            }
            _priorities[typeId] = priority;
            PriorityUpdated?.Invoke(typeId, priority);
        }

        public int GetPriorityForThreatTypeName(string name)
        {
            var typeId = _priorities.Keys.LastOrDefault(x => string.CompareOrdinal(GetThreatName(x), name) == 0);
            return typeId == null ? 0 : _priorities[typeId];
        }

        public void StartMultipleChange()
        {
            _multipleChange = new MultipleChange();
        }

        public void EndMultipleChange()
        {
            if (_multipleChange?.Count > 0)
                _changes.Push(_multipleChange);
            _multipleChange = null;
        }

        internal void AddChange(IChange change)
        {
            if (_multipleChange != null)
                _multipleChange.Add(change);
            else
                _changes.Push(change);
        }

        /// <summary>
        /// Reverses the newest change and returns it; null when there is none.
        /// </summary>
        public IChange Undo()
        {
            if (_changes.Count == 0)
                return null;
            var change = _changes.Pop();
            change.Undo();
            return change;
        }

        internal static XmlElement Child(XmlNode node, string localName)
        {
            return Children(node, localName).FirstOrDefault();
        }

        /// <summary>
        /// Child elements by local name alone (every one for a null name), since files bind their
        /// own prefixes.
        /// </summary>
        internal static IEnumerable<XmlElement> Children(XmlNode node, string localName)
        {
            return node == null ? Enumerable.Empty<XmlElement>() : node.ChildNodes.OfType<XmlElement>()
                .Where(x => localName == null || string.CompareOrdinal(x.LocalName, localName) == 0);
        }

        /// <summary>
        /// The local part of the i:type of a dictionary entry's value, such as "StencilRectangle".
        /// </summary>
        private static string GetTypeName(XmlElement entry)
        {
            var type = Child(entry, "Value")?.GetAttribute("type", InstanceNs) ?? string.Empty;
            return type.Substring(type.IndexOf(':') + 1);
        }

        /// <summary>
        /// The value of the string display attribute named "Name" of a dictionary entry's value.
        /// </summary>
        private static string GetName(XmlElement entry)
        {
            var attribute = Children(Child(Child(entry, "Value"), "Properties"), "anyType").FirstOrDefault(x =>
                x.GetAttribute("type", InstanceNs).EndsWith("StringDisplayAttribute") &&
                Child(x, "DisplayName")?.InnerText == "Name");
            return Child(attribute, "Value")?.InnerText;
        }

        internal static Guid ParseGuid(string text)
        {
            Guid.TryParse(text, out Guid result);
            return result;
        }
    }
}
