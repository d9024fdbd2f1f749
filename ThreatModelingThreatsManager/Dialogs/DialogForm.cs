/*
 * Gives the dialogs a shared layout. A subclass constructor calls AddRow for each row of a
 * two-column table that fills the form, and AddButton for each button in a bar docked at the
 * bottom; the form then closes with the DialogResult of the button pressed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ThreatModelingThreatsManager.Dialogs
{
    /// <summary>
    /// A fixed dialog: a table of labelled controls above a row of buttons.
    /// </summary>
    public class DialogForm : Form
    {
        /// <summary>
        /// Right-to-left flow puts the first added button at the far right.
        /// </summary>
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel
        {
            Dock = DockStyle.Bottom,
            FlowDirection = FlowDirection.RightToLeft,
            AutoSize = true,
            Padding = new Padding(8)
        };

        protected readonly TableLayoutPanel _table = new TableLayoutPanel
        {
            Dock = DockStyle.Fill,
            ColumnCount = 2,
            AutoScroll = true,
            Padding = new Padding(8)
        };

        public DialogForm(string title, Size size)
        {
            Text = title;
            ClientSize = size;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // Docking handles the later-added button bar first, so the table fills only the space
            // above it; reversing these two adds would let the table cover the bar.
            Controls.Add(_table);
            Controls.Add(_buttons);
        }

        protected Button AddButton(string text, DialogResult result)
        {
            var button = new Button { Text = text, DialogResult = result, AutoSize = true };
            _buttons.Controls.Add(button);
            // Any result other than Cancel becomes AcceptButton, so when several are added the
            // last one answers Enter.
            if (result == DialogResult.Cancel)
                CancelButton = button;
            else
                AcceptButton = button;
            return button;
        }

        /// <summary>
        /// Adds a row: the label (none when null) and the control filling the rest.
        /// </summary>
        protected T AddRow<T>(string label, T control) where T : Control
        {
            // The table fills its two columns in order, so a row is label then control; without a
            // label the control spans both columns, which keeps the next row's label in the first
            // column.
            if (label != null)
                _table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top, Padding = new Padding(0, 4, 0, 0) });
            control.Dock = DockStyle.Fill;
            _table.Controls.Add(control);
            if (label == null)
                _table.SetColumnSpan(control, 2);
            return control;
        }
    }
}
