using System.Drawing;
using System.Resources;

namespace ThreatModelingThreatsManager.Properties
{
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The base name must match the embedded resources. GetObject returns null for a missing
        /// name, and each property then returns null.
        /// </summary>
        private static readonly ResourceManager _resources =
            new ResourceManager("ThreatModelingThreatsManager.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// nameof makes each property name its resource key.
        /// </summary>
        internal static Bitmap flow => (Bitmap)_resources.GetObject(nameof(flow));
        internal static Bitmap pawn_glass_grey => (Bitmap)_resources.GetObject(nameof(pawn_glass_grey));
        internal static Bitmap pawn_glass_blue => (Bitmap)_resources.GetObject(nameof(pawn_glass_blue));
        internal static Bitmap pawn_glass_green => (Bitmap)_resources.GetObject(nameof(pawn_glass_green));
        internal static Bitmap pawn_glass_yellow => (Bitmap)_resources.GetObject(nameof(pawn_glass_yellow));
        internal static Bitmap pawn_glass_red => (Bitmap)_resources.GetObject(nameof(pawn_glass_red));
    }
}
