/*
 * Builds the acknowledged 0x01 0x00 request that asks the panel about one event buffer, with the
 * buffer id as its single data byte. The id must be stored in the parameter dictionary as a boxed
 * byte and must be 1, 2 or 3. Otherwise an exception is thrown before CommandData is set, although
 * Command has already been assigned.
 */
using System;
using System.Collections.Generic;
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Messages;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class GetEventBufferInformationMessage : BaseItv2ProtocolMessage
    {
        private Dictionary<string, object> _parameter = null;

        public override bool IsAckNeeded
        {
            get { return true; }
        }

        public override object Parameter
        {
            get
            {
                return this._parameter;
            }
            set
            {
                this._parameter = value is Dictionary<string, object> ? (Dictionary<string, object>)value : null;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            Command = new byte[] { 0x01, 0x00 };
            

            // The checks run in order: a null dictionary throws ArgumentNullException, and a
            // missing BufferId key throws InvalidProtocolDataException.
            if (this._parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }
            else if (!this._parameter.ContainsKey(KeyConstants.BufferId))
            {
                throw new InvalidProtocolDataException("Buffer ID is mandatory but not provided.");
            }

            byte[] bufferIdErrorList = new byte[] { 0x01, 0x02, 0x03 };
            // Unboxing with (byte) means an int stored under BufferId throws InvalidCastException
            // instead of the protocol exception.
            byte bufferId = (byte)this._parameter[KeyConstants.BufferId];

            // Any id outside 1, 2 and 3 is rejected here.
            if (!System.Array.Exists(bufferIdErrorList, item => (item == bufferId)))
            {
                throw new InvalidProtocolDataException("Invalid Buffer ID is provided.");
            }

            this.CommandData = new byte[] { bufferId };
        }
    }
}
