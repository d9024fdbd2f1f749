/*
 * Wraps a comparable value and records whether it has changed since creation or the last
 * ResetDirtyFlag.
 */
using System;

namespace ThreatModelingThreatsManager
{
    public class Tarnishable<T> where T : IComparable
    {
        private T _value;
        private bool _isDirty;

        public Tarnishable(T value)
        {
            _value = value;
            _isDirty = false;
        }

        public T Value
        {
            get
            {
                return _value;
            }

            set
            {
                // Assigning an equal value, such as true over true, leaves the dirty flag as it
                // was. A null current value always takes the assignment and marks it dirty.
                if (_value == null || _value.CompareTo(value) != 0)
                {
                    _value = value;
                    _isDirty = true;
                }
            }
        }

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
        }

        public void ResetDirtyFlag()
        {
            _isDirty = false;
        }

        internal void SetDirtyFlag()
        {
            _isDirty = true;
        }
    }
}
