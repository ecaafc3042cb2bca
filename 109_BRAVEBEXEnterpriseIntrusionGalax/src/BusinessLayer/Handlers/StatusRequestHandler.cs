/*
 * Applies a status reply to the stored zones, outputs, areas and RIO devices of the matching
 * panel. Each group is updated only if its count key is present. The whole values dictionary is
 * handed to the persistence layer, which reads that group's fields itself. There is no try/catch,
 * so any exception reaches the caller.
 */
using System.Collections.Generic;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class StatusRequestHandler:IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel localPanel, Dictionary<string, object> values)
        {
            GalaxyServerHelper.WriteTraceLog(string.Format("Handling Status Information - {0}", localPanel.Name));

            values.TryGetValue("ZoneCount", out var zoneCount);
            values.TryGetValue("ZoneCountLine0", out var zoneCountLine0);
            // Looked up once and reused by all four groups. When the panel is not stored, every
            // group is skipped and only the trace line remains.
            Panel panelAvail = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(localPanel.ObjectId);

            if (panelAvail != null)
            {
                // Either the total count or the line-0 count is enough to trigger the update.
                if (zoneCount != null || zoneCountLine0 != null)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.SetGalaxyZoneObjectsStatus(panelAvail, values);
                }
            }

            values.TryGetValue("OutputCount", out var outputCount);
            values.TryGetValue("OutputCountLine0", out var outputCountLine0);

            if (panelAvail != null)
            {
                if (outputCount != null || outputCountLine0 != null)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Output.SetGalaxyOutputObjectsStatus(panelAvail, values);

                }

            }

            values.TryGetValue("AreaCount", out var areaCount);
            if (panelAvail != null)
            {
                // Areas have no line-0 variant, so only AreaCount is checked.
                if (areaCount != null)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.SetGalaxyIntrusionAreaObjectsStatus(panelAvail, values);
                }
            }

            values.TryGetValue("RIOCount", out var rioCount);
            values.TryGetValue("RIOCountLine0", out var rioCountLine0);

            if (panelAvail != null)
            {
                if (rioCount != null || rioCountLine0 != null)
                {
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.SecondaryDevice.SetGalaxyDeviceObjectsStatus(panelAvail, values);
                }
            }

            return MessageHandlingReturnType.Default;
        }
    }
}
