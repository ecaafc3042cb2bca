/*
 * Builds one elevator journal entry from a request and sends it. JournalMessage reads the helper's
 * parameter dictionary, maps the persist option, sets the message and server timestamps and the
 * primary and secondary object name and key, then adds the items for the requested message format.
 * Only the two format names in the switch lead to a send, with NoForward set. Any exception is
 * swallowed, so a bad or incomplete request produces no entry and no error for the caller.
 * MessageType and MessageContractType identify this contract.
 */
namespace BRAVEBEX.Enterprise.Elevator.OTISCCUREJournalHelper
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using LanneDex.CrossFire.Common.ObjectDefinitions;
    using LanneDex.CrossFire.Common.Objects;
    using BRAVEBEX.Intrusion.Common.JournalMessageContract;
    using BRAVEBEX.Enterprise.Elevator.OTISCCUREJournalMessageTypes;

    public class OTISElevatorMessages : IJournalMessageContract
    {
        private string _errorText = String.Empty;

        #region IJournalMessageContract Members

        public void JournalMessage(IJournalHelper journalHelper)
        {
            try
            {
                // Initial values
                Dictionary<string, object> _msgFormatParamDict = journalHelper.MsgFormatParameterDictionary;
                // Starts at zero, so a persist option that matches none of the cases below leaves
                // the journal with the enum's zero value.
                JournalLogProcessControlEnum _persistOption = 0;

                // determine journal write out choice
                switch (journalHelper.MsgPersistOption)
                {
                    case PersistMessage.Persist:
                        _persistOption = JournalLogProcessControlEnum.Persist;
                        break;
                    case PersistMessage.Forward:
                        _persistOption = JournalLogProcessControlEnum.Forward;
                        break;
                    case PersistMessage.NoSend:
                        _persistOption = JournalLogProcessControlEnum.NoSend;
                        break;
                    case PersistMessage.PersistAndForward:
                        _persistOption = JournalLogProcessControlEnum.PersistAndForward;
                        break;
                }

                // Extract required parameters
                DateTime _msgTime = DateTime.Now;
                // Both times default to the current moment and are replaced only when the caller
                // supplied them in the dictionary.
                DateTime _msgUtc = DateTime.Now.ToUniversalTime();

                // Overwrite if values are previously set
                if (_msgFormatParamDict.ContainsKey("MessageTime"))
                {
                    // A value that cannot be converted throws here, and the outer catch then drops
                    // the whole message.
                    _msgTime = Convert.ToDateTime(_msgFormatParamDict["MessageTime"], CultureInfo.InvariantCulture);
                }
                if (_msgFormatParamDict.ContainsKey("MessageUtc"))
                {
                    // Unlike MessageTime, this conversion uses the current culture, so a string
                    // value is parsed with the local date format.
                    _msgUtc = Convert.ToDateTime(_msgFormatParamDict["MessageUtc"]);
                }

                // Create the journal object
                Journaling _journal = new Journaling(typeof(JournalOTISElevatorMessageType));

                // Get the primary object in the object dictionary
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject _pObj = null;
                if (_msgFormatParamDict.ContainsKey("PrimaryObject"))
                {
                    // The cast throws if the entry is not a DataServiceObject, which ends the
                    // method without sending anything.
                    _pObj = (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject)_msgFormatParamDict["PrimaryObject"];

                    // Set the primary object name
                    if (!string.IsNullOrWhiteSpace(_pObj["Name"].ToString()))
                    {
                        _journal.PrimaryObjectName = _pObj["Name"].ToString();
                    }

                    // Set the primary object key
                    if (null != _pObj.ObjectKey)
                    {
                        _journal.PrimaryObjectKey = _pObj.ObjectKey;
                    }

                }//if (_msgFormatParamDict.ContainsKey("PrimaryObject"))

                // Get the secondary object in the object dictionary
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject _sObj = null;
                if (_msgFormatParamDict.ContainsKey("SecondaryObject"))
                {
                    // The secondary object is handled the same way as the primary, and either one
                    // may be absent without affecting the other.
                    _sObj = (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject)_msgFormatParamDict["SecondaryObject"];

                    // Set the secondary object name
                    if (!string.IsNullOrWhiteSpace(_sObj["Name"].ToString()))
                    {
                        _journal.SecondaryObjectName = _sObj["Name"].ToString();
                    }

                    // Set the secondary object key
                    if (null != _sObj.ObjectKey)
                    {
                        _journal.SecondaryObjectKey = _sObj.ObjectKey;
                    }

                }//         if (_msgFormatParamDict.ContainsKey("SecondaryObject"))

                _journal.MessageUTC = _msgUtc;
                _journal.MessageDateTime = _msgTime;
                // Server times are taken at build time, separately from the message times, which
                // may come from the caller.
                _journal.ServerDateTime = DateTime.Now;
                _journal.ServerUTC = DateTime.UtcNow;
                _journal.PersistOption = _persistOption;

                // If the message format is not handled by the switch statement below
                // isMessageHandled is set to False.
                bool isMessageHandled = true;

                // Each format reads its keys directly from the dictionary, so any missing key
                // throws KeyNotFoundException and the message is silently dropped.
                switch (journalHelper.MessageFormatProperty)
                {
                    case "JournalOTISElevatorMessageFormatString":
                        _journal.AddMessageItem("DateTime", _msgTime.ToString());
                        _journal.AddMessageItem("Object", _msgFormatParamDict["Object"].ToString());
                        _journal.AddMessageItem("Bank", _msgFormatParamDict["Bank"].ToString());
                        _journal.AddMessageItem("Car", _msgFormatParamDict["Car"].ToString());
                        _journal.AddMessageItem("Destination", _msgFormatParamDict["Destination"].ToString());
                        // DestinationSide is always required for this format, and 777 is passed
                        // with both codes of this format.
                        _journal.SetMessageCode("DestinationSide", _msgFormatParamDict["DestinationSide"].ToString(), 777);
                        // StateCode is added only when a primary object was supplied, and it is
                        // read from the lowercase key stateCode.
                        if (_pObj != null) _journal.SetMessageCode("StateCode", _msgFormatParamDict["stateCode"].ToString(), 777);
                        break;
                    case "JournalOTISElevatorMessageFormatLandingSelectionFailedString":
                        _journal.AddMessageItem("DateTime", _msgTime.ToString());
                        _journal.AddMessageItem("Object", _msgFormatParamDict["Object"].ToString());
                        _journal.AddMessageItem("Destination", _msgFormatParamDict["Destination"].ToString());
                        _journal.AddMessageItem("DirectionDesignation", _msgFormatParamDict["DirectionDesignation"].ToString());
                        // Same pattern as the format above, but with DirectionDesignation in place
                        // of Bank and Car, and 778 passed with both codes.
                        _journal.SetMessageCode("DestinationSide", _msgFormatParamDict["DestinationSide"].ToString(), 778);
                        if (_pObj != null) _journal.SetMessageCode("StateCode", _msgFormatParamDict["stateCode"].ToString(), 778);
                        break;
                    default:
                        // An unknown format name is not an error: the built journal is simply
                        // discarded.
                        isMessageHandled = false;
                        break;
                }

                // Submit the journal messgae
                if (isMessageHandled)
                {
                    // NoForward is set on every sent message, whatever persist option was mapped
                    // above.
                    _journal.NoForward = true;
                    _journal.Send();
                }
            }//end try
            catch (Exception) { }
        }//end JournalMessage

        /// <summary>
        /// Always reports the Enterprise contract type.
        /// </summary>
        public ContractType MessageContractType
        {
            get
            {
                return ContractType.Enterprise;
            }
        }

        #endregion
        #region IJournalMessageContract Members


        /// <summary>
        /// Returns the same name as the journal type passed to the Journaling constructor above.
        /// </summary>
        public string MessageType()
        {
            return "JournalOTISElevatorMessageType";
        }

        #endregion
    }//END public class OTISElevatorMessages : IJournalMessageContract
}
