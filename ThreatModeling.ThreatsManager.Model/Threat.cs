using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ThreatModeling.ThreatsManager.Model
{
    /// <summary>
    /// A threat instance of the model, read from and written to its node of the TM7 document.
    /// Every change is recorded for Undo and raises Changed.
    /// </summary>
    public class Threat
    {
        private readonly ThreatModel _model;
        private readonly XmlElement _node;

        internal Threat(ThreatModel model, string key, XmlElement node)
        {
            _model = model;
            Key = key;
            _node = node;
        }

        /// <summary>
        /// Raised with the column "State" and the state's name, with a property name and its value,
        /// or with no column when only the modification stamp changed.
        /// </summary>
        public static event Action<Threat, string, string> Changed;

        public string Key { get; private set; }
        public string TypeId => GetField("TypeId");
        public Guid PageGuid => ThreatModel.ParseGuid(GetField("DrawingSurfaceGuid"));
        public Guid FlowGuid => ThreatModel.ParseGuid(GetField("FlowGuid"));
        public Guid SourceGuid => ThreatModel.ParseGuid(GetField("SourceGuid"));
        public Guid TargetGuid => ThreatModel.ParseGuid(GetField("TargetGuid"));
        public string ChangedBy => GetField("ChangedBy");

        public DateTime ModifiedAt
        {
            get
            {
                var text = GetField("ModifiedAt");
                return text == null ? default(DateTime) : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
        }

        public ThreatState State => Enum.TryParse(GetField("State"), out ThreatState state) ? state : default(ThreatState);

        /// <summary>
        /// The marker, kept in the companion file rather than in the TM7 document.
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        /// The value of the Properties entry with that name, null when there is none.
        /// </summary>
        public string GetValue(string name)
        {
            var entry = GetEntry(name);
            return entry == null ? null : GetText(ThreatModel.Child(entry, "Value"));
        }

        /// <summary>
        /// A change of the priority property, with the priority values given, updates the priority
        /// of the threat's type.
        /// </summary>
        public void SetValue(string name, string value, string priorityName, Dictionary<string, int> priorityValues,
            string userName)
        {
            Record(name, GetValue(name), value, userName, priorityName, priorityValues);
        }

        public void SetState(ThreatState state, string userName)
        {
            Record("State", State.ToString(), state.ToString(), userName, null, null);
        }

        public void SetAsModified(string userName)
        {
            Record(null, null, null, userName, null, null);
        }

        private void Record(string column, string oldValue, string value, string userName, string priorityName,
            Dictionary<string, int> priorityValues)
        {
            _model.AddChange(new ThreatChange(this, column, oldValue, priorityName, priorityValues));
            Apply(column, value, userName, DateTime.Now, priorityName, priorityValues);
        }

        internal void Apply(string column, string value, string changedBy, DateTime modifiedAt, string priorityName,
            Dictionary<string, int> priorityValues)
        {
            if (column != null)
            {
                if (string.CompareOrdinal(column, "State") != 0)
                {
                    SetEntry(column, value);
                }
                // The threat's own field of that name, where the file has one, follows the value.
                SetText(ThreatModel.Child(_node, column), value);
            }
            SetText(ThreatModel.Child(_node, "ChangedBy"), changedBy);
            SetText(ThreatModel.Child(_node, "ModifiedAt"),
                XmlConvert.ToString(modifiedAt, XmlDateTimeSerializationMode.RoundtripKind));
            Changed?.Invoke(this, column, value);
            if (priorityValues != null && column != null && string.CompareOrdinal(column, priorityName) == 0)
            {
                _model.UpdatePriority(TypeId, priorityName, priorityValues);
            }
        }

        private XmlElement GetEntry(string name)
        {
            return ThreatModel.Children(ThreatModel.Child(_node, "Properties"), "KeyValueOfstringstring")
                .FirstOrDefault(x => string.CompareOrdinal(GetText(ThreatModel.Child(x, "Key")), name) == 0);
        }

        private void SetEntry(string name, string value)
        {
            var entry = GetEntry(name);
            var properties = ThreatModel.Child(_node, "Properties");
            if (entry == null && properties != null)
            {
                var document = _node.OwnerDocument;
                entry = (XmlElement)properties.AppendChild(document.CreateElement("KeyValueOfstringstring", ThreatModel.ArraysNs));
                entry.AppendChild(document.CreateElement("Key", ThreatModel.ArraysNs)).InnerText = name;
                entry.AppendChild(document.CreateElement("Value", ThreatModel.ArraysNs));
            }
            SetText(ThreatModel.Child(entry, "Value"), value);
        }

        private string GetField(string name)
        {
            return GetText(ThreatModel.Child(_node, name));
        }

        private static string GetText(XmlElement element)
        {
            if (element == null || element.GetAttribute("nil", ThreatModel.InstanceNs) == "true")
                return null;
            return element.InnerText;
        }

        private static void SetText(XmlElement element, string value)
        {
            if (element == null)
                return;
            if (value == null)
            {
                element.IsEmpty = true;
                element.SetAttribute("nil", ThreatModel.InstanceNs, "true");
            }
            else
            {
                element.RemoveAttribute("nil", ThreatModel.InstanceNs);
                element.InnerText = value;
            }
        }
    }
}
