using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    /// <summary>
    /// Handles a trouble detail notification: each entry (ModuleType, TroubleType, DeviceModuleNumber,
    /// Status) names a device type and a trouble; the troubles with a non-zero status are the ones
    /// present. They are grouped by device type name into the shape of a system trouble status reply
    /// and handled as one, so the panel's trouble properties and the journal follow the same rules.
    /// </summary>
    internal class TroubleDetailsNotificationHandler : IHandler
    {
        public MessageHandlingReturnType Handle(Itv2LocalPanel panel, Dictionary<string, object> values)
        {
            try
            {
                if (values == null || !values.ContainsKey("Data"))
                    return MessageHandlingReturnType.Default;

                var details = values["Data"] as List<Dictionary<string, int>>;
                if (details == null)
                    return MessageHandlingReturnType.Default;

                var troublesByDevice = new Dictionary<string, object>();
                foreach (Dictionary<string, int> detail in details)
                {
                    int moduleType, troubleType, status;
                    if (!detail.TryGetValue("ModuleType", out moduleType) || !detail.TryGetValue("TroubleType", out troubleType) ||
                        !detail.TryGetValue("Status", out status) || !Enum.IsDefined(typeof(ITV2ProtocolLibrary.DeviceTypes), moduleType))
                        continue;

                    string device = ((ITV2ProtocolLibrary.DeviceTypes)moduleType).ToString();
                    object list;
                    if (!troublesByDevice.TryGetValue(device, out list))
                        troublesByDevice[device] = list = new List<int>();
                    if (status != 0)
                        ((List<int>)list).Add(troubleType);
                }

                if (troublesByDevice.Count == 0)
                    return MessageHandlingReturnType.Default;

                return new SystemTroubleStatusResponseHandler().Handle(panel, new Dictionary<string, object> { { "Data", troublesByDevice } });
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: TroubleDetailsNotificationHandler.Handle().  Exception Details: {0}", e.Message);
                ITV2ServerHelper.WriteErrorLog(message);
                ITV2ServerHelper.WriteTraceLog(message);
            }
            return MessageHandlingReturnType.Default;
        }
    }
}
