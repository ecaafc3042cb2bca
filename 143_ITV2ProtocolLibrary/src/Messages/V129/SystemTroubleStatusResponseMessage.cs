/*
 * Builds and parses the system trouble status message, which carries six status bytes. Parsing
 * passes each payload byte, in order, to one decoder: system, service, GSIP, device fault, device
 * tamper and device low battery. Every decoder adds boolean entries to one shared dictionary keyed
 * by enum member names. Each entry is added only when its key is absent, so a key keeps the value
 * from the first decoder and bit that set it. Building sends the same six bytes only when the
 * parameters name the simulator as the source.
 */
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for System Troubles
    /// </summary>
    public class SystemTroubleStatusResponseMessage : BaseItv2ProtocolMessage
    {
        #region Overridden Property Of BaseItv2ProtocolMessage Class

        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => false;

        #endregion

        #region Overridden Method Of BaseItv2ProtocolMessage Class

        protected override void FillCommandAndCommandData()
        {
            // The direct cast runs before the null checks. A Parameter of another type throws
            // InvalidCastException here, while a null Parameter casts to null and is caught by the
            // first check.
            var troublestatus = (Dictionary<string, object>)Parameter;
            if (Parameter == null)
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            if (troublestatus == null)
                throw new InvalidCastException("Unable to cast Parameter to type Dictionary<string, object>");

            var requestdata = new List<byte>();

            // Trouble bytes are added only when DeviceSource equals "Simulator"; for any other
            // source, or a missing key, the command data is an empty array. Missing trouble keys
            // are skipped, so later bytes move up to earlier positions.
            if (troublestatus.ContainsKey("DeviceSource") && troublestatus["DeviceSource"].Equals("Simulator")) {
                if (troublestatus.ContainsKey("SystemTroubles"))
                {
                    // Each trouble value must be a boxed byte; unboxing a boxed int throws
                    // InvalidCastException.
                    requestdata.Add((byte)troublestatus["SystemTroubles"]);
                }
                if (troublestatus.ContainsKey("ServiceTroubles"))
                {
                    requestdata.Add((byte)troublestatus["ServiceTroubles"]);
                }
                if (troublestatus.ContainsKey("GsipTrouble"))
                {
                    requestdata.Add((byte)troublestatus["GsipTrouble"]);
                }
                if (troublestatus.ContainsKey("DeviceFaultTroubles"))
                {
                    requestdata.Add((byte)troublestatus["DeviceFaultTroubles"]);
                }
                if (troublestatus.ContainsKey("DeviceTamperTroubles"))
                {
                    requestdata.Add((byte)troublestatus["DeviceTamperTroubles"]);
                }
                if (troublestatus.ContainsKey("DeviceLowBatteryTroubles"))
                {
                    requestdata.Add((byte)troublestatus["DeviceLowBatteryTroubles"]);
                }
            }

            // Command bytes 8, 20 and the IsAppSequence flag are set regardless of the source.
            this.IsAppSequence = false;
            this.Command = new byte[2] { 8, 20 };
            this.CommandData = requestdata.ToArray();
        }

        /// <summary>
        /// Parses the system troubles from command data
        /// </summary>
        /// <param name="data"></param>
        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext);

                if (messageData == null)
                    return null;

                // Six payload bytes are read at positions 0 to 5. A shorter payload throws, and
                // the method returns null. Example: a first byte of 0x03 sets
                // ServiceRequestTroubles and ACLoss true and the other six system keys false.
                int index = 0;
                var troublestatus = new Dictionary<string, object>();

                // The order matters: the system byte is decoded first into an empty dictionary, so
                // its values stand for every key that later decoders also use.
                GetSystemTroubles(ref troublestatus, messageData[index++]);
                GetServiceTroubles(ref troublestatus, messageData[index++]);
                GetGsipTroubles(ref troublestatus, messageData[index++]);
                GetDeviceFaultTroubles(ref troublestatus, messageData[index++]);
                GetDeviceTamperTroubles(ref troublestatus, messageData[index++]);
                GetDeviceLowBatteryTroubles(ref troublestatus, messageData[index]);

                // The reset key is added after all six bytes are decoded, so it sits alongside the
                // trouble flags in the same dictionary.
                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref troublestatus);
                LogHelper.PrintParseValues(this.GetType().Name, troublestatus);
                return troublestatus;
            }
            catch (Exception e)
            {
                // Any failure is logged and returns null instead of a partly filled dictionary.
                LogHelper.WriteTraceLogOnParseFailed(this.GetType().Name, e);
                return null;
            }
        }
        #endregion

        #region User Method Declaration

        /// <summary>
        /// Gets system troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetSystemTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {
            // Bits map lowest first: 0x01 ServiceRequestTroubles, 0x02 ACLoss, 0x04
            // TelephoneLineMonitoringTrouble, 0x08 SystemTrouble, 0x10 DeviceFault, 0x20
            // DeviceTamper, 0x40 LowSystemBattery, 0x80 TimeDateTrouble. All eight keys differ,
            // and since ParseData calls this first on an empty dictionary, each of the eight bits
            // is recorded.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.ServiceRequestTroubles.ToString()))
                troublestatus.Add(SystemTroubleEnum.ServiceRequestTroubles.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.ACLoss.ToString()))
                troublestatus.Add(SystemTroubleEnum.ACLoss.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(CommunicationTroubleEnum.TelephoneLineMonitoringTrouble.ToString()))
                troublestatus.Add(CommunicationTroubleEnum.TelephoneLineMonitoringTrouble.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.SystemTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.SystemTrouble.ToString(), ((status & 0x08) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceFault.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceFault.ToString(), ((status & 0x10) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x20) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x40) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.TimeDateTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.TimeDateTrouble.ToString(), ((status & 0x80) != 0x00));
        }

        /// <summary>
        /// Gets service troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetServiceTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {

            // Several keys here repeat ones added by the system byte. The ContainsKey guards stop
            // Dictionary.Add from throwing ArgumentException on those duplicates and leave the
            // earlier values in place. In ParseData, only Bell1 at 0x02 and RFJamTrouble at 0x20
            // add new keys.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(RelayTroubleEnum.Bell1.ToString()))
                troublestatus.Add(RelayTroubleEnum.Bell1.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.SystemTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.SystemTrouble.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x08) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.SystemTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.SystemTrouble.ToString(), ((status & 0x10) != 0x00));
            if (!troublestatus.ContainsKey(SensorTroubleEnum.RFJamTrouble.ToString()))
                troublestatus.Add(SensorTroubleEnum.RFJamTrouble.ToString(), ((status & 0x20) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x40) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.ACLoss.ToString()))
                troublestatus.Add(SystemTroubleEnum.ACLoss.ToString(), ((status & 0x80) != 0x00));
        }

        /// <summary>
        /// Gets Gsip troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetGsipTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {
            // 0x04 SimLockTrouble, 0x08 GsmTrouble, 0x10 EthernetTrouble, 0x20
            // AllReceiverNotAvailableStatus and 0x80 ConfigurationTrouble add new keys. Bits 0x01,
            // 0x02 and 0x40 use ACLoss, LowSystemBattery and SystemTrouble, which are already
            // present when ParseData runs this.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.ACLoss.ToString()))
                troublestatus.Add(SystemTroubleEnum.ACLoss.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(CommunicationTroubleEnum.SimLockTrouble.ToString()))
                troublestatus.Add(CommunicationTroubleEnum.SimLockTrouble.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(CommunicationTroubleEnum.GsmTrouble.ToString()))
                troublestatus.Add(CommunicationTroubleEnum.GsmTrouble.ToString(), ((status & 0x08) != 0x00));
            if (!troublestatus.ContainsKey(CommunicationTroubleEnum.EthernetTrouble.ToString()))
                troublestatus.Add(CommunicationTroubleEnum.EthernetTrouble.ToString(), ((status & 0x10) != 0x00));
            if (!troublestatus.ContainsKey(CommunicationTroubleEnum.AllReceiverNotAvailableStatus.ToString()))
                troublestatus.Add(CommunicationTroubleEnum.AllReceiverNotAvailableStatus.ToString(), ((status & 0x20) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.SystemTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.SystemTrouble.ToString(), ((status & 0x40) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.ConfigurationTrouble.ToString()))
                troublestatus.Add(SystemTroubleEnum.ConfigurationTrouble.ToString(), ((status & 0x80) != 0x00));
        }

        /// <summary>
        /// Gets device fault troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetDeviceFaultTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {
            // Bits 0x01 to 0x08 are tested against the DeviceFault key, and 0x10 to 0x40 against
            // DeviceDelinquency. Bit 0x80 is not read.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceFault.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceFault.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceFault.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceFault.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceFault.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceFault.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceFault.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceFault.ToString(), ((status & 0x08) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceDelinquency.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceDelinquency.ToString(), ((status & 0x10) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceDelinquency.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceDelinquency.ToString(), ((status & 0x20) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceDelinquency.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceDelinquency.ToString(), ((status & 0x40) != 0x00));
        }

        /// <summary>
        /// Gets device tamper troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetDeviceTamperTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {
            // Bits 0x01 to 0x08 are tested against the DeviceTamper key, and the upper four bits
            // are not read.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.DeviceTamper.ToString()))
                troublestatus.Add(SystemTroubleEnum.DeviceTamper.ToString(), ((status & 0x08) != 0x00));
        }

        /// <summary>
        /// Gets device low battery troubles
        /// </summary>
        /// <param name="troublestatus"></param>
        /// <param name="status"></param>
        private void GetDeviceLowBatteryTroubles(ref Dictionary<string, object> troublestatus, byte status)
        {
            // This decodes the last payload byte. Bits 0x01 to 0x20 are tested against the
            // LowSystemBattery key, and bits 0x40 and 0x80 are not read.
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x01) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x02) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x04) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x08) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x10) != 0x00));
            if (!troublestatus.ContainsKey(SystemTroubleEnum.LowSystemBattery.ToString()))
                troublestatus.Add(SystemTroubleEnum.LowSystemBattery.ToString(), ((status & 0x20) != 0x00));
        }
        #endregion
    }
}
