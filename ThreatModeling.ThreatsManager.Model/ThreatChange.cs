using System;
using System.Collections.Generic;

namespace ThreatModeling.ThreatsManager.Model
{
    /// <summary>
    /// One change of a threat: a property value, its state (column "State") or only its
    /// modification stamp (no column). Undo puts back the old value and stamp.
    /// </summary>
    internal class ThreatChange : IChange
    {
        private readonly Threat _threat;
        private readonly string _column;
        private readonly string _oldValue;
        private readonly string _oldChangedBy;
        private readonly DateTime _oldModifiedAt;
        private readonly string _priorityName;
        private readonly Dictionary<string, int> _priorityValues;

        public ThreatChange(Threat threat, string column, string oldValue, string priorityName,
            Dictionary<string, int> priorityValues)
        {
            _threat = threat;
            _column = column;
            _oldValue = oldValue;
            _oldChangedBy = threat.ChangedBy;
            _oldModifiedAt = threat.ModifiedAt;
            _priorityName = priorityName;
            _priorityValues = priorityValues;
        }

        public void Undo()
        {
            _threat.Apply(_column, _oldValue, _oldChangedBy, _oldModifiedAt, _priorityName, _priorityValues);
        }

        public override string ToString()
        {
            return _column == null ? "Set Threat as Modified" : $"Change of {_column}";
        }
    }

    /// <summary>
    /// The changes made between StartMultipleChange and EndMultipleChange, undone newest first.
    /// </summary>
    internal class MultipleChange : IChange
    {
        private readonly Stack<IChange> _changes = new Stack<IChange>();

        public int Count => _changes.Count;

        public void Add(IChange change)
        {
            _changes.Push(change);
        }

        public void Undo()
        {
            foreach (var change in _changes)
            {
                change.Undo();
            }
        }

        public override string ToString()
        {
            return $"Apply to ({Count} changes)";
        }
    }
}
