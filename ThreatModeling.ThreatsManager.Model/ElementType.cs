/*
 * Enumerates three stencil kinds: rectangle, ellipse and parallel lines.
 */
namespace ThreatModeling.ThreatsManager.Model
{
    public enum ElementType
    {
        StencilRectangle,
        StencilEllipse,
        StencilParallelLines
    }
}
