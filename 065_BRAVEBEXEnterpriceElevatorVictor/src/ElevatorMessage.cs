/*
 * Builds an elevator journal message from the values in an IJournalHelper and sends it through a
 * JournalTransport. JournalMessage reads the message time and persist option from the helper and
 * takes the first message object as a CoreDSO. It then has GetJournalTransport pick a format
 * object by the format string, stamps the times and persistence on the transport, sends it, and
 * logs any exception or fault that comes back. An unrecognised format string is logged as a
 * warning and nothing is sent. MessageContractType and MessageType return fixed values, and
 * disposal releases the error logger.
 */
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;

namespace BRAVEBEX.Enterprice.Elevator.Victor.JournalHelper
{
    /// <summary>
    /// This class will write the custom journal message for elevator.
    /// IJournalMessageContract for implement the journal for TFS.
    /// IDisposable is for dispose the holding resource.
    /// </summary>
    public class ElevatorMessage : IJournalMessageContract, IDisposable
    {
        /// <summary>
        /// Initializing object for LanneDex.CrossFire.Common.Core.ErrorLogger.
        /// </summary>
        private ErrorLogger Log_error = new ErrorLogger("BRAVEBEX.Enterprice.Elevator.Victor.JournalHelper.ElevatorMessage");
        /// <summary>
        /// Put in front of the text of each error entry this class writes. It starts empty and
        /// nothing in this class assigns it, so the entries carry only the exception or fault text.
        /// </summary>
        private string _errorText = string.Empty;
        /// <summary>
        /// It will write the journal message based on the parameter 
        /// that passed in IJournalHelper in the TFS System.
        /// </summary>
        /// <param name="journalHelper">IJournalHelper</param>
        public void JournalMessage(IJournalHelper journalHelper)
        {            
            try
            {
                // A null helper makes the method return quietly, with nothing sent and nothing
                // logged.
                if (journalHelper != null)
                {                   
                    var msgParams = journalHelper.MsgFormatParameterDictionary;
                    // The parameters must hold a "MessageTime" key. If it is missing, a
                    // KeyNotFoundException reaches the catch below, is logged and is rethrown. A
                    // string value is parsed with invariant culture rules, so it does not depend
                    // on the server's regional settings.
                    var messageTime = Convert.ToDateTime(msgParams["MessageTime"],CultureInfo.InvariantCulture);
                    // Work out the persistence target before sending. A Discard request maps to
                    // NotificationType.Unknown rather than stopping the send.
                    var notificationType = GetPersistOption(journalHelper.MsgPersistOption);
                    CoreDSO cdso;
                    // An empty message object list ends the call with nothing sent and nothing
                    // logged. A null list throws inside GetPrimaryAndSecondaryDso, and the catch
                    // below logs and rethrows it.
                    if (!GetPrimaryAndSecondaryDso(journalHelper.MessageObjects, out cdso))
                    {
                        return;
                    }
                    //Need to pass some param to get the journal message format from the JournalMessageFormat string property.
                    JournalTransport xTransport = GetJournalTransport(msgParams, journalHelper.MessageFormatProperty, cdso);
                    // A null transport means GetJournalTransport did not recognise the format
                    // string and has already logged a warning, so there is nothing to send.
                    if (xTransport != null)
                    {
                        // Both forms of the time are kept. ToUniversalTime treats a time of Local
                        // or Unspecified kind as local server time: 10:00 on a server at UTC+2
                        // becomes 08:00 UTC, while a time already of Utc kind is left unchanged.
                        xTransport.MessageUTC = messageTime.ToUniversalTime();
                        xTransport.MessageDateTime = messageTime;
                        xTransport.PersistOption = notificationType;

                        // Failures reported inside the ServerResult are only logged here, not
                        // thrown, so the caller is not told that the send failed.
                        ServerResult serverResult = xTransport.Send();
                        if (serverResult != null)
                        {
                            // Exception and Fault are checked separately, so a result that carries
                            // both writes two error entries.
                            if (serverResult.Exception != null)
                            {
                                Log_error.WriteLogEntry(_errorText + serverResult.Exception.ToString(), EventLogEntryType.Error);
                            }
                            if (serverResult.Fault != null)
                            {
                                Log_error.WriteLogEntry(_errorText + serverResult.Fault.ToString(), EventLogEntryType.Error);
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Every failure in the steps above is logged here. The bare throw then passes the
                // same exception on with its stack trace intact, so the caller still sees it.
                Log_error.WriteLogEntry(_errorText + ex.ToString(), EventLogEntryType.Error);
                throw;
            }
        }

        /// <summary>
        /// This wil create the journal message format in CoreMessageFormatBase to pass through the
        /// ACVS.Enterprise.Common.Journal.JournalTransport.CreateJournalTransport generic method.
        /// ACVS.Enterprise.Common.Journal.JournalTransport is object that is used for sending journal messages from 
        /// within the System.       
        /// A Message Transport will be populated with all the data necessary to send the Journal Message to the Journal
        /// Server framework.a set of values that all messages must have defined.
        ///  </summary>
        /// <param name="msgParams">Dictionary that contains MsgFormatParameter values.</param>
        /// <param name="messageFormatProperty">Journal message format.</param>
        /// <returns>ACVS.Enterprise.Common.Journal.JournalTransport</returns>
        private JournalTransport GetJournalTransport(Dictionary<string, object> msgParams, string messageFormatProperty, CoreDSO cdso)
        {
            // "NewStateChange" is the only optional parameter and stays null when it is absent.
            // Every other key is read by indexer, so a missing key throws a KeyNotFoundException
            // that JournalMessage logs and rethrows.
            object newStateChange = null;
            if (msgParams.ContainsKey("NewStateChange"))
            {
                newStateChange = msgParams["NewStateChange"];
            }
            // The match is exact and case-sensitive on the whole string. Each case builds one
            // numbered format object from the CoreDSO and the parameters that message needs, then
            // wraps it in a transport of type JournalElevatorMessage.
            switch (messageFormatProperty)
            {
                // Elevator
                case "JournalElevatorMessageFormatString_ElevatorOnline":
                    // Status changes for elevators, kiosks and floors all take the affected
                    // "Object" and the optional new state value.
                    var journalElevatorMessageFormatString1001 = new JournalElevatorMessageFormatString1001(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1001);                    
                case "JournalElevatorMessageFormatString_ElevatorOffline":
                    var journalElevatorMessageFormatString1002 = new JournalElevatorMessageFormatString1002(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1002);
                case "JournalElevatorMessageFormatString_LandingSelection":
                    // This case and the LandingSelectionMessage case below read the same three
                    // keys: "User", "FloorSide" and "LandingNumber".
                    var journalElevatorMessageFormatString1003 = new JournalElevatorMessageFormatString1003(cdso, msgParams["User"], msgParams["FloorSide"], msgParams["LandingNumber"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1003);

                // Kiosk
                case "JournalElevatorMessageFormatString_KioskOnline":
                    var journalElevatorMessageFormatString1004 = new JournalElevatorMessageFormatString1004(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1004);
                case "JournalElevatorMessageFormatString_KioskOffline":
                    var journalElevatorMessageFormatString1005 = new JournalElevatorMessageFormatString1005(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1005);

                // Landing
                case "JournalElevatorMessageFormatString_LandingSelectionMessage":
                    var journalElevatorMessageFormatString1006 = new JournalElevatorMessageFormatString1006(cdso, msgParams["User"], msgParams["FloorSide"], msgParams["LandingNumber"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1006);
                case "JournalElevatorMessageFormatString_LandingSelectionMessageByFloorName":
                    // This variant names floors instead of a landing number, so it needs
                    // "SourceFloor" and "DestinationFloor" as well as "User" and "FloorSide".
                    var journalElevatorMessageFormatString1007 = new JournalElevatorMessageFormatString1007(cdso, msgParams["User"], msgParams["SourceFloor"], msgParams["DestinationFloor"], msgParams["FloorSide"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1007);

                // Floor
                case "JournalElevatorMessageFormatString_FloorLock":
                    var journalElevatorMessageFormatString1008 = new JournalElevatorMessageFormatString1008(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1008);

                case "JournalElevatorMessageFormatString_FloorUnlock":
                    var journalElevatorMessageFormatString1009 = new JournalElevatorMessageFormatString1009(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1009);

                case "JournalElevatorMessageFormatString_FloorNormal":
                    var journalElevatorMessageFormatString1010 = new JournalElevatorMessageFormatString1010(cdso, msgParams["Object"], newStateChange);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1010);

                // Pin
                case "JournalElevatorMessageFormatString_PinCodeMessage_Admitted":
                    // PIN messages take "PrimaryObject" and "SecondaryObject" instead of "Object".
                    var journalElevatorMessageFormatString1011 = new JournalElevatorMessageFormatString1011(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1011);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected":
                    var journalElevatorMessageFormatString1012 = new JournalElevatorMessageFormatString1012(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1012);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Clearance":
                    // The numbered format types do not follow the order of the cases. Clearance
                    // uses 1014, Credential uses 1016, Schedule uses 1015 and UnknownPinEntry uses
                    // 1013, so check the class name when adding or moving a case.
                    var journalElevatorMessageFormatString1014 = new JournalElevatorMessageFormatString1014(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1014);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Credential":
                    var journalElevatorMessageFormatString1016 = new JournalElevatorMessageFormatString1016(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1016);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_Schedule":
                    var journalElevatorMessageFormatString1015 = new JournalElevatorMessageFormatString1015(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1015);

                case "JournalElevatorMessageFormatString_PinCodeMessage_UnknownPinEntry":
                    // An unknown PIN entry has no secondary object, so only "PrimaryObject" is
                    // read.
                    var journalElevatorMessageFormatString1013 = new JournalElevatorMessageFormatString1013(cdso, msgParams["PrimaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1013);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialStolen":
                    var journalElevatorMessageFormatString1017 = new JournalElevatorMessageFormatString1017(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1017);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost":
                    var journalElevatorMessageFormatString1018 = new JournalElevatorMessageFormatString1018(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1018);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled":
                    var journalElevatorMessageFormatString1019 = new JournalElevatorMessageFormatString1019(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1019);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity":
                    var journalElevatorMessageFormatString1020 = new JournalElevatorMessageFormatString1020(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1020);

                case "JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired":
                    var journalElevatorMessageFormatString1021 = new JournalElevatorMessageFormatString1021(cdso, msgParams["PrimaryObject"], msgParams["SecondaryObject"]);
                    return JournalTransport.CreateJournalTransport(typeof(JournalElevatorMessage), journalElevatorMessageFormatString1021);

                default:
                    // The warning holds just the unmatched format string. Returning null tells
                    // JournalMessage to skip the send.
                    Log_error.WriteLogEntry(messageFormatProperty.ToString(CultureInfo.InvariantCulture), EventLogEntryType.Warning);
                    return null;
            }
        }

        /// <summary>
        /// <para>
        /// You need to add or delete objects of the type 
        /// LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO, 
        /// of classes that inherit this type
        /// to the messageObjects list.
        /// </para>
        /// The source and related objects of the journal message are inserted into messageObjects.        
        /// </summary>        
        /// <param name="list"> List of INotifier objects contains journal message objects. </param>
        /// <returns>
        /// CoreDSO object that used to replace the parameter in journal message string.
        /// </returns>
        private static bool GetPrimaryAndSecondaryDso(List<INotifier> list, out CoreDSO cdso)
        {
            // The out parameter has to be assigned on every path, including the empty-list return
            // below.
            cdso = null;
            // Only the first entry is used, and any further objects in the list are ignored.
            if (list.Count > 0)
            {
                // A first entry that is not already a CoreDSO is cast to DataServiceObject and
                // wrapped in a new CoreDSO. An entry of neither type throws InvalidCastException,
                // which reaches JournalMessage's catch.
                if (!(list[0] is CoreDSO))
                {
                    cdso = new CoreDSO((DataServiceObject)list[0]);
                }
                else
                {
                    cdso = (CoreDSO)list[0];
                }
                return true;

            }
            return false;
        }
        
        /// <summary>
        /// Converts the value of an BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper 
        /// into LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType
        /// </summary>
        /// <param name="msgPersistOption">
        /// A enum value BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage 
        /// that retrieved from IJournalHelper property MsgPersistOption.
        /// </param>
        /// <returns>
        /// A enum LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType
        /// </returns>
        private static LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType GetPersistOption(PersistMessage msgPersistOption)
        {
            // Maps the helper's persist option onto the NotificationType the transport expects,
            // for example Log to LogStorageOnly.
            switch (msgPersistOption)
            {
                case PersistMessage.DatabaseAndLog:
                    return LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType.DatabaseAndLog;
                case PersistMessage.Log:
                    return LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType.LogStorageOnly;
                case PersistMessage.Database:
                    return LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType.DatabaseStorageOnly;
                case PersistMessage.Discard:
                    return LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType.Unknown;
                // Any value not listed above falls back to storing in both the database and the
                // log.
                default:
                    return LanneDex.CrossFire.Common.ClientInterfaceLayer.NotificationType.DatabaseAndLog;
            }
        }

        #region IJournalMessageContract Members

        /// <summary>
        /// This will be the value retrieved from IJournalMessageContract  for message contact type.
        /// Currently it will be set with ContractType.ClassFactory.
        /// </summary>
        public ContractType MessageContractType
        {
            get 
            {
                // The same constant is returned for every instance.
                return ContractType.ClassFactory;
            }
        }

        /// <summary>
        /// This will be the value retrieved from IJournalMessageContract for journal message type.
        /// It will set as "JournalElevatorMessageType".
        /// </summary>
        /// <returns>string</returns>
        public string MessageType()
        {
            // A fixed name for this message type, returned on every call.
            return "JournalElevatorMessageType";
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the holding resource of signle object.
        /// </summary>
        public void Dispose()
        {
            // Runs the managed clean-up and then asks the runtime not to finalize this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Disposes the holding resource.
        /// </summary>
        /// <param name="isDispose"></param>
        private void Dispose(bool isDispose)
        {
            // The error logger is released only when called with true, which is the only way
            // Dispose() calls it here.
            if (isDispose)
            {
                Log_error.Dispose();
            }
        }

        #endregion
    }
}
