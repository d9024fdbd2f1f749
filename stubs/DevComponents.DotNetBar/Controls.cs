// Stand-in for the DevComponents DotNetBar controls (not served by NuGet here): plain Windows
// Forms controls with the properties that the program's designer code sets.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eDotNetBarStyle { Metro }
    public enum eStyle { Office2016 }
    public enum eBorderType { None, SingleLine }
    public enum eCornerType { Square }
    public enum eSplitterStyle { Office2007 }
    public enum eDesktopAlertColor { Green, Blue }
    public enum eAlertPosition { BottomRight }

    public enum eColorSchemePart
    {
        PanelBackground, PanelBackground2, PanelBorder, PanelText, ItemTextNotEnabled, ItemBackground,
        ItemPressedBackground, ItemPressedBackground2
    }

    public class ColorEx
    {
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    public class ElementStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
        public eCornerType CornerType { get; set; }
    }

    internal static class Markup
    {
        /// <summary>
        /// The text without its markup tags, such as &lt;font color="Black"&gt;.
        /// </summary>
        public static string Strip(string text)
        {
            return text == null ? null : Regex.Replace(text, "<[^>]*>", string.Empty);
        }
    }

    /// <summary>
    /// A panel that shows its text in the middle while nothing covers it.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelEx()
        {
            ResizeRedraw = true;
        }

        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>
    /// A label that shows its text with the markup tags removed.
    /// </summary>
    public class LabelX : Control
    {
        public LabelX()
        {
            ResizeRedraw = true;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            TextRenderer.DrawText(e.Graphics, Markup.Strip(Text), Font, ClientRectangle, ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class ExpandableSplitter : Splitter
    {
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Control ExpandableControl { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
        public eSplitterStyle Style { get; set; }
    }

    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    /// <summary>
    /// Shows a text in a small window at the bottom right of the screen that closes itself after a
    /// few seconds.
    /// </summary>
    public static class DesktopAlert
    {
        public static void Show(string text, eDesktopAlertColor color, eAlertPosition position)
        {
            var area = Screen.PrimaryScreen.WorkingArea;
            var form = new Form
            {
                Text = text,
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = new Size(360, 64),
                BackColor = color == eDesktopAlertColor.Green ? Color.Honeydew : Color.AliceBlue
            };
            form.Location = new Point(area.Right - form.Width - 8, area.Bottom - form.Height - 8);
            form.Controls.Add(new Label { Text = text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            var timer = new Timer { Interval = 4000 };
            // Disposed, not closed: Mono leaves a window open that is closed while a dialog is modal.
            timer.Tick += (sender, e) =>
            {
                timer.Dispose();
                form.Dispose();
            };
            timer.Start();
            form.Show();
        }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public struct MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; private set; }
        public Color BaseColor { get; private set; }
    }
}
