/*
 * Decodes a zone-programming reply into a dictionary and answers it. ParseData converts the bytes
 * to hex text. It takes the supervised flag from the last character, the zone type from the first
 * byte mapped through ZoneMap, and the area from the second byte plus one. When the length byte at
 * characters 10–11 is above zero, it also decodes the name. It then adds the zone index that
 * ZoneInformationProgramming stored on the context. PrepareData prefixes {0x11, 0x85} to the
 * encoded "ZoneInfo" bytes from Parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class ZoneInformationProgrammingResponse : ProtocolMessageBase
    {
        Dictionary<string, object> dictionaryParameter;
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, object>
            {
                    {"MessageType", MessageType.ZoneInformationProgramming}
            };

            // Two hex characters per byte, so byte n sits at characters 2n and 2n+1 in the offsets
            // below.
            string zoneInformation = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            zoneInformation = Helper.ProcessResponseMessageString(zoneInformation);

            // Only the last single hex character is kept, not a whole byte: text ending in "01"
            // stores "1".
            string strZoneSupervisedInfo = zoneInformation.Substring(zoneInformation.Length - 1);
            dictionaryParameter.Add("ZoneSupervisedInfo", strZoneSupervisedInfo);

            // 0x00 (1st byte) describes the type of the zone.
            int zoneType = Int32.Parse(zoneInformation.Substring(0, 2), NumberStyles.HexNumber);
            // The variable is reused; the dictionary keeps the earlier value. The type is written
            // back in decimal and padded to two digits, so "05" gives "05" and "0A" gives "10",
            // and that text is matched against ZoneMap descriptions.
            strZoneSupervisedInfo = zoneType.ToString(CultureInfo.InvariantCulture);
            if (strZoneSupervisedInfo.Length < 2)
            {
                strZoneSupervisedInfo = "0" + strZoneSupervisedInfo;
            }
            // The lookup depends on ZoneMap having a description equal to the padded decimal text.
            ZoneMap zoneTypeMap = Helper.GetEnumValueFromDescription<ZoneMap>(strZoneSupervisedInfo);

            string[] zoneTypeString = { zoneTypeMap.ToString() };
            dictionaryParameter.Add("ZoneTypeList", zoneTypeString);

            // 0x01 (2nd byte) represents the area to which the zone belongs.
            int zoneArea = Int32.Parse(zoneInformation.Substring(2, 2), NumberStyles.HexNumber);
            // The raw area byte is zero-based, so "00" is reported as area "1".
            zoneArea = zoneArea + 1;
            string[] zoneAreaNumber = { zoneArea.ToString(CultureInfo.InvariantCulture) };
            dictionaryParameter.Add("AreaNumberList", zoneAreaNumber);

            // 0x05 (6th byte) represents the length of the zone name encoded string.
            int zoneNameLength = Int32.Parse(zoneInformation.Substring(10, 2), NumberStyles.HexNumber);

            // + zoneNameLength represents the actual string defined by the user.
            if (zoneNameLength > 0)
            {
                // The length counts one more than the characters read. For example, "04" reads
                // three hex pairs, characters 12 to 17, as the name; "01" yields an empty name.
                string zoneName = zoneInformation.Substring(12, (zoneNameLength - 1) * 2);
                string strZoneNameString = string.Empty;

                for (int i = 0; i < zoneNameLength - 1; i++)
                {
                    strZoneNameString += Convert.ToString(Convert.ToChar(int.Parse(
                                                   zoneName.Substring(i * 2, 2),
                                                   NumberStyles.HexNumber)));
                }
                string[] strZoneName = { strZoneNameString };

                dictionaryParameter.Add("ZoneNameList", strZoneName);
            }

            ProtocolLayerContext plContext = protocolLayerContext as ProtocolLayerContext;
            if (plContext != null)
            {
                // "ZoneInfo" holds the int index from the context, not reply bytes; without a
                // ProtocolLayerContext the key is missing.
                dictionaryParameter.Add("ZoneInfo", plContext.ZoneIndex);
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = { 0x11, 0x85 };
            // Parameter must hold "ZoneInfo" as a byte array here, or the lookup or cast throws.
            byte[] zoneInformationBytes = (byte[])dictionaryParameter["ZoneInfo"];

            return Helper.Combine(logonSuccess, Helper.EncodeDecodeData(zoneInformationBytes));
        }
    }
}
