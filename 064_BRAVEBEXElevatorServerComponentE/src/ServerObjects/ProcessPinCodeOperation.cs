/*
 * Turns a PIN typed at an elevator kiosk into an admit or reject decision, sends the matching
 * landing-matrix command to the elevator system and writes a journal entry. Process turns the raw
 * PIN bytes into a digit string and passes it to ProcessPin. ProcessPin walks a chain of
 * ManageCache lookups: PIN to credential id, then to the credential, the person and the person's
 * clearances, which it compares with the kiosk's clearances from DecClearanceMap. A zero PIN, or
 * one with no cached credential, is journaled as an unknown PIN; a failed person or credential
 * check goes through CardRejected; a clearance match goes to ProcessPinEntry, which admits only on
 * an active schedule. On every path that sends an elevator command, the command needs the elevator
 * system found by the kiosk's ElevatorGUID to exist and be enabled, and the kiosk to be connected,
 * while the journal entry is written either way.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.LogMessageFormats;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using System.Diagnostics;
using JournalLogCardAdmitCode = LanneDex.NextGen.Common.LogMessageFormats.CardAdmittedFormat.JournalLogCardAdmitCode;
using JournalLogCardRejectCode = LanneDex.NextGen.Common.LogMessageFormats.CardRejectedFormat.JournalLogCardRejectCode;

#endregion

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// The class has no fields, so each call depends only on its arguments and on the shared state
    /// held by ManageCache, DecClearanceMap, SchedulesObject and ElleTia.Instance.
    /// </summary>
    public class ProcessPinCodeOperation
    {
        /// <summary>
        /// This method is handling the PinCode entered at a kiosk.
        /// </summary>
        /// <param name="kioskObjectId"></param>
        /// <param name="pincode"></param>
        /// <param name="kiosk"></param>
        public void Process(int kioskObjectId, byte[] pincode  , BelreRenESKiosk kiosk)
        {
            // BitConverter.ToString writes each byte as two upper-case hex digits joined by
            // dashes, so the bytes {0x12, 0x34, 0xFF} become "12-34-FF".
            string pin = BitConverter.ToString(pincode);
            // Every F character is removed wherever it appears, so "12-34-FF" becomes "12-34-".
            pin = pin.Replace("F", "");
            // Dropping the dashes leaves "1234", the digit string that ProcessPin parses as a
            // decimal number.
            pin = pin.Replace("-", "");
            // Process returns nothing; the outcome exists only as the elevator command and the
            // journal entry made further down.
            ProcessPin(pin,kioskObjectId,kiosk);
        }
        private void ProcessPin(string pin, int kioskobjectId, BelreRenESKiosk kiosk)
        {
            // An empty string, which comes from an empty byte array or from one made only of 0xFF
            // bytes, ends processing with no journal entry and no elevator command.
            if(!String.IsNullOrEmpty(pin))
            {
                var pincode = pin;
                // Convert.ToInt32 reads the digits as decimal, so "0000" counts as zero and is
                // journaled as an unknown PIN before any cache is consulted.
                if (Convert.ToInt32(pincode) == 0)  //if pincode is 0: log pincode message -Unknown pincode
                {
                    // With a null kiosk, a zero PIN returns silently, because the unknown-PIN
                    // journal needs the kiosk.
                    if (kiosk != null )
                    {
                        JournalPinCodeMessageUnknownPinEntry(kiosk);
                    }
                    return;
                }
                
                // When the PIN cache is null, the method ends with no journal entry and no
                // elevator command.
                if (ManageCache.CredentialPinBasedCacheDictionary!=null )
                {
                    // The key is the parsed integer, so "0042" and "42" find the same credential.
                    if(ManageCache.CredentialPinBasedCacheDictionary.ContainsKey(Convert.ToInt32(pincode)))
                    {
                        // The PIN cache yields only the credential's object id; the credential
                        // itself must also be in CredentialCacheDictionary, or the PIN is
                        // journaled as unknown.
                        var CredentialObjectId = ManageCache.CredentialPinBasedCacheDictionary[Convert.ToInt32(pincode)];
                        if (ManageCache.CredentialCacheDictionary.ContainsKey(CredentialObjectId))
                        {
                            // A null entry in the credential cache is also journaled as an unknown
                            // PIN.
                            TkCredentialObject CredentialDSO = ManageCache.CredentialCacheDictionary[CredentialObjectId];
                            if (CredentialDSO != null)
                            {
                                Trace.WriteIf(ElleTia._elevatorTraceSwitchPinEntry.TraceInfo,"Found the Credential");
                                TkCredentialObject credentialObject = CredentialDSO;
                                if (credentialObject != null )
                                {
                                    // A person missing from PersonnelCacheDictionary ends
                                    // processing with no journal entry and no elevator command.
                                    if (ManageCache.PersonnelCacheDictionary.ContainsKey(credentialObject.PersonnelID))
                                    {
                                        var personnelDso = ManageCache.PersonnelCacheDictionary[credentialObject.PersonnelID]; //To get the Person Object related to Credential PIN Found ,this personnelObject will hold the PersonelClearence
                                        // Passing needs an existing, enabled person and an active
                                        // credential. A failure here with a non-null person goes
                                        // to the else-if below, which tells a disabled person
                                        // apart from an inactive credential.
                                        if (personnelDso != null && personnelDso.Disabled == false && credentialObject.Active == true)
                                        {
                                            // All five credential states must be clear. The
                                            // rejection branch below checks them in a fixed order
                                            // (expired, disabled, disabled by inactivity, lost,
                                            // stolen), so a credential that is both expired and
                                            // stolen is journaled as expired.
                                            if (credentialObject.IsExpired() == false && credentialObject.Disabled == false && credentialObject.Lost == false && credentialObject.Stolen == false && credentialObject.DisabledByInactivity == false)
                                            {
                                                // A person with no PcpairMapping entry ends
                                                // processing with no journal entry and no elevator
                                                // command.
                                                if (ManageCache.PcpairMapping.ContainsKey(personnelDso.ObjectID))
                                                {
                                                    // The mapping holds clearance ids, which are
                                                    // compared below with each kiosk clearance's
                                                    // ClearanceObjectID; an empty or null list is
                                                    // rejected with type Clearance.
                                                    var personnelClearances = ManageCache.PcpairMapping[personnelDso.ObjectID];   //Personnel Clearance
                                                    if (personnelClearances != null && personnelClearances.Any()) //if personnel ClearanceCollection is having any clearances item.
                                                    {
                                                        // The kiosk's clearance maps come as an array that
                                                        // is later handed unchanged to ProcessPinEntry, so
                                                        // its order has to match the flags built from it.
                                                        var kioskclearances4KioskID = DecClearanceMap.FindDecClearanceCollection4MCache(kioskobjectId); //To get the KioskClearances 
                                                        if (kioskclearances4KioskID != null)
                                                        {
                                                            //commonclearances= pcpairmapping  to find the clearances of the personnels which are having in kioskclearances
                                                            var commonclearances = kioskclearances4KioskID.Select(i => personnelClearances.Any(j => {
                                                                // For each kiosk clearance i, the inner Any scans
                                                                // the person's clearance ids j. The Select yields
                                                                // one flag per kiosk clearance, in array order.
                                                                // Example: kiosk clearances with ids 7 and 9 and a
                                                                // person holding {9} give [false, true].
                                                                int clearanceid = j;
                                                                
                                                                // An entry that does not convert to
                                                                // TKDecClearanceMapObject counts as no match for
                                                                // every clearance the person holds.
                                                                TKDecClearanceMapObject kioskClearance =  i.ToDataServiceObject() as TKDecClearanceMapObject;
                                                                if (kioskClearance == null)
                                                                {
                                                                    return false;
                                                                }
                                                                return clearanceid == kioskClearance.ClearanceObjectID;
                                                            })).ToList();
                                                            if(commonclearances.Any())
                                                            {
                                                                Trace.WriteIf(ElleTia._elevatorTraceSwitchPinEntry.TraceInfo, "Found Common Clearances- Card Admit");
                                                                // Both the flags and the kiosk array are passed, so
                                                                // ProcessPinEntry can pair flag i with kiosk
                                                                // clearance i to find its schedule.
                                                                ProcessPinEntry(commonclearances, kioskclearances4KioskID, kiosk, personnelDso);     //Card Admitted
                                                            }
                                                            else
                                                            {
                                                                //Clearance not matched - Card Rejected
                                                                CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //DecClearanceMap is null - Card Rejected
                                                            CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //PersonalClearance is not Found - Card Rejected
                                                        CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                //Card is expired - Card Rejected
                                                if(credentialObject.IsExpired())
                                                {
                                                    // JournalPinCodeMessage turns type Credential with
                                                    // reason Expired into the CredentialExpired reject
                                                    // code.
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired);
                                                }
                                                //Card is disabled - Card Rejected
                                                else if(credentialObject.Disabled)
                                                {
                                                    // Type Credential with reason Disabled is journaled
                                                    // with the CredentialDisabled reject code.
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled);
                                                }
                                                else if(credentialObject.DisabledByInactivity)
                                                {
                                                    // JournalPinCodeMessage sends this reason to
                                                    // ElleTia.Instance rather than through
                                                    // JournalCardRejectedMessage.
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity);
                                                }
                                                //Card is Lost - Card Rejected
                                                else if(credentialObject.Lost)
                                                {
                                                    // Type Credential with reason Lost is journaled with
                                                    // the CredentialLost reject code.
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost);
                                                }
                                                //Card is stolen - Card Rejected
                                                else if(credentialObject.Stolen)
                                                {
                                                    // Type Credential with reason Stolen is journaled
                                                    // with the CredentialStolen reject code.
                                                    CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen);
                                                }
                                            }
                                        }
                                        else if(personnelDso != null)
                                        { 
                                            // JournalPinCodeMessage has no case that yields
                                            // CardholderDeactivated. This branch therefore sends
                                            // the deny command under the same conditions as
                                            // CardRejected and calls JournalCardRejectedMessage
                                            // itself.
                                            if (personnelDso.Disabled == true)
                                            {
                                                ElevatorSystem ESs = null; //to fetch the BelreRenESs object corresponding to kiosk's ElevatorGUID.
                                                ESs = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);

                                                if (ESs != null && ESs.Enabled && kiosk.CommunicationStatus == CommunicationStateEnum.Connected)
                                                {
                                                    // The person's ObjectID is cast to uint for the
                                                    // command, and the current UTC ticks go with it as
                                                    // its timestamp.
                                                    ESs.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.KioskIndex, kiosk.ObjectID, kiosk.DefaultLandingMatrixID, JournalLogMessageTypes.ElevatorSystemLandingMatrixDeny, 0x01, System.DateTime.UtcNow.Ticks);     
                                                }
                                                // The journal entry is written even when the command
                                                // above was not sent.
                                                JournalCardRejectedMessage(kiosk.ObjectKey, kiosk.Name, personnelDso.ObjectKey, personnelDso.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CardholderDeactivated);
                                            }
                                            else
                                            {
                                                // Reached when the person is enabled but the
                                                // credential's Active flag is false; reason None
                                                // falls to the default case in JournalPinCodeMessage
                                                // and is journaled as InvalidCredential.
                                                CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                            }
                                        }
                                    }
                                }
                                else if(kiosk != null)
                                {
                                    JournalPinCodeMessageUnknownPinEntry(kiosk);
                                }

                            }
                            else if (kiosk != null)
                            {
                            //credential not found
                            JournalPinCodeMessageUnknownPinEntry(kiosk);
                            }
                        }
                        else if (kiosk != null)
                        {
                            // The credential id from the PIN cache has no entry in
                            // CredentialCacheDictionary, so the PIN is treated as unknown.
                            JournalPinCodeMessageUnknownPinEntry(kiosk);
                        }

                    }
                    else
                    {
                        if (kiosk != null)
                        {
                            // No credential is registered for this PIN; with a null kiosk nothing
                            // is journaled.
                            JournalPinCodeMessageUnknownPinEntry(kiosk);
                        }
                    }
                }
                
            }
        }
        /// <summary>
        /// Common rejection path for a known person: it sends the deny command when possible, then
        /// journals through JournalPinCodeMessage with the given type and reason.
        /// </summary>
        private void CardRejected(BelreRenESKiosk kiosk, TkPersonnelObject personnelDso, CommonEnum.JournalPersonnelRejectedMessageType msgtype, CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            ElevatorSystem ESs = null;    //to fetch the BelreRenESs object corresponding to kiosk's ElevatorGUID.
            // The elevator system is looked up on every call by the kiosk's ElevatorGUID, not held
            // by this class.
            ESs = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);
            // A missing or disabled elevator system, or a kiosk that is not connected, skips only
            // the command, not the journal entry.
            if (ESs != null && ESs.Enabled && kiosk.CommunicationStatus == CommunicationStateEnum.Connected)
            {
                // Deny is always sent with 0x01 here, while the admit path in ProcessPinEntry
                // pairs Allow with 0x00.
                ESs.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.KioskIndex, kiosk.ObjectID, kiosk.DefaultLandingMatrixID, JournalLogMessageTypes.ElevatorSystemLandingMatrixDeny, 0x01, System.DateTime.UtcNow.Ticks);   
            }
            JournalPinCodeMessage(personnelDso, false, kiosk, msgtype, msgreason);
        }

        // To handle the CardAdmitted
        private void ProcessPinEntry(List<bool> commonClearances, CoreDSO[] kioskClearancesCollections, BelreRenESKiosk kiosk, TkPersonnelObject personnelDso)
        {
            // An empty kiosk clearance array ends processing with no journal entry and no elevator
            // command.
            if (kioskClearancesCollections.Any())
            {
                // scheduleOK turns true at the first matched clearance whose schedule is active.
                // allClearancesAreActive turns false when a matched clearance before it has no
                // usable schedule, and it later picks the Schedule or Clearance reject type.
                var scheduleOK = false;
                var allClearancesAreActive = true;
                // Example: flags [false, true, true], where index 1 has an inactive schedule and
                // index 2 an active one. Index 1 sets allClearancesAreActive to false, and index 2
                // sets scheduleOK and stops the loop, so the card is admitted.
                for (int i = 0; i < commonClearances.Count; i++)
                {
                    if (commonClearances[i])
                    {
                        // Indexes the kiosk array with the same i as the flag, which holds only
                        // because the flags were built from this array in order.
                        var clearancemap = kioskClearancesCollections[i].ToDataServiceObject() as TKDecClearanceMapObject;
                        if (clearancemap != null)
                        {
                            // A schedule that is not found, or that is found but not active, does
                            // not admit.
                            var schedule = SchedulesObject.FindScheduleObject(clearancemap.ScheduleID);
                            if ((schedule != null) && (schedule.Active))
                            {
                                scheduleOK = true;

                                // Later flags are not examined once a usable schedule is found.
                                break;                          //Break in the first case itself.
                        }

                        }
                        // Reached for a matched flag whose clearance map did not convert or whose
                        // schedule is missing or inactive.
                        allClearancesAreActive = false;
                        continue;
                    }
                }
                
                if (scheduleOK)
                {

                    ElevatorSystem ESs = null;      //to fetch the BelreRenESs object corresponding to kiosk's ElevatorGUID.
                    ESs = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);

                    if (ESs != null && ESs.Enabled && kiosk.CommunicationStatus == CommunicationStateEnum.Connected)
                    {
                        // Allow is sent with 0x00, the counterpart of the 0x01 used with Deny.
                        ESs.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.KioskIndex, kiosk.ObjectID, kiosk.DefaultLandingMatrixID, JournalLogMessageTypes.ElevatorSystemLandingMatrixAllow, 0x00, System.DateTime.UtcNow.Ticks);      
                    }
                    // Type Admitted reaches the default case of JournalPinCodeMessage and is
                    // journaled as a card admit with code Successful.
                    JournalPinCodeMessage(personnelDso, true, kiosk, BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.CommonEnum.JournalPersonnelRejectedMessageType.Admitted, BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                    
                }
                else
                {
                    Trace.WriteIf(ElleTia._elevatorTraceSwitchPinEntry.TraceInfo, "Card Rejected");
                    ElevatorSystem ESs = null;  //to fetch the BelreRenESs object corresponding to kiosk's ElevatorGUID.
                    ESs = BelreRenServerBusinessLogic.GetESByElevatorGUID(kiosk.ElevatorGUID);
                    if (ESs != null && ESs.Enabled && kiosk.CommunicationStatus == CommunicationStateEnum.Connected)
                    {
                        ESs.ProcessLandingMatrix((uint)personnelDso.ObjectID, kiosk.KioskIndex, kiosk.ObjectID, kiosk.DefaultLandingMatrixID, JournalLogMessageTypes.ElevatorSystemLandingMatrixDeny, 0x01, System.DateTime.UtcNow.Ticks);    
                    }
                    // If no flag was true, allClearancesAreActive is still true and the type is
                    // Clearance; otherwise it is Schedule. Both end up with the reject code
                    // CardholderClearanceNotApplicableAtThisSite.
                    JournalPinCodeMessage(personnelDso, false, kiosk, allClearancesAreActive ? CommonEnum.JournalPersonnelRejectedMessageType.Clearance : CommonEnum.JournalPersonnelRejectedMessageType.Schedule , BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities.CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                }
            }
        }

        /// <summary>
        /// To Journal PIN CODE Event
        /// </summary>
        /// <param name="primaryObject">Cardholder Personnel Object</param>
        /// <param name="admitted">Is Admitted,Reject or False</param>
        /// <param name="secondaryObject">BelreRenESKiosk </param>
        /// <param name="msgtype"> Message Type ie Admitted/Clearance/Schedule/Credential</param>
        /// <param name="msgreason">Message Reason</param>
        public void JournalPinCodeMessage(TkPersonnelObject primaryObject, bool admitted, BelreRenESKiosk secondaryObject , CommonEnum.JournalPersonnelRejectedMessageType msgtype ,CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            // Any exception from building or sending the journal entry is caught below, so callers
            // never see it.
            try
            {
                // The type picks admit or reject, and only type Credential also looks at the
                // reason.
                switch (msgtype)
                {
                    case CommonEnum.JournalPersonnelRejectedMessageType.Clearance:
                        // A person with no clearance matching the kiosk is journaled as
                        // CardholderClearanceNotApplicableAtThisSite.
                        JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CardholderClearanceNotApplicableAtThisSite);
                        break;
                    case CommonEnum.JournalPersonnelRejectedMessageType.Credential:
                        switch (msgreason)
                        {
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CredentialDisabled);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity:
                                // This reason is passed to ElleTia.Instance instead of being
                                // journaled here.
                                ElleTia.Instance.PinCodeMessageRejectedCredentialDisabledByInactivity(primaryObject, secondaryObject);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CredentialExpired);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CredentialLost);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CredentialStolen);
                                break;
                            // Reason None, used for an inactive credential, lands here as
                            // InvalidCredential.
                            default:
                                JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.InvalidCredential);
                                break;
                        }
                        
                        break;
                    case CommonEnum.JournalPersonnelRejectedMessageType.Schedule:
                        // Schedule failures share the Clearance reject code, so the journal does
                        // not tell them apart.
                        JournalCardRejectedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardRejectCode.CardholderClearanceNotApplicableAtThisSite);
                        break;
                    // Admitted, and any other type value not listed above, is journaled as a
                    // successful admit.
                    default:
                        JournalCardAdmittedMessage(secondaryObject.ObjectKey, secondaryObject.Name, primaryObject.ObjectKey, primaryObject.Name, System.DateTime.UtcNow, JournalLogCardAdmitCode.Successful);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, and only when the pin-entry switch has
                // TraceError enabled.
                System.Diagnostics.Trace.WriteLineIf(ElleTia._elevatorTraceSwitchPinEntry.TraceError, ex.Message);
            }
        }
        /// <summary>
        /// To Journal Unknow Pin Entry Event
        /// </summary>
        /// <param name="primaryDsoObject">BelreRenESKiosk Object for which Journaling will be created</param>

        public void JournalPinCodeMessageUnknownPinEntry(object primaryDsoObject )
        {
            try
            {
                // Anything that is not a BelreRenESKiosk is ignored, with no elevator command
                // and no journal entry.
                var kioskObject = primaryDsoObject as BelreRenESKiosk;
                if (kioskObject != null)
                {
                    ElevatorSystem ESs = null;
                    ESs = BelreRenServerBusinessLogic.GetESByElevatorGUID(kioskObject.ElevatorGUID);
                    if (ESs != null && ESs.Enabled && kioskObject.CommunicationStatus == CommunicationStateEnum.Connected)
                    {
                        // No cardholder is known for an unknown PIN, so 0 is passed where other
                        // paths pass the person's ObjectID.
                        ESs.ProcessLandingMatrix( 0X00, kioskObject.KioskIndex, kioskObject.ObjectID, kioskObject.DefaultLandingMatrixID, JournalLogMessageTypes.ElevatorSystemLandingMatrixDeny, 0x01, System.DateTime.UtcNow.Ticks);    
                    }
                    // The original argument is passed on, and the unknown-PIN journal entry is
                    // made by ElleTia.Instance.
                    ElleTia.Instance.PinCodeMessageUnknownPinEntry(primaryDsoObject);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLineIf(ElleTia._elevatorTraceSwitchPinEntry.TraceError, ex.Message);
            }
        }

        /// <summary>
        /// Builds and sends a CardAdmitted journal entry with the kiosk as the secondary object and
        /// the person as the primary object.
        /// </summary>
        public void JournalCardAdmittedMessage(ObjectKey secondaryObjectKey, string secondaryObjectName, ObjectKey primaryObjectKey, string primaryObjectName, DateTime messageDateTime, JournalLogCardAdmitCode admitCode)
        {
            // Callers in this class pass DateTime.UtcNow, and ToUniversalTime leaves a value of
            // Utc kind unchanged, so MessageUTC equals MessageDateTime, while ServerDateTime holds
            // local server time.
            var log = new Journaling(typeof(CardAdmitted))
            {
                MessageUTC = messageDateTime.ToUniversalTime(),
                MessageDateTime = messageDateTime,
                ServerUTC = DateTime.UtcNow,
                ServerDateTime = DateTime.Now,
                SecondaryObjectKey = secondaryObjectKey,
                SecondaryObjectName = secondaryObjectName,
                PrimaryObjectKey = primaryObjectKey,
                PrimaryObjectName = primaryObjectName,
            };
            // The first code marks the entry as the CardAdmit state, with both its name and its
            // integer value.
            log.SetMessageCode(
                JournalXmlTagObjectChangedState.Description.ToString(),
                JournalLogStateCode.CardAdmit.ToString(),
                (int)JournalLogStateCode.CardAdmit);
            // The second code carries the admit code's name and its number from
            // GetCardAdmitFormat, which is 0 when the name is not mapped.
            log.SetMessageCode("AdmitCode", admitCode.ToString(), this.GetCardAdmitFormat(admitCode.ToString()));
            // Send reports failure through the returned ServerResult rather than by throwing.
            ServerResult result = log.Send();
            if (result != null && result.Exception != null)
            {
                // A send failure is traced without checking any switch and is not passed on to the
                // caller.
                Trace.WriteLine("JournalCardAdmittedMessage got exception as " + result.Exception.Message);
            }
        }


        /// <summary>
        /// To Journal Card Rejected Event
        /// </summary>
        /// <param name="secondaryObjectKey">SolritroKrruspESKiosk Object Key</param>
        /// <param name="secondaryObjectName">SolritroKrruspESKiosk Object name</param>
        /// <param name="primaryObjectKey">Cardholder Personnal Object Key</param>
        /// <param name="primaryObjectName">Cardholder Personnal Object Name</param>
        /// <param name="messageDateTime">Message Date Time</param>
        /// <param name="rejectCode">Reject code to journal</param>
        public void JournalCardRejectedMessage(ObjectKey secondaryObjectKey, string secondaryObjectName, ObjectKey primaryObjectKey, string primaryObjectName, DateTime messageDateTime, JournalLogCardRejectCode rejectCode)
        {
            // Same layout as JournalCardAdmittedMessage, but for a CardRejected entry with a
            // reject code.
            var log = new Journaling(typeof(CardRejected))
            {
                MessageUTC = messageDateTime.ToUniversalTime(),
                MessageDateTime = messageDateTime,
                ServerUTC = DateTime.UtcNow,
                ServerDateTime = DateTime.Now,
                SecondaryObjectKey = secondaryObjectKey,
                SecondaryObjectName = secondaryObjectName,
                PrimaryObjectKey = primaryObjectKey,
                PrimaryObjectName = primaryObjectName,
            };

            // The first code marks the entry as the CardReject state.
            log.SetMessageCode(
                JournalXmlTagObjectChangedState.Description.ToString(),
                JournalLogStateCode.CardReject.ToString(),
                (int)JournalLogStateCode.CardReject);
            // The reject code's name is looked up by GetCardRejectFormat, and a name with no
            // mapping is sent with 0.
            log.SetMessageCode("RejectCode", rejectCode.ToString(), this.GetCardRejectFormat(rejectCode.ToString()));
            ServerResult result = log.Send();
            if (result != null && result.Exception != null)
            {
                // A failed send is only traced, so the rejection is not journaled and the caller
                // is not told.
                Trace.WriteLine("JournalCardRejectedMessage got exception as " + result.Exception.Message);
            }
        }

        #region PRIVATE METHODS
        /// <summary>
        /// Looks up the admit code's enum name (for example "Successful") in
        /// ElleTia.Instance.JournallogAdmitCodeMap and returns 0 when the name is absent.
        /// </summary>
        private int GetCardAdmitFormat(string code)
        {
            if (ElleTia.Instance.JournallogAdmitCodeMap.ContainsKey(code))
                return ElleTia.Instance.JournallogAdmitCodeMap[code];
            else
                return 0;
        }
        /// <summary>
        /// Same lookup for reject code names in JournallogRejectCodeMap, returning 0 when the name
        /// is absent.
        /// </summary>
        private int GetCardRejectFormat(string code)
        {
            if (ElleTia.Instance.JournallogRejectCodeMap.ContainsKey(code))
                return ElleTia.Instance.JournallogRejectCodeMap[code];
            else
                return 0;
        }
        #endregion
    }
}
