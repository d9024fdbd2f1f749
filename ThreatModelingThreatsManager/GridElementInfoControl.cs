/*
 * Supplies a grid info control for model elements: GetInfo resolves an id through the model's
 * element lookup, and GetInfoImage picks an icon from the supplied image list by the element
 * type's name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    internal class GridElementInfoControl : GridInfoControl
    {
        private readonly ImageList _images;

        /// <summary>
        /// With this constructor _images stays null, so GetInfoImage returns null.
        /// </summary>
        public GridElementInfoControl() { }

        public GridElementInfoControl(ThreatModel model, ImageList images)
            : base(model)
        {
            if (images == null)
                throw new ArgumentNullException(nameof(images));

            _images = images;
        }

        protected override Image GetInfoImage()
        {
            Image image = null;
            if (GetInfo(_id) is ElementInfo info)
            {
                if (_images != null)
                {
                    // The key is the enum name, so the list needs an image under each element type
                    // name; a missing key yields null.
                    image = _images.Images[info.ElementType.ToString()];
                }
            }
            return image;
        }

        protected override Info GetInfo(Guid id)
        {
            return _model.GetElementInfo(id);
        }
    }
}
