/*
 * Declares a recorded change whose only operation, Undo, reverts it.
 */
namespace ThreatModeling.ThreatsManager.Model
{
    public interface IChange
    {
        void Undo();
    }
}
