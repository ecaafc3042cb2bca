using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;

namespace GalaxyProtocolLibrary
{
    /// <summary>
    /// Protocol Layer Context class
    /// </summary>
    public class ProtocolLayerContext : System.ICloneable
    {
        /// <summary>
        /// Protocol Sync Byte. 
        /// For example, 
        /// 1. The first communication happens with 
        /// Host: E4B5 1035 03BA ProtocolInterface.IProtocolMessage FF12 134 0000 0000 9900 FE76 6787 652A 010B 0055 0000 0000 0000 0000 0000 7300 0000 0000 0000 7600 2F E2 (69 bytes) 
        /// Panel: E4B5 1035 01 B0 1200 13201520 0001 1A06 0F 04 09 32 30 32 35 31 31833130 34 4A31 00B0 200000 0802000000000000000000000000000000 19 (57 bytes) 
        /// Host: E4B5 1035 9911870000FF9911870000FF E8 (17 bytes) 
        /// We need to store this byte in the Context and the same should be added in protocol ProtocolInterface.IProtocolMessage making it 10 instead of 35 to cancel this encoding E4B5 1105 03BA 
        /// FF12 134 0000 0000 9900 FE76 6787 652A 010B 0055 0000 0000 0000 0000 0000 7300 0000 0000 0000 7600 2F (67 bytes) 
        /// Panel: E4B5 1105 01 B0 1200 13201520 0001 1A06 0F 04 09 32 30 32 35 31 31833130 34 4A31 00B0 200000 0802000000000000000000000000000000 B5 (55 bytes) 
        /// Host: E4B5 1105 9911870000FF9911870000FF EA (15 bytes) 
        /// 
        /// 2. Status update happens with 
        /// Panel: E4B5 133A 05 633130370000000000000000000000000000000000000000000000000000000000006900AB10041101000100010001000100010001000100010100000000000000ffffffff00000000000000000000000000000000000000000C (79 bytes) 
        /// Host: E4B5 1135 9911870000FF9911870000FF ED (17 bytes) 
        /// 
        /// So the Response (Status Update) also should be converted to E4B511356301000100010001000100150E0000000000000000000000000000000E set byte5 and byte6 to be same as Host initial Syncbyte
        /// </summary>
        public string Syncbyte { get; set; }
        /// <summary>
        /// Set from the panel's connect reply; zero until that reply has been handled.
        /// </summary>
        public int PanelModelnumber { get; set; }

        /// <summary>
        /// CommonMessages class
        /// </summary>
        public CommonMessages CommonMessages { get; set; }
        /// <summary>
        /// CommandAreaInfo.
        /// </summary>
        public string CommandAreaInfo { get; set; }

        /// <summary>
        /// EventsList
        /// </summary>
        public List<string> EventsList { get; set; }

        /// <summary>
        /// List of Area Numbers
        /// </summary>
        public int[] AreaNumberList { get; set; }

        /// <summary>
        /// List of Zone Numbers
        /// </summary>
        public int[] ZoneNumberList { get; set; }

        /// <summary>
        /// List of Output Numbers
        /// </summary>
        public int[] OutputNumberList { get; set; }

        /// <summary>
        /// Last sent message type.
        /// </summary>
        public CommandType LastSentMsg { get; set; }

        /// <summary>
        /// Zone Index in the Area.
        /// </summary>
        public Int32 ZoneIndex { get; set; }

        /// <summary>
        /// Command Zone Info
        /// </summary>
        public string CommandZoneInfo { get; set; }

        /// <summary>
        /// Output Index in the Area.
        /// </summary>
        public Int32 OutputIndex { get; set; }

        /// <summary>
        /// Command Output Info
        /// </summary>
        public string CommandOutputInfo { get; set; }
        /// <summary>
        /// Returns the Clone of the Object.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // EventsList and the area, zone and output number arrays are not copied, so a clone
            // has them null; CommonMessages is shared by reference with the original.
            return new ProtocolLayerContext
            {
                LastSentMsg = LastSentMsg,
                Syncbyte = Syncbyte,
                PanelModelnumber = PanelModelnumber,
                CommonMessages = CommonMessages,
                OutputIndex = OutputIndex,
                CommandOutputInfo = CommandOutputInfo,
                ZoneIndex = ZoneIndex,
                CommandZoneInfo = string.IsNullOrEmpty(CommandZoneInfo) ? "" : CommandZoneInfo.Clone() as string,
                CommandAreaInfo = string.IsNullOrEmpty(CommandAreaInfo) ? "" : CommandAreaInfo.Clone() as string
            };
        }
    }
}
