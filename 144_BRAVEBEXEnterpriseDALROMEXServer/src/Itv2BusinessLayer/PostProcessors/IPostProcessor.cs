/*
 * Defines a post-processing step that receives a local panel, a dictionary of named values and the
 * panel controller; unlike a handler, it returns no outcome.
 */
using System.Collections.Generic;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Controllers;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PostProcessors
{
    internal interface IPostProcessor
    {
        void Process(Itv2LocalPanel panel, Dictionary<string, object> values, Itv2PanelController controller);
    }
}
