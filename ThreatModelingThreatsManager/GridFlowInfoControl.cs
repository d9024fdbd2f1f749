/*
 * Supplies a grid info control for flows: GetInfo resolves an id through the model's flow lookup,
 * and GetInfoImage returns the same resource image for every flow.
 */
using System;
using System.Drawing;
using ThreatModelingThreatsManager.Properties;
using ThreatModeling.ThreatsManager.Model;

namespace ThreatModelingThreatsManager
{
    internal class GridFlowInfoControl : GridInfoControl
    {
        public GridFlowInfoControl() { }

        public GridFlowInfoControl(ThreatModel model)
            : base(model) { }

        protected override Image GetInfoImage()
        {
            return Resources.flow;
        }

        protected override Info GetInfo(Guid id)
        {
            return _model.GetFlowInfo(id);
        }
    }
}
