using System;
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModeling.ThreatsManager
{
    /// <summary>
    /// Shows the image of an item of the model followed by its name. The item's id is the Guid
    /// held as the control's text.
    /// </summary>
    public class BaseInfoControl : Control
    {
        protected readonly ThreatModel _model;
        protected Guid _id;

        public BaseInfoControl()
        {
        }

        public BaseInfoControl(ThreatModel model)
        {
            _model = model;
        }

        protected virtual Image GetInfoImage()
        {
            return null;
        }

        protected virtual Info GetInfo(Guid id)
        {
            return null;
        }

        protected virtual string GetInfoText()
        {
            return GetInfo(_id)?.Name;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Guid.TryParse(Text, out _id);
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var x = 2;
            var image = GetInfoImage();
            if (image != null)
            {
                e.Graphics.DrawImage(image, x, (Height - image.Height) / 2, image.Width, image.Height);
                x += image.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, GetInfoText(), Font, new Rectangle(x, 0, Width - x, Height), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    /// <summary>
    /// Shows the image of a threat type followed by its name, the control's text.
    /// </summary>
    public class BaseThreatTypeControl : BaseInfoControl
    {
        public BaseThreatTypeControl()
        {
        }

        public BaseThreatTypeControl(ThreatModel model) : base(model)
        {
        }

        protected override string GetInfoText()
        {
            return Text;
        }
    }
}
