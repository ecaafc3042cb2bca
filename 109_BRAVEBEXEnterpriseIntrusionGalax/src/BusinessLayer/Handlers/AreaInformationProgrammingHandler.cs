/*
 * Takes a parsed area-programming message and pulls parallel arrays of area numbers and names from
 * the values dictionary. It then asks the persistence layer to create area objects for the
 * matching stored panel. Every path, including a caught exception, returns Default.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class AreaInformationProgrammingHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel localpanel, Dictionary<string, object> values)
        {
            try
            {
                // A missing key and a value that is not a string array both become null through
                // the as cast. An empty array is treated the same way, so nothing is logged or
                // stored.
                values.TryGetValue("AreaNumberList", out object objectValue);
                string[] areaNumberList = objectValue as string[];
                if (areaNumberList == null || areaNumberList.Length == 0) return MessageHandlingReturnType.Default;
                GalaxyServerHelper.WriteTraceLog(string.Format("Handling Area Information - {0}", areaNumberList[0]));
                values.TryGetValue("AreaNameList", out objectValue);
                // Only presence is checked here. A names value that is not a string array fails
                // the cast below, and the catch logs it.
                if (objectValue == null) return MessageHandlingReturnType.Default;
                Panel panelAvail = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(localpanel.ObjectId);
                
                if (panelAvail != null)
                    ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.CreateGalaxyIntrusionAreaObjects(panelAvail, areaNumberList, (string[])objectValue);
            }
            catch (Exception exception)
            {
                var format = string.Format(CultureInfo.InvariantCulture, "Exception: AreaInformationProgrammingHandler().  Exception Details: {0}", exception.Message);
                GalaxyServerHelper.WriteErrorLog(format);
                GalaxyServerHelper.WriteTraceLog(format);
            }

            return MessageHandlingReturnType.Default;
        }
    }
}
