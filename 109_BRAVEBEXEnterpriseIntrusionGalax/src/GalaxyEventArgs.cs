/*
 * Property bag that carries one received packet with its context: raw bytes, command type, panel
 * objects, protocol layer, controller, protocol context and a byte count.
 */
using System;
using GalaxyProtocolLibrary;
using GalaxyProtocolLibrary.Common;
using ProtocolInterface;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    internal class GalaxyEventArgs
    {
        public Byte[] dataPacket { get; set; }
        public CommandType id { get; set; }
        public GalaxyLocalPanel localPanel { get; set; }
        public IProtocolLayer protocolLayer { get; set; }
        public GalaxyPanelController controller { get; set; }
        public Panel panel { get; set; }
        public ProtocolLayerContext context { get; set; }
        public int byteToRead { get; set; }
    }
}
