/*
 * Builds a system test request under command bytes 9, 3, with IsAckNeeded true. The payload is a
 * test type byte, a test control byte and the access code bytes. All three parameters are
 * mandatory and are checked before any data is written.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    /// <summary>
    /// Protocol message class for System Testing
    /// </summary>
    public class SystemTestingMessage : BaseItv2ProtocolMessage
    {
        #region Variable declaration
        /// <summary>
        /// Parameter store; a value that is not a dictionary is kept as null, which triggers
        /// ArgumentNullException when the data is built.
        /// </summary>
        private Dictionary<string, object> _parameter;
        #endregion

        #region Overridden Property Of BaseItv2ProtocolMessage Class
        
        /// <summary>
        /// Indicates if NACK or other response is expected from the handler device
        /// </summary>
        public override bool IsAckNeeded => true;

        /// <summary>
        /// Gets or sets Parameter
        /// </summary>
        public override object Parameter
        {
            get => _parameter;
            set => _parameter = value as Dictionary<string, object>;
        }
        
        #endregion

        #region Overridden Method Of BaseItv2ProtocolMessage Class

        protected override void FillCommandAndCommandData()
        {
            this.Command = new byte[2] { 9, 3 };

            if(this._parameter == null) throw new ArgumentNullException("Parameter", "Parameter should not be null.");

            if(!this._parameter.ContainsKey("TypeOfTest")) throw new InvalidProtocolDataException("Type Of Test is mandatory but not provided.");
            if(!this._parameter.ContainsKey("TestControl")) throw new InvalidProtocolDataException("Test Control is mandatory but not provided.");
            if(!this._parameter.ContainsKey("AccessCode")) throw new InvalidProtocolDataException("Access Code is mandatory but not provided.");

            int index = 0;
            // The unboxing casts to TypeOfTest and TestControl throw InvalidCastException when the
            // stored values are of an unrelated type.
            TypeOfTest typeOfTest = (TypeOfTest)this._parameter["TypeOfTest"];
            int typeOfDataLength = ++index;
            TestControl testCmd = (TestControl)this._parameter["TestControl"];
            // index counts the header bytes; after two increments testCmdLength is 2, the size of
            // the type and control header.
            int testCmdLength = ++index;
            byte[] accessCode = MessageHelper.GetAccessCodeBytes(this._parameter["AccessCode"].ToString(), false);

            // Example: a four-byte access code gives a six-byte buffer: type, control, then the
            // code from offset 2.
            var data = new byte[testCmdLength + accessCode.Length];

            // Both enum values are cast to byte, so only their low eight bits are sent.
            data[0] = (byte)typeOfTest;
            data[1] = (byte)testCmd;

            Array.Copy(accessCode, 0, data, 2, accessCode.Length);
            this.CommandData = data;
        }
        
        #endregion
    }    
}
