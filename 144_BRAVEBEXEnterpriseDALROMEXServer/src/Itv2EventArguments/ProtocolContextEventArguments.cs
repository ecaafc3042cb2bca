using System;
using ITV2ProtocolLibrary;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2EventArguments
{
    /// <summary>
    /// Wraps an Itv2ProtocolLayerContext so it can be passed through a standard .NET event. The
    /// context can be set only in the constructor.
    /// </summary>
    public class ProtocolContextEventArguments : EventArgs
    {
        public ProtocolContextEventArguments(Itv2ProtocolLayerContext protocolLayerContext)
        {
            ProtocolLayerContext = protocolLayerContext;
        }

        public Itv2ProtocolLayerContext ProtocolLayerContext { get; private set; }
    }
}
