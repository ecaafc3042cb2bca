/*
 * Turns one journal request into a Veldadex journal message and sends it. The request's parameter
 * dictionary supplies the message time and the values each format needs, its persist option is
 * mapped to a NotificationType, and its first message object becomes the CoreDSO the message is
 * about. The request's format name selects which JournalVeldadexMessageFormatString class is
 * built, and that object is wrapped in a JournalTransport for the JournalVeldadexMessage type.
 * Before sending, the transport is given local and UTC times and the persist option. Thrown errors
 * are caught and written to the class's error log, while an unknown format name is dropped without
 * a log entry.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Intrusion.Common;
using TORLEVO.Enterprise.Common.Journal;
using BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprice.Elevator.Veldadex.Victor.JournalHelper
{
    /// <summary>
    /// Journal plug-in for the Veldadex elevator controller that turns an IJournalHelper request into a
    /// JournalVeldadexMessage and sends it through JournalTransport.
    /// </summary>
    public class VeldadexJornalHelper : BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalMessageContract
    {
        /// <summary>
        /// Each instance gets its own logger, created with the class's full name as its source. The
        /// field is protected, so derived helpers write through the same logger; here only the
        /// catch block uses it.
        /// </summary>
        protected ErrorLogger log_Error = new ErrorLogger("BRAVEBEX.Enterprice.Elevator.Veldadex.Victor.JournalHelper.VeldadexJornalHelper");

        /// <summary>
        /// Defines the messages which are going to be sent on journal
        /// </summary>
        /// <param name="journalHelper">It contains all the necessary inputs for defining the message and the to/from address</param>
        public void JournalMessage(BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper journalHelper)
        {
            // Any exception, such as a missing dictionary key, a failed cast or a bad time string,
            // ends the method here and is logged, so no message is sent and nothing is rethrown to the caller.
            try
            {
                // This local has no initializer. Each case of the format switch assigns it and the
                // default case returns, which is what lets the compiler accept its use after the
                // switch. A new case that does not assign it will not compile.
                JournalTransport journalTransport;

                // The dictionary is read by string key throughout. Dictionary's indexer throws
                // KeyNotFoundException for a missing key, so a request that lacks a key its format
                // needs is logged and not sent. The values stay as object and are handed to the
                // format classes without conversion.
                Dictionary<string, object> jmFormat = journalHelper.MsgFormatParameterDictionary;
                // MessageTime is read for every format, including the two fixed-text ones, so it
                // must always be present. A string value is parsed with the invariant culture,
                // independent of the machine's regional settings. A value that is already a
                // DateTime is returned as is, and a null value becomes DateTime.MinValue rather
                // than an error.
                DateTime messageTime = Convert.ToDateTime(jmFormat["MessageTime"], System.Globalization.CultureInfo.InvariantCulture);
                // Starting at None means a persist option outside the four handled values leaves
                // the message with no notification type rather than failing.
                NotificationType persistOption = NotificationType.None;
                switch (journalHelper.MsgPersistOption)
                {
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.None:
                        persistOption = NotificationType.None;
                        break;
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.MessagePersist:
                        persistOption = NotificationType.Journal;
                        break;
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.ReportPersist:
                        persistOption = NotificationType.Report;
                        break;
                    case BRAVEBEX.Intrusion.Common.JournalMessageContract.PersistMessage.Both:
                        // Both is the bitwise complement of None rather than Journal combined with
                        // Report. Every bit that None does not set is therefore turned on, not
                        // only the Journal and Report bits.
                        persistOption = ~NotificationType.None;
                        break;
                }

                CoreDSO dso = null;

                // An empty MessageObjects list leaves dso null, and every format that takes a dso
                // receives that null. Only the first object becomes the message's DSO.
                if (journalHelper.MessageObjects.Count > 0)
                {
                    // A first object that is already a CoreDSO is used as is. Anything else is
                    // cast to DataServiceObject and wrapped in a new CoreDSO, and an object that
                    // is neither throws InvalidCastException, which the catch logs.
                    if (!(journalHelper.MessageObjects[0] is CoreDSO))
                    {
                        dso = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[0]);
                    }
                    else
                    {
                        dso = (CoreDSO)journalHelper.MessageObjects[0];
                    }
                }

                if (journalHelper.MessageObjects.Count > 1)
                {
                    if (!(journalHelper.MessageObjects[1] is CoreDSO))
                    {
                        CoreDSO FloorDSO = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[1]);
                    }
                    else
                    {
                        object FloorDSO = (CoreDSO)journalHelper.MessageObjects[1];
                    }
                }

                // These locals hold the format arguments and are all null until a case fills the
                // ones its format takes. They are method locals, so nothing carries over between
                // calls.
                object state = null;
                object dopname = null;
                object floorname = null;
                object username = null;
                object sourceFloor = null;
                object destinationFloor = null;
                object floorside = null;
                object userserviceType = null;
                object elevatorid = null;
                // The format name picks the constructor by exact, case-sensitive string
                // comparison, so a name written in lower case falls to the default case. Each case
                // reads all the keys it needs before the transport is created, so a missing key
                // aborts before anything is built.
                switch (journalHelper.MessageFormatProperty)
                {
                    // Formats 1 to 4, 11 to 14, 16 to 19 and 22 to 33 share one shape: the DSO,
                    // the PrimaryDsoObjectName value and the State value. They differ only in the
                    // format class constructed.
                    case "JournalVeldadexMessageFormatString1":
                        state = jmFormat["State"];
                        // CreateJournalTransport gets the same JournalVeldadexMessage type in
                        // every case; only the format object passed with it varies.
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString1(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString2":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString2(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString3":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString3(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString4":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString4(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    // Format 5 takes DopName where the State-based formats take State.
                    case "JournalVeldadexMessageFormatString5":
                        dopname = jmFormat["DopName"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString5(dso, jmFormat["PrimaryDsoObjectName"], dopname));
                        break;
                    // Format 6 takes FloorName where the State-based formats take State.
                    case "JournalVeldadexMessageFormatString6":
                        floorname = jmFormat["FloorName"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString6(dso, jmFormat["PrimaryDsoObjectName"], floorname));
                        break;
                    // Format 7 needs four keys besides the DSO: User, SourceFloor,
                    // DestinationFloor and FloorSide.
                    case "JournalVeldadexMessageFormatString7":
                        username = jmFormat["User"];
                        sourceFloor = jmFormat["SourceFloor"];
                        destinationFloor = jmFormat["DestinationFloor"];
                        floorside = jmFormat["FloorSide"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString7(dso, jmFormat["User"], username, sourceFloor, destinationFloor, floorside));
                        break;
                    // Format 8 reads only User and SourceFloor and takes no PrimaryDsoObjectName
                    // argument.
                    case "JournalVeldadexMessageFormatString8":
                        username = jmFormat["User"];
                        sourceFloor = jmFormat["SourceFloor"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString8(dso, username, sourceFloor));
                        break;
                    // Formats 9 and 10 read the same four keys as format 7 and pass them after the
                    // DSO in the order User, SourceFloor, DestinationFloor, FloorSide.
                    case "JournalVeldadexMessageFormatString9":
                        username = jmFormat["User"];
                        sourceFloor = jmFormat["SourceFloor"];
                        destinationFloor = jmFormat["DestinationFloor"];
                        floorside = jmFormat["FloorSide"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString9(dso, username, sourceFloor, destinationFloor, floorside));
                        break;
                    case "JournalVeldadexMessageFormatString10":
                        username = jmFormat["User"];
                        sourceFloor = jmFormat["SourceFloor"];
                        destinationFloor = jmFormat["DestinationFloor"];
                        floorside = jmFormat["FloorSide"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString10(dso, username, sourceFloor, destinationFloor, floorside));
                        break;
                    case "JournalVeldadexMessageFormatString11":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString11(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString12":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString12(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString13":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString13(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString14":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString14(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    // Format 15 is the only one keyed on ServingElevatorId and UserType. It also
                    // reads DestinationFloor and FloorSide, but not User or SourceFloor.
                    case "JournalVeldadexMessageFormatString15":
                        elevatorid = jmFormat["ServingElevatorId"];
                        userserviceType = jmFormat["UserType"];
                        destinationFloor = jmFormat["DestinationFloor"];
                        floorside = jmFormat["FloorSide"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString15(dso, elevatorid, userserviceType, destinationFloor, floorside));
                        break;
                    case "JournalVeldadexMessageFormatString16":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString16(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString17":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString17(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString18":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString18(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString19":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString19(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    // Formats 20 and 21 take a fixed text and no DSO or dictionary values, so they
                    // work with an empty MessageObjects list. MessageTime is still required,
                    // because it is read before the switch.
                    case "JournalVeldadexMessageFormatString20":
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString20("Veldadex Initializing"));
                        break;
                    case "JournalVeldadexMessageFormatString21":
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString21("Veldadex Initialized"));
                        break;
                    case "JournalVeldadexMessageFormatString22":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString22(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString23":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString23(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString24":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString24(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString25":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString25(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString26":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString26(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString27":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString27(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString28":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString28(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString29":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString29(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString30":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString30(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString31":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString31(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString32":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString32(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    case "JournalVeldadexMessageFormatString33":
                        state = jmFormat["State"];
                        journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalVeldadexMessage), new JournalVeldadexMessageFormatString33(dso, jmFormat["PrimaryDsoObjectName"], state));
                        break;
                    // An unrecognised format name returns here before the timestamps are set.
                    // Nothing is sent, and unlike a thrown error, nothing is logged.
                    default:
                        return;
                }

                // ToUniversalTime treats a time of Unspecified kind as local time, and a parsed
                // string without an offset has that kind, so the UTC value depends on the host's
                // time zone. A value already of Utc kind is kept unchanged.
                journalTransport.MessageUTC = messageTime.ToUniversalTime();
                // The local field keeps the time exactly as supplied, with no conversion.
                journalTransport.MessageDateTime = messageTime;
                journalTransport.PersistOption = persistOption;
                // Send is called only once both times and the persist option are set, and it runs
                // even when the persist option is None.
                journalTransport.Send();
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // ex.ToString includes the exception type, message, inner exceptions and stack
                // trace, so the entry holds more than the message alone. This entry is the only
                // trace a failed request leaves.
                log_Error.WriteLogEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Returns the message type of the current plugin. It is used for distinguishing between plugins
        /// </summary>
        /// <returns>The message type</returns>
        public string MessageType()
        {
            // This string has to match the message type name used for JournalVeldadexMessage, since it
            // is what tells this plug-in apart from the others.
            return "JournalVeldadexMessage";
        }

        /// <summary>
        /// Returns the contract type of the plugin, based on this information ACVS will call the appropriate method
        /// </summary>
        public BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType MessageContractType
        {
            // The value is a constant, so the contract type is the same for every instance and
            // every call.
            get { return BRAVEBEX.Intrusion.Common.JournalMessageContract.ContractType.Message; }
        }
    }
}
