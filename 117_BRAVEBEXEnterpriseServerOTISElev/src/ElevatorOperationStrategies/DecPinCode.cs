/*
 * Handles a PIN code message from an elevator kiosk. The packet is parsed, the kiosk is found by
 * the IP text passed in, and the PIN is resolved through cached lookups: PIN, then credential,
 * then personnel, then clearances. An outcome that is reached first sends DENIED or ADMITTED to
 * the landing matrix through ElevatorDriver.Instance and then records the result. Rejections carry
 * a type and reason that JournalPinCodeMessage turns into a journal reject code. Exceptions are
 * caught at the entry point, in JournalPinCodeMessage and in the unknown-PIN path, and written to
 * trace.
 */
using OTISElevatorProtocolMessages.Messages;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.LogMessageFormats;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using static LanneDex.NextGen.Common.LogMessageFormats.CardAdmittedFormat;
using static LanneDex.NextGen.Common.LogMessageFormats.CardRejectedFormat;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies
{
    /// <summary>
    /// Tagged with PinCodeMessage, the same message type whose ParseData decodes the packet in
    /// ProcessElevatorOperation.
    /// </summary>
    [ElevatorOperationInterface.ElevatorOperationType(typeof(PinCodeMessage))]
    public class DecPinCode : ElevatorOperationInterface.ElevatorOperationStrategy
    {
        /// <summary>
        /// arg is used as the sender's IP address. Its ToString() text finds the kiosk here and
        /// later finds the kiosk's clearance maps, so both lookups key on the same text form.
        /// </summary>
        public override void ProcessElevatorOperation(byte[] packet, object? arg)
        {
            // Any exception from parsing, the lookups or the whole PIN check ends here, including
            // a FormatException or OverflowException from converting a bad PIN. Only a fixed trace
            // line is written and the exception message is dropped.
            try
            {
                var newObject = arg;
                string displayMsg = "Pin Code message received for IP:" + newObject;
                Trace.WriteIf(Diagnostics.Traceverbose, displayMsg);
                PinCodeMessage pinCodeMessageReceived = new PinCodeMessage();
                // A null kiosk is allowed at this point; the condition below then skips
                // processing, so an unknown sender produces no landing or journal output.
                OTISESDOP? tap = Objects.KioskObject.FindKioskObjectByIPAddress(newObject.ToString());
                object dsoObjectParsed = new object();
                // ParseData returns the message fields by name; dsoObjectParsed is passed by ref
                // and not read afterwards.
                Dictionary<string, object> decPinCodeMessage = pinCodeMessageReceived.ParseData(packet, ref dsoObjectParsed);
                // Processing needs both a non-empty field set and a known kiosk; otherwise the
                // message ends after the trace line above.
                if (decPinCodeMessage != null && decPinCodeMessage.Count > 0 && tap != null)
                {
                    ProcessPinCodeOperation(decPinCodeMessage, newObject, tap);
                }
            }
            catch (Exception)
            {
                Trace.WriteIf(Diagnostics.Traceverbose, "Error Occured while ProcessElevatorOperation- For Pin Code message Received");
            }
        }
        /// <summary>
        /// Walks the caches in order: CredentialPinBasedCacheDictionary gives the credential id,
        /// CredentialCacheDictionary the credential, PersonnelCacheDictionary the person by
        /// PersonnelID, and PcpairMapping the person's clearances by ObjectID. A miss at the PIN or
        /// credential stage is reported as an unknown PIN entry, while failures after the person is
        /// known are rejected against that person. Without a "pincode" field nothing happens.
        /// </summary>
        private void ProcessPinCodeOperation(Dictionary<string, object> decPinCodeCollection, object? ipAddress, OTISESDOP kiosk)
        {
            if (decPinCodeCollection.ContainsKey("pincode"))
            {
                string pinCode = decPinCodeCollection["pincode"].ToString();
                // The PIN text is converted again at each use. A value of 0 counts as no PIN and
                // is reported as an unknown entry before any cache is read; for example a "0000"
                // field converts to 0 and takes this branch.
                if (Convert.ToInt32(pinCode) == 0)
                {
                    if (kiosk != null)
                    {
                        JournalPinCodeMessageUnknownPinEntry(kiosk);
                    }
                    return;
                }
                // If the PIN cache has not been built, the method returns with no journal or
                // landing output.
                if (ManageCache.CredentialPinBasedCacheDictionary != null)
                {
                    if (ManageCache.CredentialPinBasedCacheDictionary.ContainsKey(Convert.ToInt32(pinCode)))
                    {
                        int credentialObjectId = ManageCache.CredentialPinBasedCacheDictionary[Convert.ToInt32(pinCode)];
                        if (ManageCache.CredentialCacheDictionary.ContainsKey(credentialObjectId))
                        {
                            OtisCredentialObject otisCredentail = ManageCache.CredentialCacheDictionary[credentialObjectId];
                            if (otisCredentail != null)
                            {
                                Trace.WriteIf(Diagnostics.Traceverbose, "Found the Credential");
                                OtisPersonnelObject? personnelDso;
                                OtisCredentialObject otisCredential = otisCredentail;
                                if (otisCredential != null)
                                {
                                    // A credential whose PersonnelID is not in the personnel cache
                                    // produces no output at all.
                                    if (ManageCache.PersonnelCacheDictionary.ContainsKey(otisCredential.PersonnelID))
                                    {
                                        personnelDso = ManageCache.PersonnelCacheDictionary[otisCredential.PersonnelID];
                                        // Admission needs an existing, enabled person and an
                                        // Active credential. Failing either goes to the outer else
                                        // branch, which tells a disabled person apart from an
                                        // inactive credential.
                                        if (personnelDso is not null && !personnelDso.Disabled && otisCredential.Active)
                                        {
                                            // The other credential flags are checked together. If
                                            // any fails, the else branch picks the reason in the
                                            // fixed order Expired, Disabled, DisabledByInactivity,
                                            // Lost, Stolen, so a credential that is both expired
                                            // and lost is journaled as Expired.
                                            if (!otisCredential.IsExpired() && !otisCredential.Disabled && !otisCredential.Lost && !otisCredential.Stolen && !otisCredential.DisabledByInactivity)
                                            {
                                                // If the person has no PcpairMapping entry, the
                                                // checks end without a rejection; an entry that is
                                                // null or empty is rejected as Clearance.
                                                if (ManageCache.PcpairMapping.ContainsKey(personnelDso.ObjectID))
                                                {
                                                    List<int> personnelClearancesCollection = ManageCache.PcpairMapping[personnelDso.ObjectID];
                                                    if (personnelClearancesCollection != null && personnelClearancesCollection.Any())
                                                    {
                                                        // The kiosk's clearance map entries are looked up by
                                                        // the same IP text that identified the kiosk.
                                                        CoreDSO[] kioskClearancesCollections = DecClearanceMap.FindDecClearanceCollection4MCache(ipAddress.ToString());
                                                        if (kioskClearancesCollections != null)
                                                        {
                                                            // Builds one bool per kiosk map entry, in the same
                                                            // order as kioskClearancesCollections. Each bool is
                                                            // set when any of the person's clearance ids equals
                                                            // that entry's ClearanceObjectID. Example: kiosk
                                                            // entries for clearances 5 and 9 and a person
                                                            // holding [9, 12] give [false, true].
                                                            // ProcessPinEntry relies on this index alignment.
                                                            List<bool> commonClearances = kioskClearancesCollections.Select(i => personnelClearancesCollection.Any(j =>
                                                            {
                                                                int kioskClearance = j;
                                                                // An entry that does not convert to
                                                                // OtisDecClearanceMapObject never matches. The
                                                                // conversion is repeated for every personnel
                                                                // clearance compared.
                                                                OtisDecClearanceMapObject decClearanceMapDso = i.ToDataServiceObject() as OtisDecClearanceMapObject;
                                                                return decClearanceMapDso != null && kioskClearance == decClearanceMapDso.ClearanceObjectID;
                                                            })).ToList();
                                                            // Any() without a predicate is true for any
                                                            // non-empty list, whatever its values. So this
                                                            // passes whenever the kiosk has at least one map
                                                            // entry, and whether a clearance actually matched is
                                                            // decided in ProcessPinEntry.
                                                            if (commonClearances.Any())
                                                            {
                                                                Trace.WriteIf(Diagnostics.Traceverbose, "Found Common Clearances- Card Admit");
                                                                ProcessPinEntry(commonClearances, kioskClearancesCollections, kiosk, personnelDso);
                                                                return;
                                                            }
                                                            // Reached only when the kiosk's map array is empty.
                                                            CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                            return;
                                                        }

                                                        // A null clearance map for the kiosk is rejected the
                                                        // same way, as a Clearance failure with no reason.
                                                        CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                        return;
                                                    }

                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                if (otisCredential.IsExpired())
                                                {
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired);
                                                    return;
                                                }
                                                else if (otisCredential.Disabled)
                                                {
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled);
                                                    return;
                                                }
                                                else if (otisCredential.DisabledByInactivity)
                                                {
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity);
                                                    return;
                                                }
                                                else if (otisCredential.Lost)
                                                {
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost);
                                                    return;
                                                }
                                                else if (otisCredential.Stolen)
                                                {
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen);
                                                    return;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // This branch covers a null person, a disabled person
                                            // or an inactive credential; a null person produces no
                                            // output.
                                            if (personnelDso != null)
                                            {
                                                // A disabled person is journaled directly with the
                                                // PersonnelDisabled code and not through
                                                // CardRejected, since JournalPinCodeMessage has no
                                                // case that yields that code. The landing matrix is
                                                // still sent DENIED first.
                                                if (personnelDso.Disabled)
                                                {
                                                    // Process for landingMatrix
                                                    ElevatorDriver.Instance.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.ElevatorObjectID, kiosk.KioskIndex, kiosk.ObjectID, JournalLogMessageTypes.DENIED, DateTime.Now.Ticks);

                                                    JournalCardRejectedMessage(kiosk.ObjectKey, kiosk.Name, personnelDso.ObjectKey, personnelDso.Name, DateTime.UtcNow, JournalLogCardRejectCode.PersonnelDisabled);
                                                    return;

                                                }
                                                // The person is enabled but the credential is not
                                                // Active. Credential with reason None falls to the
                                                // inner default case in JournalPinCodeMessage and is
                                                // journaled as RejectedUnknownReason.
                                                CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                return;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (kiosk != null)
                                    {
                                        JournalPinCodeMessageUnknownPinEntry(kiosk);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                if (kiosk != null)
                                {
                                    JournalPinCodeMessageUnknownPinEntry(kiosk);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            if (kiosk != null)
                            {
                                JournalPinCodeMessageUnknownPinEntry(kiosk);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (kiosk != null)
                        {
                            JournalPinCodeMessageUnknownPinEntry(kiosk);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Shared rejection path: sends DENIED to the landing matrix for this person at this kiosk
        /// and elevator, then journals the given type and reason. The landing-matrix time uses
        /// local ticks, while the journal time is UTC.
        /// </summary>
        private void CardRejected(OTISESDOP kiosk, OtisPersonnelObject personnelDso, CommonEnum.JournalPersonnelRejectedMessageType msgtype, CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            Trace.WriteIf(Diagnostics.Traceverbose, "Card Rejected");

            // Process for landingMatrix
            ElevatorDriver.Instance.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.ElevatorObjectID, kiosk.KioskIndex, kiosk.ObjectID, JournalLogMessageTypes.DENIED, DateTime.Now.Ticks);

            JournalPinCodeMessage(personnelDso, false, kiosk, msgtype, msgreason);
        }
        /// <summary>
        /// Decides admission among the kiosk map entries flagged in commonClearances, reading
        /// kioskClearancesCollections at the same index. The first flagged entry whose schedule is
        /// found and Active grants access and ends the loop. isAccessDeniedSchedule stays true only
        /// when no entry was flagged. Any flagged entry that does not grant access clears it, which
        /// turns the rejection type from Clearance into Schedule.
        /// </summary>
        private void ProcessPinEntry(List<bool> commonClearances, CoreDSO[] kioskClearancesCollections, OTISESDOP kiosk, OtisPersonnelObject personnelDso)
        {
            if (kioskClearancesCollections.Any())
            {
                bool isAccessGranted = false;
                bool isAccessDeniedSchedule = true;
                // Example: with flags [true, false, true], schedule inactive at index 0 and active
                // at index 2, index 0 clears isAccessDeniedSchedule, index 1 is skipped, and index
                // 2 grants access and breaks.
                for (int i = 0; i < commonClearances.Count; i++)
                {
                    if (commonClearances[i])
                    {
                        OtisDecClearanceMapObject decClearanceMapDso = kioskClearancesCollections[i].ToDataServiceObject() as OtisDecClearanceMapObject;
                        if (decClearanceMapDso != null)
                        {
                            // A schedule that cannot be found is treated the same as an inactive
                            // one.
                            TimeSpec? scheduleDso = SchedulesObject.FindScheduleObject(decClearanceMapDso.ScheduleID);
                            if (scheduleDso != null && scheduleDso.Active == true)
                            {
                                Trace.WriteIf(Diagnostics.Traceverbose, "Found active Schedule");
                                isAccessGranted = true;
                                break;
                            }
                        }
                        // Runs for a flagged entry that did not grant access, including one that
                        // does not convert to a clearance map object.
                        isAccessDeniedSchedule = false;

                    }
                }
                if (isAccessGranted)
                {
                    ElevatorDriver.Instance.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.ElevatorObjectID, kiosk.KioskIndex, kiosk.ObjectID, JournalLogMessageTypes.ADMITTED, DateTime.Now.Ticks);
                    // Admitted has no case of its own in JournalPinCodeMessage. It reaches the
                    // default branch, which writes a CardAdmitted entry with the Access code.
                    JournalPinCodeMessage(personnelDso, true, kiosk, CommonEnum.JournalPersonnelRejectedMessageType.Admitted, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                }
                else
                {
                    Trace.WriteIf(Diagnostics.Traceverbose, "Card Rejected");
                    ElevatorDriver.Instance.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.ElevatorObjectID, kiosk.KioskIndex, kiosk.ObjectID, JournalLogMessageTypes.DENIED, DateTime.Now.Ticks);
                    // Schedule and Clearance both map to the Controller reject code in
                    // JournalPinCodeMessage, so the journal entry is the same either way.
                    JournalPinCodeMessage(personnelDso, false, kiosk, !isAccessDeniedSchedule ? CommonEnum.JournalPersonnelRejectedMessageType.Schedule : CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                }
            }
        }
        /// <summary>
        /// Maps a rejection type and reason to a journal call, with the kiosk as the secondary
        /// object and the person as the primary. Any type without its own case, Admitted included,
        /// is journaled as an admission. Credential with DisabledByInactivity is handed to
        /// ElevatorDriver.Instance instead of being journaled here. Exceptions, such as from a null
        /// kiosk or person, are traced by message.
        /// </summary>
        public void JournalPinCodeMessage(OtisPersonnelObject primaryObject, bool admitted, OTISESDOP secondaryObject, CommonEnum.JournalPersonnelRejectedMessageType msgtype, CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            try
            {
                switch (msgtype)
                {
                    case CommonEnum.JournalPersonnelRejectedMessageType.Clearance:
                        JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.Controller);
                        break;
                    case CommonEnum.JournalPersonnelRejectedMessageType.Credential:
                        switch (msgreason)
                        {
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.CredentialDisabled);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity:
                                ElevatorDriver.Instance.PinCodeMessageRejectedCredentialDisabledByInactivity(primaryObject, secondaryObject);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.CredentialExpired);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.CredentialLost);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.CredentialStolenStopped);
                                break;
                            default:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.RejectedUnknownReason);
                                break;
                        }
                        break;
                    case CommonEnum.JournalPersonnelRejectedMessageType.Schedule:
                        JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardRejectCode.Controller);
                        break;

                    default:
                        JournalCardAdmittedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, DateTime.UtcNow, JournalLogCardAdmitCode.Access);
                        break;
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.Message);
            }
        }

        /// <summary>
        /// Takes the kiosk as an object and does nothing unless it is an OTISESDOP. The landing
        /// matrix gets personnel id 0 because no person is known, and handling of the unknown entry
        /// is then passed to ElevatorDriver.Instance.
        /// </summary>
        public void JournalPinCodeMessageUnknownPinEntry(object primaryDsoObject)
        {
            try
            {
                OTISESDOP kiosk = primaryDsoObject as OTISESDOP;
                if (kiosk != null)
                {
                    // Clear signal on panel.
                    ElevatorDriver.Instance.ProcessLandingMatrix(0, kiosk.ElevatorObjectID, kiosk.KioskIndex, kiosk.ObjectID, JournalLogMessageTypes.DENIED, DateTime.Now.Ticks);
                    ElevatorDriver.Instance.PinCodeMessageUnknownPinEntry(primaryDsoObject);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.Message);
            }
        }

        /// <summary>
        /// Builds and sends a CardAdmitted journal request. MessageUTC is the given time converted
        /// to UTC; callers here pass DateTime.UtcNow, which ToUniversalTime leaves unchanged, so
        /// MessageDateTime is UTC too while ServerDateTime is local. A failed send is only traced
        /// and nothing is thrown.
        /// </summary>
        public void JournalCardAdmittedMessage(ObjectKey secondaryObjectKey, string secondaryObjectName, ObjectKey primaryObjectKey, string primaryObjectName, DateTime messageDateTime, JournalLogCardAdmitCode admitCode)
        {
            Journaling request = new Journaling(typeof(CardAdmitted))
            {
                MessageUTC = messageDateTime.ToUniversalTime(),
                MessageDateTime = messageDateTime,
                ServerUTC = DateTime.UtcNow,
                ServerDateTime = DateTime.Now,
                SecondaryObjectKey = secondaryObjectKey,
                SecondaryObjectName = secondaryObjectName,
                PrimaryObjectKey = primaryObjectKey,
                PrimaryObjectName = primaryObjectName
            };

            // The first code records the CardAdmit state by name and number.
            request.SetMessageCode(default(JournalXmlTagObjectChangedState).ToString(),
                JournalLogStateCode.CardAdmit.ToString(), (int)JournalLogStateCode.CardAdmit);

            // The admit code is sent by name with its numeric format; a name missing from the
            // driver's map gets format 0.
            request.SetMessageCode("AdmitCode", admitCode.ToString(), GetCardAdmitFormat(admitCode.ToString()));

            ServerResult serverResult = request.Send();
            if (serverResult != null && serverResult.Exception != null)
            {
                Trace.WriteLine("JournalCardAdmittedMessage got exception as " + serverResult.Exception.Message);
            }
        }

        /// <summary>
        /// Works like JournalCardAdmittedMessage but for CardRejected entries. It sets the
        /// CardRejected state code and a RejectCode entry whose format comes from
        /// GetCardRejectFormat. ProcessPinCodeOperation also calls it directly for disabled
        /// personnel.
        /// </summary>
        public void JournalCardRejectedMessage(ObjectKey secondaryObjectKey, string secondaryObjectName, ObjectKey primaryObjectKey, string primaryObjectName, DateTime messageDateTime, JournalLogCardRejectCode rejectCode)
        {
            Journaling request = new Journaling(typeof(CardRejected))
            {
                MessageUTC = messageDateTime.ToUniversalTime(),
                MessageDateTime = messageDateTime,
                ServerUTC = DateTime.UtcNow,
                ServerDateTime = DateTime.Now,
                SecondaryObjectKey = secondaryObjectKey,
                SecondaryObjectName = secondaryObjectName,
                PrimaryObjectKey = primaryObjectKey,
                PrimaryObjectName = primaryObjectName
            };

            request.SetMessageCode(default(JournalXmlTagObjectChangedState).ToString(),
                JournalLogStateCode.CardRejected.ToString(), (int)JournalLogStateCode.CardRejected);

            request.SetMessageCode("RejectCode", rejectCode.ToString(), GetCardRejectFormat(rejectCode.ToString()));

            // A send failure comes back in ServerResult.Exception and is only traced.
            ServerResult serverResult = request.Send();
            if (serverResult != null && serverResult.Exception != null)
            {
                Trace.WriteLine("JournalCardRejectedMessage got exception as " + serverResult.Exception.Message);
            }
        }

        /// <summary>
        /// Looks up the numeric format for an admit code name in
        /// ElevatorDriver.Instance.JournallogAdmitCodeMap, keyed by the enum's ToString() name, and
        /// returns 0 when the name is absent.
        /// </summary>
        private int GetCardAdmitFormat(string code)
        {
            if (ElevatorDriver.Instance.JournallogAdmitCodeMap.ContainsKey(code))
            {
                return ElevatorDriver.Instance.JournallogAdmitCodeMap[code];
            }
            return 0;
        }
        /// <summary>
        /// Same lookup for reject code names in JournallogRejectCodeMap, again returning 0 when the
        /// name is absent.
        /// </summary>
        private int GetCardRejectFormat(string code)
        {
            if (ElevatorDriver.Instance.JournallogRejectCodeMap.ContainsKey(code))
            {
                return ElevatorDriver.Instance.JournallogRejectCodeMap[code];
            }
            return 0;
        }
    }
}
