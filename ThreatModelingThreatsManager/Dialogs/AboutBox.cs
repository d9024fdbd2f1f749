/*
 * Builds the About dialog from four label rows, each spanning both columns of the DialogForm
 * table, plus one OK button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ThreatModeling.Resources;

namespace ThreatModelingThreatsManager.Dialogs
{
    /// <summary>
    /// The program's name, and its version, copyright and description from its assembly's attributes.
    /// </summary>
    public class AboutBox : DialogForm
    {
        public AboutBox() : base("About", new Size(480, 220))
        {
            var assembly = typeof(AboutBox).Assembly;
            // The same resource text serves as both the window title suffix and the bold first
            // row.
            var product = Strings.ApplicationName;
            Text = "About " + product;
            AddRow(null, new Label { Name = "_product", Text = product, Font = new Font(Font, FontStyle.Bold) });
            AddRow(null, new Label { Name = "_version", Text = "Version " + assembly.GetName().Version });
            // When the assembly carries no such attribute, the null-conditional yields null and
            // the label is left blank.
            AddRow(null, new Label { Name = "_copyright", Text = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright });
            AddRow(null, new Label { Name = "_description", Text = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description });
            AddButton("OK", DialogResult.OK);
        }
    }
}
