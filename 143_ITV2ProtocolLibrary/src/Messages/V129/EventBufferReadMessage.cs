/*
 * Builds the 0x01 0x01 request that reads events from one event buffer. The parameter dictionary
 * must hold a buffer id of 1, 2 or 3, the high and low bytes of the first event number, and the
 * high and low bytes of the event count. These five bytes go out in that order.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Messages;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class EventBufferReadMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> parameter = null;

        public override object Parameter
        {
            get
            {
                return this.parameter;
            }
            set
            {
                this.parameter = (value is Dictionary<string, object> ? (Dictionary<string, object>)value : null);
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x01, 0x01 };
            // Holds the accepted buffer ids; any other value is rejected with
            // InvalidProtocolDataException.
            byte[] bufferIdErrorList = new byte[] { 0x01, 0x02, 0x03 };

            if (this.parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }
            else if (!this.parameter.ContainsKey(KeyConstants.BufferId))
            {
                throw new InvalidProtocolDataException("Buffer ID is mandatory but not provided.");
            }
            else if (!System.Array.Exists(bufferIdErrorList, item => (item == (byte)this.parameter[KeyConstants.BufferId])))
            {
                throw new InvalidProtocolDataException("Invalid Buffer ID is provided.");
            }

            // Every value is unboxed with (byte), so the dictionary must store bytes; an int there
            // throws InvalidCastException. The HiEventNo, LoEventNo, HiNoEvent and LoNoEvent keys
            // are not checked first and throw KeyNotFoundException when missing.
            byte bufferId = (byte)this.parameter[KeyConstants.BufferId];
            byte hiEventNo = (byte)this.parameter[KeyConstants.HiEventNo];
            byte loEventNo = (byte)this.parameter[KeyConstants.LoEventNo];
            byte hiNoEvents = (byte)this.parameter["HiNoEvent"];
            byte loNoEvents = (byte)this.parameter["LoNoEvent"];

            // For example, buffer 2 with start event 0x0010 and count 5 gives 02 00 10 00 05.
            CommandData = new byte[] { bufferId, hiEventNo, loEventNo, hiNoEvents, loNoEvents };
        }
    }
}
