/*
 * Reads a panel identification reply and builds the frame that answers one. ParseData turns the
 * bytes into hex text. It maps the model code at characters 2–3 to a number from 1 to 4, or 0 when
 * unmatched, and stores that number on the ProtocolLayerContext. It builds a version string from
 * three bytes, and returns these together with the id byte and the message type. PrepareData puts
 * the model number from Parameter into a ten-byte array, encodes it with Helper.EncodeDecodeData
 * and prefixes {0x11, 0x85}.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class RequestForPanelIdResponse : ProtocolMessageBase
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
            dictionaryParameter = new Dictionary<string, object>();

            // Two hex characters per byte; the fixed offsets below need at least twelve
            // characters, or Substring throws.
            string panelInformation = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            panelInformation = Helper.ProcessResponseMessageString(panelInformation);

            // Blank text skips all parsing, so the returned dictionary is empty and the context's
            // model number is left unchanged.
            if (!string.IsNullOrWhiteSpace(panelInformation))
            {
                int panelModelnumber = 0;
                string panelModel = panelInformation.Substring(2, 2);
                // The model code is compared as upper-case text, "42" to "45" giving 1 to 4; any
                // other code, including lower-case hex letters, leaves 0.
                switch (panelModel)
                {
                    case "42":
                        panelModelnumber = 1;
                        break;

                    case "43":
                        panelModelnumber = 2;
                        break;

                    case "44":
                        panelModelnumber = 3;
                        break;

                    case "45":
                        panelModelnumber = 4;
                        break;
                }

                // The model number is kept on the context as well as returned, so later code can
                // read it without the dictionary.
                ProtocolLayerContext protocolLayerContext1 = protocolLayerContext as ProtocolLayerContext;
                if (protocolLayerContext1 != null)
                {
                    protocolLayerContext1.PanelModelnumber = panelModelnumber;
                }

                string firstByteOfSoftwareVersion = panelInformation.Substring(6, 2);
                string secondByteOfSoftwareVersion = panelInformation.Substring(8, 2);
                string thirdByteOfSoftwareVersion = panelInformation.Substring(10, 2);

                // Each version byte loses one leading zero. For example, "01", "02", "10" become
                // "1", "2", "10", and the string below is "1.210": a dot follows only the first
                // part.
                if (firstByteOfSoftwareVersion.StartsWith("0"))
                {
                    firstByteOfSoftwareVersion = firstByteOfSoftwareVersion.Substring(1, 1);
                }

                if (secondByteOfSoftwareVersion.StartsWith("0"))
                {
                    secondByteOfSoftwareVersion = secondByteOfSoftwareVersion.Substring(1, 1);
                }

                if (thirdByteOfSoftwareVersion.StartsWith("0"))
                {
                    thirdByteOfSoftwareVersion = thirdByteOfSoftwareVersion.Substring(1, 1);
                }

                string panelSoftwareVersion = firstByteOfSoftwareVersion + "." + secondByteOfSoftwareVersion + thirdByteOfSoftwareVersion;

                dictionaryParameter.Add("MessageCategory", MessageCategory.ConnectToPanelCommands);
                dictionaryParameter.Add("MessageType", MessageType.RequestForPanelId);
                // PanelId is the first byte kept as its two hex characters, not as a number.
                dictionaryParameter.Add("PanelId", panelInformation.Substring(0, 2));
                dictionaryParameter.Add("SoftwareVersion", panelSoftwareVersion);
                dictionaryParameter.Add("PanelModelnumber", panelModelnumber);
            }

            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = { 0x11, 0x85 };
            // "PanelModelnumber" must be set in Parameter; Convert.ToByte throws for a value over
            // 255 or one it cannot convert, and the other nine bytes are fixed.
            byte[] panelInfo = { 0x0F, Convert.ToByte(dictionaryParameter["PanelModelnumber"]), 0x00, 0x06, 0x07, 0x09, 0x00, 0x00, 0x00, 0x01 };

            return Helper.Combine(logonSuccess, Helper.EncodeDecodeData(panelInfo));
        }
    }
}
