/*
 * Stores the firmware version and panel model reported by the panel into the panel record,
 * addressed by its ObjectKey. Both values must be present, otherwise nothing is written. Errors
 * are logged, and Default is returned either way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class RequestForPanelIdHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                values.TryGetValue("SoftwareVersion", out var softwareVersionValue);
                values.TryGetValue("PanelModelnumber", out var panelModelNumberValue);

                if (softwareVersionValue != null && panelModelNumberValue != null)
                {
                    // Property names and values are matched by position, so the two arrays must
                    // keep the same order.
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.SetPanelInformation(panel.ObjectKey, new string[] { "FirmwareVersion", "PanelType" }, new object[] { softwareVersionValue, panelModelNumberValue });
                }
            }
            catch (Exception exception)
            {
                var format = string.Format(CultureInfo.InvariantCulture, "Exception: Panel.UpdateSoftwareAndProtocolVersion().  Exception Details: {0}", exception.Message);
                GalaxyServerHelper.WriteErrorLog(format);
                GalaxyServerHelper.WriteTraceLog(format);
            }
            return MessageHandlingReturnType.Default;
        }
    }
}
