/*
 * Turns an OTIS elevator journal request into a journal transport and sends it. JournalMessage
 * reads the parameter dictionary and message objects from the supplied IJournalHelper and maps its
 * persist option to a notification type. It wraps up to two message objects as CoreDSO and builds
 * one of two message formats, chosen by the format property name. The transport gets the message
 * time in local and UTC form and the persist option before Send is called. MessageType and
 * MessageContractType report the message type this helper handles and that its contract is Single.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.JournalMessageContract;
using BRAVEBEX.Enterprise.Elevator.OTISVictorJournalMessageTypes;

namespace BRAVEBEX.Enterprise.Elevator.OTISVictorJournalHelper
{
    /// <summary>
    /// One helper per message type: MessageType names the message type the OTIS driver sends
    /// (as 097 does) and the contract is Single.
    /// </summary>
    public class OTISJournalHelper : IJournalMessageContract
    {
        public void JournalMessage(IJournalHelper journalHelper)
        {
            // Any exception, such as a missing dictionary key, a failed date conversion or a
            // failed cast, is caught here, so nothing is sent and nothing is thrown to the caller.
            try
            {
                JournalTransport journalTransport;

                Dictionary<string, object> paramDictionary = journalHelper.MsgFormatParameterDictionary;

                // MessageTime must be present and convertible; invariant culture keeps the parse
                // independent of the machine's regional settings.
                DateTime messageDateTime = Convert.ToDateTime(paramDictionary["MessageTime"], CultureInfo.InvariantCulture);

                // Starts at None, so a persist option that matches no case behaves like
                // LogMessageOnly.
                NotificationType persistOption = NotificationType.None;
                switch (journalHelper.MsgPersistOption)
                {
                    case PersistMessage.LogMessageOnly:
                        persistOption = NotificationType.None;
                        break;
                    case PersistMessage.PersistAndRequeueMessage:
                        persistOption = NotificationType.JournalMessageRequeue;
                        break;
                    case PersistMessage.PersistMessage:
                        persistOption = NotificationType.JournalMessage;
                        break;
                    case PersistMessage.PersistMessageNoLog:
                        persistOption = NotificationType.WriteBackOnly;
                        break;
                }

                // An object that is already a CoreDSO is used as is; any other object is cast to
                // DataServiceObject and wrapped. With no message objects, primaryObject stays null
                // and is passed on as null.
                CoreDSO primaryObject = null;
                if (journalHelper.MessageObjects.Count > 0)
                {
                    if (journalHelper.MessageObjects[0] as CoreDSO == null)
                        primaryObject = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[0]);
                    else
                        primaryObject = (CoreDSO)journalHelper.MessageObjects[0];
                }
                CoreDSO secondaryObject = null;
                if (journalHelper.MessageObjects.Count > 1)
                {
                    if (journalHelper.MessageObjects[1] as CoreDSO == null)
                        secondaryObject = new CoreDSO((DataServiceObject)journalHelper.MessageObjects[1]);
                    else
                        secondaryObject = (CoreDSO)journalHelper.MessageObjects[1];
                }
                // Each case fills only the values its format needs; in the landing-selection case
                // bank and car stay null.
                object bank = null;
                object car = null;
                object objectName = null;
                object destination = null;
                object directionDesignation = null;
                object destinationSide = null;


                switch (journalHelper.MessageFormatProperty)
                {
                    // Requires the Object, Bank, Car, Destination and DestinationSide keys; a
                    // missing key throws and ends in the catch below.
                    case "JournalOTISElevatorMessageFormatString":
                        {
                            objectName = paramDictionary["Object"];
                            bank = paramDictionary["Bank"];
                            car = paramDictionary["Car"];
                            destination = paramDictionary["Destination"];
                            destinationSide = paramDictionary["DestinationSide"];

                            // The format takes Object, Bank, Car, Destination and DestinationSide
                            // in that order.
                            OTISVictorJournalMessageTypes.JournalOTISElevatorMessageFormat.JournalOTISElevatorMessageFormatString messageFormat = new OTISVictorJournalMessageTypes.JournalOTISElevatorMessageFormat.JournalOTISElevatorMessageFormatString(primaryObject, objectName, bank, car, destination, destinationSide);
                            journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalOTISElevatorMessage), messageFormat);

                        }
                        break;


                    case "JournalOTISElevatorMessageFormatLandingSelectionFailedString":
                        {
                            objectName = paramDictionary["Object"];
                            destination = paramDictionary["Destination"];
                            directionDesignation = paramDictionary["DirectionDesignation"];
                            destinationSide = paramDictionary["DestinationSide"];

                            // In this constructor DirectionDesignation comes last, after
                            // DestinationSide, unlike the order in which the values were read.
                            OTISVictorJournalMessageTypes.JournalOTISElevatorMessageFormat.JournalOTISElevatorMessageFormatLandingSelectionFailedString messageFormat = new OTISVictorJournalMessageTypes.JournalOTISElevatorMessageFormat.JournalOTISElevatorMessageFormatLandingSelectionFailedString(primaryObject, objectName, destination, destinationSide, directionDesignation);
                            journalTransport = JournalTransport.CreateJournalTransport(typeof(JournalOTISElevatorMessage), messageFormat);

                        }
                        break;
                    


                    // An unknown format property returns without sending anything. Because of this
                    // return, journalTransport is assigned on every path that reaches the lines
                    // after the switch.
                    default:
                        {
                            return;
                        }
                }


                // Both timestamps come from the same parsed value: ToUniversalTime treats an
                // Unspecified kind as local time, while MessageDateTime keeps the value unchanged.
                journalTransport.MessageUTC = messageDateTime.ToUniversalTime();
                journalTransport.MessageDateTime = messageDateTime;

                journalTransport.PersistOption = persistOption;

                // Send comes last so the transport already carries both times and the persist
                // option when it goes out.
                journalTransport.Send();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Returns the fixed message type name that identifies the messages this helper formats.
        /// </summary>
        public string MessageType()
        {
            return "JournalOTISElevatorMessageType";
        }

        /// <summary>
        /// Always reports a Single contract for this helper.
        /// </summary>
        public ContractType MessageContractType
        {
            get { return ContractType.Single; }
        }
    }
}
