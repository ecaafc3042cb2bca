/*
 * Decodes incoming data acknowledgement frames into text and collects them in the shared
 * ProtocolLayerContext until three have arrived, then turns the group into one EventInfo. Each
 * ParseData call does three things: it turns the bytes into hex, turns each hex pair into a
 * character, and appends the text returned by GalaxyEventProcessing to the context's EventsList.
 * The context carries this list between calls, so the same context object must be passed for every
 * frame of a group.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalaxyProtocolLibrary.Common;
using GalaxyProtocolLibrary.Messages;


namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    #region Public Classes

    //Class to handle the DataAck
    public class DataAckResponse : ProtocolMessageBase
    {
        #region Fields

        private Dictionary<string, object> dictionaryParameter; //to hold galaxy specific attributes

        #endregion

        #region Properties

        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>) value;
            }
        }

        public override bool IsAckNeeded => false;

        #endregion

        #region Methods

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // Helper.ToString gives two hex digits per byte, so the text is cut to data.Length*2
            // characters.
            string DataString = Helper.ToString(data, data.Length).Substring(0, data.Length*2);
            dictionaryParameter = new Dictionary<string, object>();
            string CharValuesInHex = null;
            DataString = Helper.ProcessResponseMessageString(DataString);
            int CharValuesCount = DataString.Length/2;
            ProtocolLayerContext context = protocolLayerContext as ProtocolLayerContext;
            // Each pair of hex digits becomes one character. For example, "4142" gives "AB". If no
            // pairs remain, the text stays null.
            for (int i = 0; i < CharValuesCount; i++)
            {
                CharValuesInHex +=
                    Convert.ToString(Convert.ToChar(int.Parse(DataString.Substring(i*2, 2), NumberStyles.HexNumber)));
            }

            // Text starting with "#" discards any frames collected so far, so a new group of three
            // begins with it.
            if (CharValuesInHex != null && CharValuesInHex.StartsWith("#") && context != null && context.EventsList != null)
            {
                context.EventsList.Clear();
            }

            string galaxyEventParsedMsg = GalaxyEventProcessing.ProcessEventResponseMessageString(CharValuesInHex);
            if (context != null)
            {
                if (context.EventsList == null)
                    context.EventsList = new List<string>();

                context.EventsList.Add(galaxyEventParsedMsg);
            }

            // Entry 0 only counts toward the three. Entry 1 supplies the parsed event fields and
            // entry 2, trimmed, supplies the message text. The list is then cleared so the next
            // frame starts a new group. Until the third frame arrives, or when no context is
            // given, the dictionary is returned empty.
            if (context != null && context.EventsList != null && context.EventsList.Count == 3)
            {
                EventInfo eventInfoObj = new EventInfo();
                for (int index = 0; index < 3; index++)
                {
                    if (index == 1)
                    {
                        eventInfoObj = GalaxyEventProcessing.ParseEventReceived(context.EventsList[index]);
                    }
                    if (index == 2)
                    {
                        eventInfoObj.EventMessage = context.EventsList[index].Trim();
                    }
                }
                eventInfoObj = GalaxyEventProcessing.ParseGalaxyEventMessage(eventInfoObj);
                dictionaryParameter.Add("GalaxyEventInfo", eventInfoObj);
                context.EventsList.Clear();
            }
         
            return dictionaryParameter;

        }

        #endregion
    }
}
#endregion
