// Stand-in for the DevComponents DotNetBar layout control (not served by NuGet here): it lays out
// each item's label and control one under another.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Layout
{
    public enum eLayoutSizeType { Absolute, Percent }

    public class LayoutControlItem
    {
        public Control Control { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        /// <summary>
        /// This stub ignores Width and WidthType, and every control spans the width right of the
        /// labels, unlike DotNetBar, which sizes items by them.
        /// </summary>
        public int Width { get; set; }
        public eLayoutSizeType WidthType { get; set; }
        internal int Height { get; set; }
    }

    public class LayoutGroup
    {
        public List<LayoutControlItem> Items { get; } = new List<LayoutControlItem>();
    }

    public class LayoutControl : ContainerControl
    {
        private const int LabelWidth = 180;
        private const int Gap = 6;

        public LayoutControl()
        {
            AutoScroll = true;
            ResizeRedraw = true;
        }

        public LayoutGroup RootGroup { get; } = new LayoutGroup();

        /// <summary>
        /// Sizes the item for its control: a multiline text box gets a few lines.
        /// </summary>
        public void SetupControlItem(LayoutControlItem item)
        {
            var textBox = item.Control as TextBoxBase;
            item.Height = textBox != null && textBox.Multiline ? 4 * Font.Height + 8 : item.Control.Height;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var y = Gap + AutoScrollPosition.Y;
            foreach (var item in RootGroup.Items)
            {
                item.Control.SetBounds(LabelWidth, y, ClientSize.Width - LabelWidth - Gap - SystemInformation.VerticalScrollBarWidth, item.Height);
                y += item.Height + Gap;
            }
            AutoScrollMinSize = new Size(0, y - AutoScrollPosition.Y);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (var item in RootGroup.Items)
            {
                TextRenderer.DrawText(e.Graphics, item.Text, Font, new Rectangle(Gap, item.Control.Top, LabelWidth - 2 * Gap,
                    Font.Height + 6), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
