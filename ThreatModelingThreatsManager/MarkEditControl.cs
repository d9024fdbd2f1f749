using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ThreatModelingThreatsManager
{
    /// <summary>
    /// Grid cell editor of the Mark column: it shows the image keyed by the cell's mark, and
    /// nothing for an empty mark.
    /// </summary>
    [ToolboxItem(false)]
    public class MarkEditControl : GridInfoControl
    {
        private readonly ImageList _images;

        public MarkEditControl(ImageList images, int rowHeight)
        {
            _images = images;
            Height = rowHeight;
        }

        protected override Image GetInfoImage()
        {
            return string.IsNullOrEmpty(Text) ? null : _images.Images[Text];
        }
    }
}
