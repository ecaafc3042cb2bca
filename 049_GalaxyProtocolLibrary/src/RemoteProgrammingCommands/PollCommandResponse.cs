/*
 * Collects poll replies into whole events. Each call decodes one reply from hex into text, formats
 * it with GalaxyEventProcessing, and appends it to the EventsList kept on the
 * ProtocolLayerContext. A reply starting with "#" first empties that list. When the list reaches
 * three entries, the second is parsed into an EventInfo and the third supplies its message text.
 * The combined event is returned under "GalaxyEventInfo" and the list is cleared. Any other call
 * returns an empty dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class PollCommandResponse : ProtocolMessageBase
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
            { return false; }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            // Reply bytes become hex text, two characters per byte; the following steps work on
            // that text.
            string eventMessage = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            dictionaryParameter = new Dictionary<string, object>();
            string strAllEventMessages = null;
            eventMessage = Helper.ProcessResponseMessageString(eventMessage);
            int eventMessageLength = eventMessage.Length / 2;
            ProtocolLayerContext plContext = protocolLayerContext as ProtocolLayerContext;

            for (int j = 0; j < eventMessageLength; j++)
            {
                // Each hex pair becomes one character, so "2341" would become two characters. An
                // empty reply leaves strAllEventMessages null, not empty.
                strAllEventMessages += Convert.ToString(Convert.ToChar(int.Parse(
                                               eventMessage.Substring(j * 2, 2),
                                               NumberStyles.HexNumber)));
            }

            // A reply starting with "#" opens a new event, so any partial entries left from an
            // earlier one are dropped before it is added.
            if (strAllEventMessages != null && strAllEventMessages.StartsWith("#"))
            {
                if (plContext != null && plContext.EventsList != null)
                {
                    plContext.EventsList.Clear();
                }

            }
            // The formatted text is added even when it is a continuation, so order matters: the
            // entry order in EventsList is the order the replies arrived.
            string eventText = GalaxyEventProcessing.ProcessEventResponseMessageString(strAllEventMessages);

            if (plContext != null && plContext.EventsList != null)
            {
                plContext.EventsList.Add(eventText);
            }            

            // The count is checked after every append and the list is cleared once it reaches
            // three, so this method never lets it grow past three.
            if (plContext != null && plContext.EventsList != null && plContext.EventsList.Count == 3)
            {
                EventInfo galaxyEvent = new EventInfo();

                for (int i = 0; i < 3; i++)
                {
                    // Entry 0 is not read; entry 1 replaces the fresh EventInfo with the parsed
                    // one before entry 2 sets its message, so this order must stay.
                    if (i == 1)
                    {
                        galaxyEvent = GalaxyEventProcessing.ParseEventReceived(plContext.EventsList[i]);
                    }

                    if (i == 2)
                    {
                        galaxyEvent.EventMessage = plContext.EventsList[i].Trim();
                    }
                }

                // Parse Galaxy Event Message.
                galaxyEvent = GalaxyEventProcessing.ParseGalaxyEventMessage(galaxyEvent);

                dictionaryParameter.Add("GalaxyEventInfo", galaxyEvent);
                plContext.EventsList.Clear();
            }

            return dictionaryParameter;
        }
    }
}
