/*
 * Asks whether to send an error report: the event's message goes into a label, and its date, type
 * and stack trace into a read-only text box. The caller reads the chosen DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;
using Exceptionless;

namespace ThreatModelingThreatsManager.Dialogs
{
    /// <summary>
    /// Shows an error about to be reported: Send (OK) lets the report go, Don't Send (Cancel) drops
    /// it.
    /// </summary>
    public class CrashReportForm : DialogForm
    {
        public CrashReportForm(ExceptionlessClient client, Event ev) : base("Crash Report", new Size(640, 400))
        {
            AddRow(null, new Label
            {
                Name = "_message",
                Text = "An unexpected error occurred: " + ev.Message + "\nDo you want to send this report?",
                AutoSize = true
            });
            AddRow(null, new TextBox
            {
                Name = "_details",
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Text = $"{ev.Date}\r\n{ev.Type}\r\n{ev.StackTrace}"
            });
            // Row styles apply by index to the two rows added above: the message row keeps its
            // natural height and the details box takes all remaining height.
            _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _table.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            // Added first in a right-to-left flow, Don't Send sits rightmost and answers Escape;
            // Send answers Enter.
            AddButton("Don't Send", DialogResult.Cancel);
            AddButton("Send", DialogResult.OK);
        }
    }
}
