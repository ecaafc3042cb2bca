namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using ServerComponentHelpers;

    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;

    /// <summary>
    /// Handles all Open Session message.
    /// </summary>
    internal class OpenSessionHandler : IHandler
    {
        /// <summary>
        /// Be able to handle Open Session messages.
        /// </summary>
        /// <param name="panel">Panel that sent the message.</param>
        /// <param name="values">Received values.</param>
        /// <returns>Direct it to the next message.</returns>
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                // Missing values come back from GetValue and are written to the panel as they are.
                object firmwareVersion = Utility.GetValue(values, "SWVersion");
                object protocolVersion = Utility.GetValue(values, "ProtocolVersion");
                var paramNames = new string[] { "FirmwareVersion", "ProtocolVersion" };
                var paramValues = new object[] { firmwareVersion, protocolVersion };
                //// code to update full key panel based on this variable FirmwareVersion, ProtocolVersion
                ObjectHelper.UpdateObject(panel.ObjectKey, paramNames, paramValues);
                ITV2ServerHelper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "Open session received from panel '{0}'", panel.Name));

                // The panel is marked Offline (receiving messages, access not yet granted: Request
                // Access sets Online) before the return type is chosen, so the status is set on both outcomes.
                ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.SetOnlineStatus(panel.ObjectKey, OnlineStatusEnum.Offline);

                // Reconnect is chosen only when the flag is present and true; otherwise the
                // session is reported as Offline.
                if (values.ContainsKey("ReceivedSequenceNoAllZero") && (bool)values["ReceivedSequenceNoAllZero"])
                {
                    return MessageHandlingReturnType.Reconnect;
                }
                return MessageHandlingReturnType.Offline;
            }
            catch (Exception ex)
            {
                Utility.LogException(ex, GetType().Name + ".Handle().", panel.Name);
            }

            // Reached only after an exception; the online status may or may not have been set by
            // then.
            return MessageHandlingReturnType.Default;
        }

        /// <summary>
        /// Gets tye type of this handles.
        /// </summary>
        /// <returns>Just return defectly.</returns>
        public MessageHandlingReturnType GetHandleType()
        {
            return MessageHandlingReturnType.Default;
        }
    }
}
