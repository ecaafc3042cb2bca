/*
 * Turns one zone-programming message into a stored zone. The integer zone index becomes a display
 * number. The persistence layer then creates the zone for the matching panel with its names,
 * types, areas, supervision map and state OFF. Casting failures and persistence errors are logged
 * by the catch, and Default is always returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;


namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.Handlers
{
    internal class ZoneInformationProgrammingHandler : IHandler
    {
        public MessageHandlingReturnType Handle(GalaxyLocalPanel localpanel, Dictionary<string, object> values)
        {
            try
            {

                values.TryGetValue("ZoneInfo", out var objectValue);
                if (objectValue != null)
                {
                    string zoneInfo;

                    // The value must be a boxed int; any other type throws and ends in the catch.
                    var zoneInformationIntegerValue = (int)objectValue;

                    // Eight fixed input values, 65527 down to 65520, skip the formula. They map to
                    // the zero-padded numbers 0011 to 0018 and the replacement indexes 3592 to
                    // 3599, which are passed on instead of the input.
                    switch (zoneInformationIntegerValue)
                    {
                        case 65527:
                            zoneInfo = "0011";
                            zoneInformationIntegerValue = 3592;
                            break;
                        case 65526:
                            zoneInfo = "0012";
                            zoneInformationIntegerValue = 3593;
                            break;
                        case 65525:
                            zoneInfo = "0013";
                            zoneInformationIntegerValue = 3594;
                            break;
                        case 65524:
                            zoneInfo = "0014";
                            zoneInformationIntegerValue = 3595;
                            break;

                        case 65523:
                            zoneInfo = "0015";
                            zoneInformationIntegerValue = 3596;
                            break;

                        case 65522:
                            zoneInfo = "0016";
                            zoneInformationIntegerValue = 3597;
                            break;

                        case 65521:
                            zoneInfo = "0017";
                            zoneInformationIntegerValue = 3598;
                            break;

                        case 65520:
                            zoneInfo = "0018";
                            zoneInformationIntegerValue = 3599;
                            break;

                        default:
                            var rioSwitchIndex = GalaxyProtocolLibrary.Helper.GetRioIndexFromZoneIndex(zoneInformationIntegerValue);
                            zoneInfo = Convert.ToString(1000 * GalaxyProtocolLibrary.Helper.GetLineIndexFromRioIndex(rioSwitchIndex) + 10 * (rioSwitchIndex % 16) + zoneInformationIntegerValue % 8 + 1);
                            break;
                    }
                    GalaxyServerHelper.WriteTraceLog(string.Format("Handling Zone Information - {0}", zoneInfo));


                    // These keys are optional. A missing one stays null through the casts below,
                    // while a value of the wrong type throws and is caught.
                    values.TryGetValue("ZoneNameList", out var zoneNameObject);
                    values.TryGetValue("ZoneTypeList", out var typeObject);
                    values.TryGetValue("AreaNumberList", out var areaObject);
                    values.TryGetValue("ZoneSupervisedInfo", out var zoneSupervisionMapObject);

                    var panelAvail = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(localpanel.ObjectId);

                    if (panelAvail != null)
                        ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.CreateGalaxyZoneObjects(panelAvail, new[] { zoneInfo }, (string[])zoneNameObject, (string[])typeObject, (string[])areaObject, zoneInformationIntegerValue, (string)zoneSupervisionMapObject, "OFF");
                }

            }
            catch (Exception exception)
            {
                var format = string.Format(CultureInfo.InvariantCulture, "Exception: ZoneInformationProgrammingHandler().  Exception Details: {0}", exception.Message);
                GalaxyServerHelper.WriteErrorLog(format);
                GalaxyServerHelper.WriteTraceLog(format);
            }

            return MessageHandlingReturnType.Default;
        }
    }
}
