/*
 * Edits settings in two steps. Setting Info clones the given settings and copies each value into
 * one row's control; OkClick copies the controls back into that clone, and the caller reads Info
 * after ShowDialog returns OK. Info must therefore be set before OK can be pressed, and Cancel
 * leaves both the given object and the clone's earlier values alone. The marker and priority rows
 * are matched back to settings by position and by control name.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager.Dialogs
{
    /// <summary>
    /// Edits a copy of the settings given as Info. OK writes the dialog's values into the copy,
    /// which Info then returns; Cancel leaves the given settings as they were.
    /// </summary>
    public class OptionsForm : DialogForm
    {
        /// <summary>
        /// The index of each name is also its item index in the markers list; the Info setter and
        /// OkClick both rely on this order.
        /// </summary>
        private static readonly string[] MarkerNames = { "Gray", "Blue", "Green", "Yellow", "Red" };

        private readonly CheckBox _smartCopy;
        private readonly CheckBox _strictChecking;
        private readonly CheckBox _smartBackup;
        private readonly NumericUpDown _maxVersions;
        private readonly ComboBox _completenessMethod;
        private readonly NumericUpDown _completenessThreshold;
        private readonly CheckedListBox _properties;
        private readonly CheckedListBox _markers;
        private readonly TableLayoutPanel _priority;
        private readonly TextBox _userName;
        private readonly TextBox _proxy;
        private readonly NumericUpDown _port;
        private OptionsInfo _info;

        public OptionsForm(ThreatModel model) : base("Options", new Size(560, 720))
        {
            _smartCopy = AddRow(null, new CheckBox { Name = "_smartCopy", Text = "Smart Copy" });
            _strictChecking = AddRow(null, new CheckBox { Name = "_strictChecking", Text = "Strict Checking" });
            _smartBackup = AddRow(null, new CheckBox { Name = "_smartBackup", Text = "Smart Backup" });
            _maxVersions = AddRow("Max Versions", new NumericUpDown { Name = "_maxVersions", Maximum = 1000 });
            _completenessMethod = AddRow("Completeness Method",
                new ComboBox { Name = "_completenessMethod", DropDownStyle = ComboBoxStyle.DropDownList });
            // Items are boxed enum values, so setting SelectedItem to the stored enum finds its
            // item by equality.
            _completenessMethod.Items.AddRange(Enum.GetValues(typeof(CompletenessMethod)).Cast<object>().ToArray());
            _completenessThreshold = AddRow("Completeness Threshold",
                new NumericUpDown { Name = "_completenessThreshold", Maximum = 100 });
            _properties = AddRow("Properties copied by Apply to",
                new CheckedListBox { Name = "_properties", CheckOnClick = true, Height = 140 });
            _markers = AddRow("Markers", new CheckedListBox { Name = "_markers", CheckOnClick = true, Height = 90 });
            _markers.Items.AddRange(MarkerNames);
            // The Info setter fills this panel with label and number-box pairs, one pair per
            // priority value.
            _priority = AddRow("Priority values (0-9)", new TableLayoutPanel { Name = "_priority", ColumnCount = 2, AutoSize = true });
            _userName = AddRow("User Name", new TextBox { Name = "_userName" });
            _proxy = AddRow("Proxy", new TextBox { Name = "_proxy" });
            _port = AddRow("Port", new NumericUpDown { Name = "_port", Maximum = 65535 });
            AddButton("Cancel", DialogResult.Cancel);
            // The Click handler runs before ShowDialog returns, so the clone already holds the new
            // values when the caller sees OK.
            AddButton("OK", DialogResult.OK).Click += OkClick;
        }

        /// <summary>
        /// Setting it shows a clone of the settings; after OK it returns that clone.
        /// </summary>
        public OptionsInfo Info
        {
            get => _info;
            set
            {
                // Working on a clone keeps Cancel from touching the caller's settings.
                _info = (OptionsInfo)value.Clone();
                _smartCopy.Checked = _info.SmartCopy;
                _strictChecking.Checked = _info.StrictChecking;
                _smartBackup.Checked = _info.SmartBackup;
                // NumericUpDown throws for values outside its range, so a stored MaxVersions above
                // 1000 makes this setter fail.
                _maxVersions.Value = _info.MaxVersions;
                _completenessMethod.SelectedItem = _info.CompletenessMethod;
                _completenessThreshold.Value = _info.CompletenessThreshold;
                _properties.Items.Clear();
                // Items hold the option objects themselves; the list shows their text, and OkClick
                // casts them back to read Name.
                foreach (var property in _info.Properties)
                    _properties.Items.Add(property, property.Enabled);
                for (var i = 0; i < MarkerNames.Length; i++)
                    _markers.SetItemChecked(i, _info.Markers.Any(x => x.Name == MarkerNames[i]));
                _priority.Controls.Clear();
                // With no priority configured, the fallback yields an empty sequence and the panel
                // stays empty.
                foreach (var priorityValue in _info.Priority?.PriorityValues.OfType<PriorityValueProperty>() ??
                                              Enumerable.Empty<PriorityValueProperty>())
                {
                    _priority.Controls.Add(new Label { Text = priorityValue.Name, AutoSize = true, Anchor = AnchorStyles.Left });
                    // Each box is named after its value so that OkClick can hand the name back to
                    // SetPriorityValue; the maximum of 9 matches the row's label.
                    _priority.Controls.Add(new NumericUpDown { Name = priorityValue.Name, Maximum = 9, Value = priorityValue.Value, Width = 60 });
                }
                _userName.Text = _info.UserName;
                _proxy.Text = _info.Proxy;
                _port.Value = _info.Port;
            }
        }

        private void OkClick(object sender, EventArgs e)
        {
            _info.SmartCopy = _smartCopy.Checked;
            _info.StrictChecking = _strictChecking.Checked;
            _info.SmartBackup = _smartBackup.Checked;
            _info.MaxVersions = (int)_maxVersions.Value;
            _info.CompletenessMethod = (CompletenessMethod)_completenessMethod.SelectedItem;
            _info.CompletenessThreshold = (int)_completenessThreshold.Value;
            // Items keep the order of the settings' properties, and each one's checked state is
            // written back by its name.
            for (var i = 0; i < _properties.Items.Count; i++)
                _info.SetProperty(((PropertyOptionInfo)_properties.Items[i]).Name, _properties.GetItemChecked(i));
            for (var i = 0; i < MarkerNames.Length; i++)
                _info.SetMarker(MarkerNames[i], _markers.GetItemChecked(i));
            // OfType skips the labels, so only the number boxes are read, each one identified by
            // its Name.
            foreach (var value in _priority.Controls.OfType<NumericUpDown>())
                _info.SetPriorityValue(value.Name, (int)value.Value);
            _info.UserName = _userName.Text;
            _info.Proxy = _proxy.Text;
            _info.Port = (int)_port.Value;
        }
    }
}
