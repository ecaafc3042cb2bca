/*
 * Maps a protocol device type to the name of the trouble property it reports under: the panel
 * itself, peripherals, expansion modules or communication paths. Each group of case labels shares
 * one return, so a new device type is classified by adding its case label to the right group. The
 * method only looks up a value and changes no state.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Handlers
{
    using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;

    class TroubleUtility
    {
        /// <summary>
        /// Gets the Trouble Propery Name.
        /// </summary>
        /// <param name="deviceType">Device type.</param>
        /// <returns>System Trouble Propery Name.</returns>
        public string GetPropertyNameForDevice(ITV2ProtocolLibrary.DeviceTypes deviceType)
        {
            // This stays string.Empty and is returned for any device type without a case label, so
            // callers get an empty name rather than an exception.
            string propertyName = string.Empty;
            switch (deviceType)
            {
                // Only the panel type maps to SystemTrouble.
                case ITV2ProtocolLibrary.DeviceTypes.Panel:

                    #region Panel troubles

                    return "SystemTrouble";
                #endregion
                // WiFi, LongRangeRadio and the ISDN types fall in this peripheral group, not in
                // the communication group below, so they report SystemPeripheralTrouble.
                case ITV2ProtocolLibrary.DeviceTypes.MotionDetector:
                case ITV2ProtocolLibrary.DeviceTypes.PoweredCamera:
                case ITV2ProtocolLibrary.DeviceTypes.GDAC:
                case ITV2ProtocolLibrary.DeviceTypes.InteractiveControl:
                case ITV2ProtocolLibrary.DeviceTypes.LongRangeRadio:
                case ITV2ProtocolLibrary.DeviceTypes.VDMWireless:
                case ITV2ProtocolLibrary.DeviceTypes.LRRWRelayExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.WiFi:
                case ITV2ProtocolLibrary.DeviceTypes.ISDN2E:
                case ITV2ProtocolLibrary.DeviceTypes.ISDN30E:
                case ITV2ProtocolLibrary.DeviceTypes.ISDN30I:
                case ITV2ProtocolLibrary.DeviceTypes.CSD:
                case ITV2ProtocolLibrary.DeviceTypes.ALARMINTERCOM2:

                    #region Peripherals

                    return "SystemPeripheralTrouble";
                #endregion
                // All the expansion modules, including the power supply expansions, report
                // SensorTrouble.
                case ITV2ProtocolLibrary.DeviceTypes.ZoneExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.SirenAndZoneExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.OutputExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.SirenExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.DialerCaptureExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.Dry4_Bat2Expansion:
                case ITV2ProtocolLibrary.DeviceTypes.Siren3ACExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.RelayExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.KeypadSounderAndZoneExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.DoorControllerExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.SmartPSUSantanaExpansion:
                case ITV2ProtocolLibrary.DeviceTypes.PowerSupplyExpansion:

                    #region sensors
                    return "SensorTrouble";
                #endregion
                // Only GSM, GPRS, IP, PSTN and IPGEN2 report CommunicationTrouble.
                case ITV2ProtocolLibrary.DeviceTypes.GSM:
                case ITV2ProtocolLibrary.DeviceTypes.GPRS:
                case ITV2ProtocolLibrary.DeviceTypes.IP:
                case ITV2ProtocolLibrary.DeviceTypes.PSTN:
                case ITV2ProtocolLibrary.DeviceTypes.IPGEN2:

                    #region COMMS
                    return "CommunicationTrouble";
                    #endregion

            }
            return propertyName;
        }

    }
}
