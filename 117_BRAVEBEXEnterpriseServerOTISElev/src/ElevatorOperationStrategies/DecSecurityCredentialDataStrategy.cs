/*
 * Decides whether a card credential sent by a kiosk may use the elevator, then reports the outcome
 * to the elevator driver's landing matrix and writes an admit or reject journal entry.
 * ProcessElevatorOperation parses the packet, with the encrypted or plain parser chosen by the
 * heartbeat configuration, and rebuilds the kiosk address from the sender's IP and the parsed
 * subnet and id. ProcessDecCardOperation then walks the checks in order: credential match,
 * personnel, personnel and credential state, clearances and schedules. GetCredential and FormChuid
 * turn the raw card bits into a CHUID text used as the key into the cached credentials. Every
 * decision path ends in ElevatorDriver.Instance.ProcessLandingMatrix and a journal call, and all
 * lookups read the shared ManageCache dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationInterface;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.LogMessageFormats;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using OTISElevatorProtocolMessages.Messages;
using System.Globalization;
using JournalLogCardAdmitCode = LanneDex.NextGen.Common.LogMessageFormats.CardAdmittedFormat.JournalLogCardAdmitCode;
using JournalLogCardRejectCode = LanneDex.NextGen.Common.LogMessageFormats.CardRejectedFormat.JournalLogCardRejectCode;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.ElevatorOperationStrategies
{
    /// <summary>
    /// This class handles the Secured Credential Data Request received from the Kiosk
    /// This class handles the actions for the messagetype DecSecurityCredentialData and fetches the card data from the packet and matches it with the card on server
    /// and processes the landing matrix and journals the card as admitted or rejected.
    /// </summary>
    internal class DecSecurityCredentialDataStrategy : ElevatorOperationStrategy
    {
        /// <summary>
        /// counter to number of messages processed.
        /// </summary>
        private static int cardSwipeMsgCounter = 1;

        /// <summary>
        /// This method Processes the Secured Credential Data Request received from the Kiosk. This method gets called by CommandInvoker class for the elevator operation.
        /// </summary>
        /// <param name="packet">The packet contains the CardData.</param>
        /// <param name="arg">The arg contains the IP Address of the Dec.</param>
        [ElevatorOperationType(typeof(DecSecurityCredentialData))]
        public override void ProcessElevatorOperation(byte[] packet, object arg)
        {
            // A single try covers the whole packet, so a failure anywhere in parsing, address
            // building, the kiosk lookup or the card checks ends only this message; the exception
            // is traced and is not rethrown to the caller.
            try
            {
                // The argument is used only as text: its ToString result is parsed as an IP
                // address below, so a value whose text is not an address makes IPAddress.Parse
                // throw, and the outer catch handles it.
                var ipAddress = arg;
                var logForIpMsg = "Pin Code message received from IP:" + ipAddress;
                Trace.WriteLineIf(Diagnostics.Traceverbose, logForIpMsg);

                // The bytes are joined as decimal numbers, each preceded by a dash, and the text
                // is used only for tracing. For example, the bytes {10, 255} give "-10-255".
                var hexCredentialdata = packet.Aggregate($"", (current, b) => current + "-" + b);

                Trace.WriteLineIf(Diagnostics.Traceverbose, "Credential byte array Data received is" + hexCredentialdata);
                // A fresh parser object is created for each packet, so nothing parsed from earlier
                // packets carries over.
                var decCardData = new DecSecurityCredentialData();

                // The offset object is passed by reference to whichever parse method runs below;
                // its value after the call is not read in this method.
                var offset = new object();

                // The heartbeat configuration decides how the packet body is decoded. When no
                // configuration object is found, encryption stays false and the plain parser is
                // used.
                var getIcdConfigObject = OTISICDheartbeatConfigObject.FindICDHeartBeatConfigValues();

                var encryption = false;
                if (getIcdConfigObject != null)
                {
                    encryption = getIcdConfigObject.Encryption;

                }

                // The encrypted and plain parsers are expected to return the same keys, because
                // everything after this line reads only the dictionary, through decSubnet, decId,
                // CredentialData and CardDataLength.
                Dictionary<string, object> dictionary = encryption == true ? decCardData.ParseEncryptionData(packet, ref offset) : decCardData.ParseData(packet, ref offset);

                // A null or empty result ends processing quietly: no journal entry is written and
                // the landing matrix is not told.
                if (dictionary != null && dictionary.Count > 0)
                {
                    // Both decSubnet and decId must be present. If either is missing, the packet
                    // is dropped with no rejection recorded.
                    if (dictionary.ContainsKey("decSubnet"))
                    {
                        var decSubnet = dictionary["decSubnet"];
                        if (dictionary.ContainsKey("decId"))
                        {
                            var decId = dictionary["decId"];
                            var decIpaddress = ipAddress.ToString();
                            // IPAddress.Parse accepts IPv4 or IPv6 text, and GetAddressBytes
                            // returns 4 or 16 bytes. Only the first two bytes are used below.
                            var sIPAddressArr = IPAddress.Parse(decIpaddress).GetAddressBytes();
                            if (sIPAddressArr.Length < 2)
                            {
                                Trace.WriteLineIf(Diagnostics.Traceverbose, "Couldn't generate right IP of DEC");
                            }

                            var addressGenarated = string.Format("{0}.{1}.{2}.{3}", sIPAddressArr[0], sIPAddressArr[1], decSubnet, decId);

                            // The kiosk is looked up by the generated address, not by the sender's
                            // address. When no kiosk matches, the card is neither admitted nor
                            // rejected and nothing is journaled.
                            var getKioskObject = KioskObject.FindKioskObjectByIPAddress(addressGenarated);
                            var strForDecId = "DEC SecurityCredential Data i.e. 0x40 received for Dec IP:" + addressGenarated;
                            Trace.WriteLineIf(Diagnostics.Traceverbose, strForDecId);
                            if (getKioskObject != null)
                            {
                                // The generated address goes along with the kiosk because it is
                                // later used to find the kiosk's clearance collection.
                                ProcessDecCardOperation(dictionary, addressGenarated, getKioskObject);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception's InnerException is written to the trace; the message is
                // otherwise discarded.
                Trace.WriteIf(Diagnostics.Traceverbose, "Error Occured while ProcessElevatorOperation- For Pin Code message Received and exception is " + ex.InnerException);
            }
        }

        /// <summary>
        /// This method actually checks the card validity from the Card Data.
        /// </summary>
        /// <param name="decCardDataCollection">This contains the pairs of the CardData values</param>
        /// <param name="decIpAddress">This is the Kiosk Ip Address</param>
        /// <param name="kiosk">This is the Kiosk Object</param>
        private void ProcessDecCardOperation(Dictionary<string, object> decCardDataCollection, string decIpAddress, OTISESDOP kiosk)
        {
            // The finally block below bumps the shared counter on every call, including the early
            // returns inside this try and calls where no credential data is present.
            try
            {
                // Without a CredentialData entry nothing is decided or journaled. The message
                // counter still advances.
                if (decCardDataCollection.ContainsKey("CredentialData"))
                {
                    string cardDatastr = decCardDataCollection["CredentialData"].ToString();
                    // CardDataLength is a length in bits and limits how much of the expanded hex
                    // string is used. If the key is missing, the indexer throws, and the catch
                    // below ends processing without a journal entry.
                    int cardDataLength = Convert.ToInt32(decCardDataCollection["CardDataLength"]);
                    Trace.WriteIf(Diagnostics.Traceverbose, "Card Data Length # " + cardDataLength + " bits");

                    Trace.WriteIf(Diagnostics.Traceverbose, "Hex Credential Data received is  --> " + cardDatastr.Replace("-", ""));
                    // Dashes are removed because GetCredential reads every remaining character as
                    // one hex digit. For example, "A3-0F" becomes "A30F".
                    object getCredential = GetCredential(kiosk.GUID, cardDatastr.Replace("-", ""), cardDataLength);
                    Trace.WriteIf(Diagnostics.Traceverbose, "Found Credential # " + DateTime.Now.Ticks);
                    // GetCredential returns either the cached credential or string.Empty, so a
                    // failed match still passes this null test.
                    if (getCredential != null)
                    {
                        Trace.WriteIf(Diagnostics.Traceverbose, "Found the Credential");
                        // When no credential matched, GetCredential's string.Empty result makes
                        // this cast yield null, and the else branch at 272 journals the card as
                        // unknown with its raw hex data.
                        var credentialObject = getCredential as OtisCredentialObject;

                        if (credentialObject != null)
                        {
                            Trace.WriteLineIf(Diagnostics.Traceverbose, "Found Credential in cache card number" + credentialObject.CardNumber);
                            // Personnel are found through the credential's PersonnelID. If there
                            // is no entry, the card is rejected with personnel id 0 and journaled
                            // as unknown.
                            if (ManageCache.PersonnelCacheDictionary.ContainsKey(credentialObject.PersonnelID))
                            {
                                var personnel = ManageCache.PersonnelCacheDictionary[credentialObject.PersonnelID];
                                // A cached entry that is null ends processing here: no landing
                                // matrix call and no journal entry are made.
                                if (personnel != null)
                                {
                                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Found Personnel in cache with name" + personnel.Name);
                                    var personnelDso = personnel;

                                    // Admission needs both an enabled person and an active
                                    // credential. A disabled person is handled at 234 even if the
                                    // credential is also inactive; an enabled person whose
                                    // credential is inactive reaches 252.
                                    if (!personnelDso.Disabled && credentialObject.Active)
                                    {
                                        // All five credential state flags must be clear to go on
                                        // to the clearance checks. The else branch reports only
                                        // the first failing state, in its own order.
                                        if (!credentialObject.IsExpired() && !credentialObject.Disabled && !credentialObject.Lost && !credentialObject.Stolen && !credentialObject.DisabledByInactivity)
                                        {
                                            // The clearance mapping is keyed by the personnel
                                            // ObjectID, not by the PersonnelID taken from the
                                            // credential.
                                            if (ManageCache.PcpairMapping.ContainsKey(personnelDso.ObjectID))
                                            {
                                                Trace.WriteLineIf(Diagnostics.Traceverbose, "Found mapped PC pair collection in cache for personnel" + personnel.Name);

                                                var personnelClearancesCollection = ManageCache.PcpairMapping[personnelDso.ObjectID];
                                                // A null or empty clearance list for the person is a
                                                // clearance rejection, handled by the else at 179.
                                                if (personnelClearancesCollection != null && personnelClearancesCollection.Any())
                                                {
                                                    Trace.WriteLineIf(Diagnostics.Traceverbose, "Found list of PC pair in cache for personnel" + personnel.Name);
                                                    // The kiosk's clearance entries are found by the
                                                    // generated kiosk address passed in from
                                                    // ProcessElevatorOperation.
                                                    var kioskClearancesCollections = DecClearanceMap.FindDecClearanceCollection4MCache(decIpAddress);
                                                    // When the kiosk has no clearance collection at all,
                                                    // the card is rejected as a clearance failure at
                                                    // 173.
                                                    if (kioskClearancesCollections != null)
                                                    {
                                                        // The result holds one flag per kiosk clearance
                                                        // entry, in the same order. A flag is true where the
                                                        // person's list contains that entry's
                                                        // ClearanceObjectID. An entry that does not convert
                                                        // to a clearance map object compares against null
                                                        // and gives false. ProcessDecSecuritydata relies on
                                                        // this index-for-index alignment.
                                                        var commonClearances = kioskClearancesCollections.Select(i => personnelClearancesCollection.Any(j => j == (i.ToDataServiceObject() as OtisDecClearanceMapObject)?.ClearanceObjectID)).ToList();

                                                        if (commonClearances.Any())
                                                        {
                                                            Trace.WriteIf(Diagnostics.Traceverbose, "Found Common Clearances- Card Admit");
                                                            // Admission is not final here.
                                                            // ProcessDecSecuritydata still requires an active
                                                            // schedule on one of the shared clearances, and it
                                                            // does its own landing matrix call and journaling.
                                                            this.ProcessDecSecuritydata(commonClearances, kioskClearancesCollections, kiosk, personnelDso);
                                                            return;
                                                        }
                                                        else
                                                        {
                                                            // Each clearance rejection passes None as the
                                                            // reason. JournalPinCodeMessage ignores the reason
                                                            // for the Clearance type and writes
                                                            // JournalRejectPersInvalidClearance.
                                                            this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                            return;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                        return;
                                                    }
                                                }
                                                else
                                                {
                                                    this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                Trace.WriteLineIf(Diagnostics.Traceverbose, "Personnel is not found in PCPair cache with name" + personnel.Name);
                                                // The person has no clearance mapping at all. This
                                                // is treated the same as having no clearance in
                                                // common with the kiosk.
                                                this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Clearance, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // The checks run in a fixed priority order: Expired,
                                            // Disabled, DisabledByInactivity, Lost, then Stolen. A
                                            // credential that is both expired and lost is reported
                                            // as Expired.
                                            if (credentialObject.IsExpired())
                                            {
                                                this.CardRejected(
                                                kiosk,
                                                personnelDso,
                                                CommonEnum.JournalPersonnelRejectedMessageType.Credential,
                                                CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired);
                                            }
                                            else if (credentialObject.Disabled)
                                            {
                                                this.CardRejected(
                                                kiosk,
                                                personnelDso,
                                                CommonEnum.JournalPersonnelRejectedMessageType.Credential,
                                                CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled);
                                            }
                                            else if (credentialObject.DisabledByInactivity)
                                            {
                                                this.CardRejected(
                                                kiosk,
                                                personnelDso,
                                                CommonEnum.JournalPersonnelRejectedMessageType.Credential,
                                                CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity);
                                            }
                                            else if (credentialObject.Lost)
                                            {
                                                this.CardRejected(
                                                kiosk,
                                                personnelDso,
                                                CommonEnum.JournalPersonnelRejectedMessageType.Credential,
                                                CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost);
                                            }
                                            else if (credentialObject.Stolen)
                                            {
                                                this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen);
                                            }

                                            // Each flag tested at 144 has a branch in the chain
                                            // above, so exactly one rejection is journaled before
                                            // this return.
                                            return;
                                        }
                                    }
                                    else if (personnelDso.Disabled)
                                    {
                                        // A disabled person is rejected without going through
                                        // CardRejected, so the journal call below writes
                                        // JournalRejectPersonnelDisabled directly, not through the
                                        // JournalPinCodeMessage mapping.
                                        ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                                    (uint)personnelDso.ObjectID,
                                                                                    kiosk.ElevatorObjectID,
                                                                                    kiosk.KioskIndex,
                                                                                    kiosk.ObjectID,
                                                                                    JournalLogMessageTypes.CardRejected,
                                                                                    DateTime.Now.Ticks);
                                        // Only the journal timestamp is taken as UTC. The landing
                                        // matrix call above is given local ticks from
                                        // DateTime.Now.
                                        this.JournalCardRejectedMessage(
                                                                        kiosk.ObjectKey,
                                                                        kiosk.Name,
                                                                        personnelDso.ObjectKey,
                                                                        personnelDso.Name,
                                                                        DateTime.UtcNow,
                                                                        JournalLogCardRejectCode.JournalRejectPersonnelDisabled);
                                        return;
                                    }
                                    else
                                    {
                                        // Only an inactive credential on an enabled person reaches
                                        // here. Credential with reason None falls to the default
                                        // case in JournalPinCodeMessage and is journaled as
                                        // JournalRejectCredentialIsNotAssigned.
                                        this.CardRejected(kiosk, personnelDso, CommonEnum.JournalPersonnelRejectedMessageType.Credential, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                                        return;
                                    }
                                }
                            }
                            else
                            {
                                // Personnel id 0 is passed because no person could be linked to
                                // the credential.
                                ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                            0,
                                                                            kiosk.ElevatorObjectID,
                                                                            kiosk.KioskIndex,
                                                                            kiosk.ObjectID,
                                                                            JournalLogMessageTypes.CardRejected,
                                                                            DateTime.Now.Ticks);

                                // The unknown-card journal carries the raw hex card data, with
                                // dashes removed, in place of a person, and always uses the
                                // invalid-format reject code.
                                ElevatorDriver.Instance.JournalCardRejectedMessageUnknown(cardDatastr.Replace("-", ""), kiosk.ObjectKey, kiosk.Name, JournalLogCardRejectCode.JournalRejectInvalidFormat);
                            }
                        }
                        else
                        {                            
                            // This path covers a card that matched no credential. GetCredential
                            // returned string.Empty, so the cast above gave null.
                            ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                        0,
                                                                        kiosk.ElevatorObjectID,
                                                                        kiosk.KioskIndex,
                                                                        kiosk.ObjectID,
                                                                        JournalLogMessageTypes.CardRejected,
                                                                        DateTime.Now.Ticks);

                            ElevatorDriver.Instance.JournalCardRejectedMessageUnknown(cardDatastr.Replace("-", ""), kiosk.ObjectKey, kiosk.Name, JournalLogCardRejectCode.JournalRejectInvalidFormat);
                        }
                    }
                    else
                    {
                        // This path runs only when GetCredential yields null, and it records the
                        // same unknown-card rejection as the branch at 272.
                        ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                    0,
                                                                    kiosk.ElevatorObjectID,
                                                                    kiosk.KioskIndex,
                                                                    kiosk.ObjectID,
                                                                    JournalLogMessageTypes.CardRejected,
                                                                    DateTime.Now.Ticks);

                        ElevatorDriver.Instance.JournalCardRejectedMessageUnknown(cardDatastr.Replace("-", ""), kiosk.ObjectKey, kiosk.Name, JournalLogCardRejectCode.JournalRejectInvalidFormat);
                    }
                }
            }
            catch (Exception)
            {
                // The exception is swallowed with only a fixed trace line, so the kiosk gets no
                // landing matrix update for a message that fails partway.
                Trace.WriteIf(Diagnostics.Traceverbose, "Error Occured while ProcessDecCardOperation- For Card Swipe message Received");
            }
            finally
            {
                // The counter is static, so it counts messages across all instances of this
                // strategy, not per kiosk.
                Trace.WriteIf(Diagnostics.Traceverbose, "Message Processed Counter @#" + cardSwipeMsgCounter);
                cardSwipeMsgCounter++;
            }
        }

        /// <summary>
        /// Processes The message when Personnel has card rejected because of some reason.
        /// </summary>
        /// <param name="kiosk">The kiosk object</param>
        /// <param name="personnelDso">The personnel object</param>
        /// <param name="msgtype">To specify for what reason the personnel card is being rejected</param>
        /// <param name="msgreason">To specify for what Sub-reason the personnel card is being rejected</param>
        private void CardRejected(OTISESDOP kiosk, OtisPersonnelObject personnelDso, CommonEnum.JournalPersonnelRejectedMessageType msgtype, CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            // Every rejection for a known person goes through here: first the landing matrix is
            // told CardRejected, then the journal entry is chosen from the type and reason.
            Trace.WriteIf(Diagnostics.Traceverbose, "Card Rejected");
            ElevatorDriver.Instance.ProcessLandingMatrix(
                                                        (uint)personnelDso.ObjectID,
                                                        kiosk.ElevatorObjectID,
                                                        kiosk.KioskIndex,
                                                        kiosk.ObjectID,
                                                        JournalLogMessageTypes.CardRejected,
                                                        DateTime.Now.Ticks);

            // False is passed as admitted, but JournalPinCodeMessage picks the journal entry from
            // msgtype and msgreason alone.
            this.JournalPinCodeMessage(personnelDso, false, kiosk, msgtype, msgreason);
        }

        /// <summary>
        /// Processes The message (request)  i.e. card raw data and values collected from Card Format.
        /// </summary>
        /// <param name="primaryObject">The Personnel object.</param>
        /// <param name="admitted">flag to determine whether the personnel has been admitted or rejected.</param>
        /// <param name="secondaryObject">The Kiosk object.</param>
        /// <param name="msgtype">The msgtype to determine the message type from where is called.</param>
        /// <param name="msgreason">The msgreason to determine the sub category of rejection.</param>
        public void JournalPinCodeMessage(OtisPersonnelObject primaryObject, bool admitted, OTISESDOP secondaryObject, CommonEnum.JournalPersonnelRejectedMessageType msgtype, CommonEnum.JournalPersonnelRejectedReasonMessageType msgreason)
        {
            try
            {
                // The journal entry depends only on msgtype and msgreason. Any msgtype other than
                // Clearance, Credential or Schedule, including Admitted, writes an admitted entry.
                switch (msgtype)
                {
                    // A clearance failure ignores msgreason and always journals
                    // JournalRejectPersInvalidClearance.
                    case CommonEnum.JournalPersonnelRejectedMessageType.Clearance:

                        this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name, 
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectPersInvalidClearance);
                        break;

                    case CommonEnum.JournalPersonnelRejectedMessageType.Credential:
                        // Within a credential rejection, the reason picks the reject code.
                        // Disabled and DisabledByInactivity both map to
                        // JournalRejectPersonnelDisabled.
                        switch (msgreason)
                        {
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Disabled:
                                this.JournalCardRejectedMessage(
                                                           secondaryObject.ObjectKey,
                                                           secondaryObject.Name,
                                                           primaryObject.ObjectKey,
                                                           primaryObject.Name,
                                                           DateTime.UtcNow,
                                                           JournalLogCardRejectCode.JournalRejectPersonnelDisabled);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.DisabledByInactivity:
                                this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectPersonnelDisabled);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Expired:
                                this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectCardExpired);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Lost:
                                this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectCardIsLost);
                                break;
                            case CommonEnum.JournalPersonnelRejectedReasonMessageType.Stolen:
                                this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectCardIsStolen);
                                break;
                            // Any reason without its own case, such as None, is journaled as
                            // JournalRejectCredentialIsNotAssigned. CardRejected at 252 relies on
                            // this for an inactive credential.
                            default:
                                this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectCredentialIsNotAssigned);
                                break;
                        }

                        break;
                    // A schedule failure is journaled with the same code as a clearance failure,
                    // so the two cannot be told apart in the journal.
                    case CommonEnum.JournalPersonnelRejectedMessageType.Schedule:

                        this.JournalCardRejectedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardRejectCode.JournalRejectPersInvalidClearance);
                        break;
                    // The admitted entry always uses JournalAdmitValidCredential, whatever
                    // msgreason is.
                    default:
                        this.JournalCardAdmittedMessage(
                                                        secondaryObject.ObjectKey,
                                                        secondaryObject.Name,
                                                        primaryObject.ObjectKey,
                                                        primaryObject.Name,
                                                        DateTime.UtcNow,
                                                        JournalLogCardAdmitCode.JournalAdmitValidCredential);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Journaling errors, including ones raised by Send, are traced by message and not
                // rethrown. The landing matrix update already made by the caller stands.
                Trace.WriteLineIf(Diagnostics.Traceverbose, ex.Message);
            }
        }

        /// <summary>
        /// This method processes the formatted (organized) card data received.
        /// </summary>
        /// <param name="commonClearances">the common clearance between kiosk and the card.</param>
        /// <param name="kioskClearancesCollections">the clearance object collection.</param>
        /// <param name="kiosk">the kiosk object</param>
        /// <param name="personnelDso">The personnel object.</param>
        private void ProcessDecSecuritydata(List<bool> commonClearances, CoreDSO[] kioskClearancesCollections, OTISESDOP kiosk, OtisPersonnelObject personnelDso)
        {
            // An empty kiosk collection makes this method do nothing, with no landing matrix call
            // and no journal entry.
            if (kioskClearancesCollections.Any())
            {
                // scheduleFlag means an active schedule was found. isClearancePresent stays true
                // only while no shared clearance has been rejected for lack of an active schedule.
                var scheduleFlag = false;
                var isClearancePresent = true;
                // The flags and the kiosk entries share the same index because the flags were
                // built by projecting the kiosk collection in order.
                for (int i = 0; i < commonClearances.Count; i++)
                {
                    if (commonClearances[i])
                    {
                        // The entry is converted again here, and its ScheduleID decides whether
                        // the shared clearance is usable right now.
                        var getDecClearance = kioskClearancesCollections[i].ToDataServiceObject() as OtisDecClearanceMapObject;
                        if (getDecClearance != null)
                        {
                            var timeSpec = SchedulesObject.FindScheduleObject(getDecClearance.ScheduleID);

                            // The first shared clearance with an active schedule admits the card
                            // and stops the loop. Later entries are not examined.
                            if (timeSpec != null && timeSpec.Active == true)
                            {
                                Trace.WriteIf(Diagnostics.Traceverbose, "Found active Schedule");
                                scheduleFlag = true;
                                break;
                            }
                        }

                        // This runs for each shared clearance that lacks an active schedule or
                        // does not convert. For example, flags [false, true] with an inactive
                        // schedule on entry 1 lead to a Schedule rejection, while flags [false,
                        // false] leave this true and lead to a Clearance rejection.
                        isClearancePresent = false;
                    }
                }

                // Exactly one of the two branches runs, so each call that gets past the empty
                // check makes one landing matrix call and one journal call.
                if (scheduleFlag)
                {
                    ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                    (uint)personnelDso.ObjectID,
                                                                    kiosk.ElevatorObjectID,
                                                                    kiosk.KioskIndex,
                                                                    kiosk.ObjectID,
                                                                    JournalLogMessageTypes.CardAdmitted,
                                                                    DateTime.Now.Ticks);

                    // Passing the Admitted type sends JournalPinCodeMessage to its default case,
                    // which writes the admitted journal entry.
                    this.JournalPinCodeMessage(personnelDso, true, kiosk, CommonEnum.JournalPersonnelRejectedMessageType.Admitted, CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                }
                else
                {
                    Trace.WriteIf(Diagnostics.Traceverbose, "Card Rejected");
                    ElevatorDriver.Instance.ProcessLandingMatrix(
                                                                (uint)personnelDso.ObjectID,
                                                                kiosk.ElevatorObjectID,
                                                                kiosk.KioskIndex,
                                                                kiosk.ObjectID,
                                                                JournalLogMessageTypes.CardRejected,
                                                                DateTime.Now.Ticks);

                    // Both Clearance and Schedule are journaled as
                    // JournalRejectPersInvalidClearance, so the choice here changes only the
                    // msgtype passed in.
                    this.JournalPinCodeMessage(
                                                personnelDso,
                                                false,
                                                kiosk,
                                                isClearancePresent ? CommonEnum.JournalPersonnelRejectedMessageType.Clearance : CommonEnum.JournalPersonnelRejectedMessageType.Schedule,
                                                CommonEnum.JournalPersonnelRejectedReasonMessageType.None);
                }
            }
        }

        /// <summary>
        /// This method to FormatCardData. In this method we collect hexaddecimal value of carddata and convert it to binary and then match carddata with its respective cardformat.
        /// </summary>
        /// <param name="decGuid">Dec GUID to find specific Dec</param>
        /// <param name="hexCardData">Hexa value of card data</param>
        /// <param name="cardDataLength">The card data length in bits</param>
        /// <returns>return a credential object that matches the card otherwise an empty string.</returns>
        private object GetCredential(Guid decGuid, string hexCardData, int cardDataLength)
        {
            try
            {
                // Each hex character expands to 4 bits, padded on the left. For example, "A3"
                // becomes "1010" + "0011" = "10100011". A character that is not a hex digit makes
                // Convert.ToInt32 throw FormatException, which is not caught here.
                var binaryString = string.Join(
                    string.Empty,
                    hexCardData.Select(
                                        character =>
                                            Convert.ToString(Convert.ToInt32(character.ToString(CultureInfo.InvariantCulture), 16), 2).PadLeft(4, '0')));

                // Only the first cardDataLength bits are kept, which drops the padding bits of the
                // last hex digit. For example, "10100011" with length 6 gives "101000". A length
                // larger than the expanded string throws ArgumentOutOfRangeException, which
                // reaches the caller's catch.
                binaryString = binaryString.Substring(0, cardDataLength);
                Trace.WriteIf(Diagnostics.Traceverbose, "binarystring # " + binaryString);

                // Only the card formats assigned to this kiosk are tried, in the order returned,
                // and the first one that yields a cached credential wins.
                var cardFormatLinks = OtisDecCardMap.GetAssignedCardFormats(decGuid);

                if (cardFormatLinks != null && cardFormatLinks.Any())
                {
                    foreach (var cardFormatLinkObject in cardFormatLinks)
                    {
                        var decCardLink = cardFormatLinkObject.ToDataServiceObject() as OTISDECCardLink;
                        var isClearancePresent = false;
                        // A format is tried only if its declared bit length equals the received
                        // bit length exactly. isClearancePresent is reset for each format, so a
                        // match on one format does not carry over to the next.
                        if (decCardLink != null && decCardLink.CardFormatLength == cardDataLength)
                        {
                            // Each field of the format is checked in the order returned. A field
                            // with expected data that does not match ends the checks for this
                            // format.
                            var cardFormatFields = CardFormatFieldObject.GetAssignedCardFormatFields(decCardLink.CardFormatID);
                            if (cardFormatFields != null && cardFormatFields.Any())
                            {                                
                                var cardFormatFieldObjects = new List<KeyValuePair<int, long>>();

                                foreach (var cardFormatFieldObject in cardFormatFields)
                                {
                                    var cardFormatFieldDso =
                                        cardFormatFieldObject.ToDataServiceObject() as CardFormatField;

                                    // A field longer than the whole bit string is skipped
                                    // entirely: it is neither extracted nor counted as a match.
                                    if (cardFormatFieldDso != null && binaryString.Length >= cardFormatFieldDso.FieldLength)
                                    {
                                        // StartPosition is 1-based. With bits "101000",
                                        // StartPosition 2 and FieldLength 3 take "010". A field
                                        // that starts too late for its length throws
                                        // ArgumentOutOfRangeException, which is not a
                                        // DataServiceException and so reaches the caller.
                                        var binaryCardData = binaryString.Substring(
                                            cardFormatFieldDso.StartPosition - 1,
                                            cardFormatFieldDso.FieldLength);

                                        // The field bits are read as an unsigned binary number
                                        // into a long. For example, "010" becomes 2. A field of
                                        // more than 64 bits makes Convert.ToInt64 throw.
                                        var decimalCardData = Convert.ToInt64(binaryCardData, 2);

                                        Trace.WriteIf(Diagnostics.Traceverbose, "DecimalCardData # " + (decimalCardData));

                                        // Fields with a parity length are skipped: they add
                                        // nothing to the CHUID and are not compared.
                                        if (cardFormatFieldDso.ParityLength == 0)
                                        {
                                            var tempFormatFieldObject = new KeyValuePair<int, long>(
                                                (int)this.GetCredentialFieldId(cardFormatFieldDso),
                                                decimalCardData);
                                            cardFormatFieldObjects.Add(tempFormatFieldObject);
                                            // Every non-parity field is added to the CHUID input
                                            // before its expected data is compared. A field
                                            // without expected data counts as a match at 622.
                                            if (cardFormatFieldDso.FieldData != null
                                                && cardFormatFieldDso.FieldData.Length != 0)
                                            {
                                                var tempFieldData = new StringBuilder(string.Empty);
                                                var data = cardFormatFieldDso.FieldData;
                                                var fieldMatched = false;

                                                // A custom field's expected data is compared bit for
                                                // bit. A BitArray built from bytes stores bit 0 as
                                                // the least significant bit of byte 0, so bit i
                                                // comes from byte i/8, bit i%8.
                                                if (cardFormatFieldDso.FieldType == CardFormatFieldType.Custom)
                                                {
                                                    var custom = new BitArray(cardFormatFieldDso.FieldData);

                                                    if (custom.Count > 0)
                                                    {
                                                        // The loop reads FieldLength bits from the BitArray.
                                                        // If FieldData holds fewer than FieldLength bits,
                                                        // BitArray.Get throws ArgumentOutOfRangeException.
                                                        for (var i = 0; i < cardFormatFieldDso.FieldLength; i++)
                                                        {
                                                            tempFieldData.Append(custom.Get(i) ? "1" : "0");
                                                        }

                                                        if (tempFieldData.ToString() == binaryCardData)
                                                        {
                                                            fieldMatched = true;
                                                            isClearancePresent = true;
                                                            Trace.WriteIf(Diagnostics.Traceverbose, "Field Data Matched" + tempFieldData);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Other field types store their allowed values as
                                                    // 4-byte unsigned integers, and the card value
                                                    // matches if it equals any of them. For example,
                                                    // FieldData holding 100 and 250 accepts a card value
                                                    // of 250.
                                                    for (var i = 0; i < data.Length; i += 4)
                                                    {
                                                        var fieldData = default(uint);
                                                        if (data.Length - i >= 4)
                                                        {
                                                            // BitConverter reads in the machine's byte order. A
                                                            // trailing chunk shorter than 4 bytes leaves
                                                            // fieldData at 0 and is still compared, so a card
                                                            // value of 0 matches it.
                                                            fieldData = BitConverter.ToUInt32(data, i);
                                                        }

                                                        Trace.WriteIf(Diagnostics.Traceverbose, "fieldData # " + (fieldData));

                                                        if ((long)fieldData == decimalCardData)
                                                        {
                                                            fieldMatched = true;
                                                            isClearancePresent = true;
                                                            Trace.WriteIf(Diagnostics.Traceverbose, "Field Data Matched" + (fieldData));
                                                        }
                                                    }
                                                }

                                                // A matched field moves on to the next field. A
                                                // mismatch clears isClearancePresent and the break
                                                // stops checking this format, so the format fails
                                                // and the next assigned format is tried.
                                                if (fieldMatched)
                                                {
                                                    continue;
                                                }

                                                isClearancePresent = false;
                                                Trace.WriteIf(Diagnostics.Traceverbose, "Field Data mismatch");
                                                break;
                                            }
                                            else
                                            {
                                                // A field with no expected data leaves the format
                                                // eligible. The outcome for the format follows the
                                                // last non-parity field checked.
                                                isClearancePresent = true;
                                            }
                                        }
                                    }
                                }

                                // Once the format's fields pass, the CHUID is built from the
                                // collected field values and used as the lookup key.
                                if (isClearancePresent)
                                {
                                    // The CHUID layout comes from the card link's CHUIDFormatID,
                                    // so two formats that extract the same values can still
                                    // produce different keys.
                                    var chuid = FormChuid(decCardLink.CHUIDFormatID, cardFormatFieldObjects);
                                    Trace.WriteIf(Diagnostics.Traceverbose, "CHUID # " + chuid);

                                    // A CHUID missing from the cache, or mapped to null, does not
                                    // end the search; the loop goes on to the next assigned
                                    // format.
                                    if (ManageCache.CredentialChuidBasedCacheDictionary.ContainsKey(chuid))
                                    {
                                        var credentialObject = ManageCache.CredentialChuidBasedCacheDictionary[chuid];
                                        if (credentialObject != null)
                                        {
                                            return credentialObject;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (DataServiceException)
            {
            }

            // Returning string.Empty rather than null means the caller's null test passes; its
            // cast to the credential type is what detects no match. DataServiceException failures
            // also end here.
            return string.Empty;
        }

        /// <summary>
        /// This method is used to concatenates the data with its location specified in FormatField. Mostly used for the card containing multiple Cardfield or multiple binarydata. This method forms a display CHUID.
        /// </summary>
        /// <param name="chuidFormatID">The ID for CHUID format</param>
        /// <param name="cardFormatFieldObject">the object for CardFormatField</param>
        /// <returns>returns the text for CHUID.</returns>
        private string FormChuid(int chuidFormatID, List<KeyValuePair<int, long>> cardFormatFieldObject)
        {
            // The result is the text key for the credential cache: the CHUID fields joined by
            // position and left-padded with '0' to exactly 80 characters.
            var allAssignedChuidFields = string.Empty;
            var chuidFieldCollection = new List<KeyValuePair<int, string>>();

            // Card fields are visited in ascending field id order. The final order of the text is
            // set later by each field's CHUID position.
            var newSortedList = cardFormatFieldObject.OrderBy(o => o.Key);

            // With no card fields, the CHUID is 80 zeros after the padding below.
            if (cardFormatFieldObject.Count > 0)
            {
                foreach (var formatField in newSortedList)
                {
                    Trace.WriteIf(Diagnostics.Traceverbose, $"FieldNumber # {(formatField.Key)}");
                    // Only the first assigned CHUID field for each field id is used. A field id
                    // with no CHUID field contributes nothing to the text.
                    var chuidField = CHUIDFieldObject.GetAssignedCHUIDFields(chuidFormatID, formatField.Key);
                    if (chuidField != null && chuidField.Length != 0)
                    {
                        var cardData = chuidField[0].ToDataServiceObject() as LanneDex.NextGen.Common.SecurityObjects.CHUIDField;
                        if (cardData != null)
                        {
                            // Each value is written in decimal and left-padded to the CHUID field
                            // length. A value longer than that length is kept whole, not cut. For
                            // example, 45 with length 3 gives "045".
                            var chuidFieldString = formatField.Value.ToString(CultureInfo.InvariantCulture).PadLeft(cardData.FieldLength, '0');
                            chuidFieldCollection.Add(new KeyValuePair<int, string>(cardData.FieldPosition, chuidFieldString));
                        }
                    }
                }

                // Fields are joined by descending CHUID position. For example, "045" at position 2
                // and "00123" at position 1 give "04500123".
                allAssignedChuidFields = chuidFieldCollection.OrderByDescending(o => o.Key).Aggregate(allAssignedChuidFields, (current, chuidField) => current + chuidField.Value);
            }

            // Prepend zeroes here.
            if (allAssignedChuidFields.Length < 80)
            {
                // Short text is padded with leading zeros. For example, "04500123" gets 72 zeros
                // in front, giving 80 characters.
                return allAssignedChuidFields.PadLeft(80, '0');
            }

            // Text longer than 80 characters yields string.Empty. That key then finds no
            // credential in the cache.
            return allAssignedChuidFields.Length != 80 ? string.Empty : allAssignedChuidFields;
        }

        /// <summary>
        /// This method is used to concatenates the data with its location specified in FormatField. Mostly used for the card containing multiple Cardfield or multiple binarydata This method forms a display CHUID
        /// </summary>
        /// <param name="position">The position</param>
        /// <param name="length">The field length</param>
        /// <param name="decimalValue">The decimal value</param>
        /// <param name="chuid">The text to add decimalValue</param>
        /// <returns>returns the text corresponding to CHUID.</returns>
        private string FormCHUIDstring(int position, int length, long decimalValue, string chuid)
        {
            // The value is written in decimal and padded to the field length. For example, 12 with
            // length 4 gives "0012".
            var decimalValuestr = decimalValue.ToString(CultureInfo.InvariantCulture).PadLeft(length, '0');

            if (!string.IsNullOrWhiteSpace(chuid))
            {
                // Where the value goes depends on how chuid's length compares with position. When
                // chuid is null, blank or exactly position characters long, only the padded value
                // is returned and chuid is dropped.
                if (chuid.Length > position)
                {
                    // The insert index is chuid.Length + position - 1, and String.Insert accepts
                    // it only when it does not exceed chuid.Length, that is when position is 1.
                    // For example, "AB" with position 1 gives "AB0012".
                    return chuid.Insert(chuid.Length + position - 1, decimalValuestr);
                }

                if (chuid.Length < position)
                {
                    // For a chuid shorter than position, the index is position - chuid.Length - 1.
                    // For example, "AB" with position 3 inserts at 0, giving "0012AB".
                    return chuid.Insert(position - chuid.Length - 1, decimalValuestr);
                }
            }

            return decimalValuestr;
        }

        /// <summary>
        /// This method is used to get credential Formattedfield ID. It returns the field ID for particular card.
        /// </summary>
        /// <param name="cardFormatField">the card format field object</param>
        /// <returns>return a credentitfield id</returns>
        private CredentialFieldId GetCredentialFieldId(CardFormatField cardFormatField)
        {
            // A null field maps to CredentialFieldId.None. GetCredential casts the result to int
            // as the field's key, so the value decides which CHUID field it fills.
            if (cardFormatField != null)
            {
                // A generic Weigand field whose credential type is None, or is
                // WeigandFacilityCode, is keyed as WeigandFacilityCode.
                if ((cardFormatField.FieldType == CardFormatFieldType.Weigand
                     && cardFormatField.CredentialFieldType == CredentialFieldId.None)
                    || (cardFormatField.FieldType == CardFormatFieldType.Weigand
                        && cardFormatField.CredentialFieldType == CredentialFieldId.WeigandFacilityCode))
                {
                    return CredentialFieldId.WeigandFacilityCode;
                }

                // A Weigand26 field typed None, or a generic Weigand field typed
                // Weigand26FacilityCode, is keyed as Weigand26FacilityCode.
                if ((cardFormatField.FieldType == CardFormatFieldType.Weigand26
                     && cardFormatField.CredentialFieldType == CredentialFieldId.None)
                    || (cardFormatField.FieldType == CardFormatFieldType.Weigand
                        && cardFormatField.CredentialFieldType == CredentialFieldId.Weigand26FacilityCode))
                {
                    return CredentialFieldId.Weigand26FacilityCode;
                }

                // The same rule applies for 34-bit fields: a Weigand34 field typed None, or a
                // generic Weigand field typed Weigand34FacilityCode, is keyed as
                // Weigand34FacilityCode.
                if ((cardFormatField.FieldType == CardFormatFieldType.Weigand34
                     && cardFormatField.CredentialFieldType == CredentialFieldId.None)
                    || (cardFormatField.FieldType == CardFormatFieldType.Weigand
                        && cardFormatField.CredentialFieldType == CredentialFieldId.Weigand34FacilityCode))
                {
                    return CredentialFieldId.Weigand34FacilityCode;
                }

                // Any other combination, including a Weigand26 or Weigand34 field with a specific
                // credential type, keeps the credential type stored on the field.
                return cardFormatField.CredentialFieldType;
            }

            return CredentialFieldId.None;
        }

        /// <summary>
        /// Journals the card admitted message.
        /// </summary>
        /// <param name="secondaryObjectKey">Name of the secondary object key.</param>
        /// <param name="secondaryObjectName">Name of the secondary object.</param>
        /// <param name="primaryObjectKey">Name of the primary object key.</param>
        /// <param name="primaryObjectName">Name of the primary object.</param>
        /// <param name="messageDateTime">The message date time.</param>
        /// <param name="admitCode">Admit code.</param>
        public void JournalCardAdmittedMessage(
            ObjectKey secondaryObjectKey,
            string secondaryObjectName,
            ObjectKey primaryObjectKey,
            string primaryObjectName,
            DateTime messageDateTime,
            JournalLogCardAdmitCode admitCode)
        {
            // The callers in this class pass DateTime.UtcNow, so MessageUTC and MessageDateTime
            // both hold the UTC time, while ServerDateTime holds local time.
            var journal = new Journaling(typeof(LanneDex.NextGen.Common.LogMessageFormats.CardAdmitted)) { MessageUTC = messageDateTime.ToUniversalTime(), MessageDateTime = messageDateTime, ServerUTC = DateTime.UtcNow, ServerDateTime = DateTime.Now, SecondaryObjectKey = secondaryObjectKey, SecondaryObjectName = secondaryObjectName, PrimaryObjectKey = primaryObjectKey, PrimaryObjectName = primaryObjectName };

            // Two codes are set: the Admit state under the State tag, then the specific admit code
            // with its numeric format looked up from the driver's map.
            journal.SetMessageCode(JournalXmlTagObjectChangedState.State.ToString(), JournalLogStateCode.Admit.ToString(), (int)JournalLogStateCode.Admit);
            // The admit code is looked up by its enum name. A name not in the driver's map is
            // journaled with format 0.
            journal.SetMessageCode("AdmitCode", admitCode.ToString(), this.GetCardAdmitFormat(admitCode.ToString()));

            // A failure reported in Send's result is only traced. An exception thrown by Send
            // itself goes to the caller: JournalPinCodeMessage catches it, and the direct call at
            // 241 falls to ProcessDecCardOperation's catch.
            var ret = journal.Send();
            if (ret != null)
            {
                if (ret.Exception != null)
                {
                    Trace.WriteLine("JournalCardAdmittedMessage got exception as " + ret.Exception.Message);
                }
            }
        }

        /// <summary>
        /// Journals the card rejected message.
        /// </summary>
        /// <param name="secondaryObjectKey">Name of the secondary object key.</param>
        /// <param name="secondaryObjectName">Name of the secondary object.</param>
        /// <param name="primaryObjectKey">Name of the primary object key.</param>
        /// <param name="primaryObjectName">Name of the primary object.</param>
        /// <param name="messageDateTime">The message date time.</param>
        /// <param name="rejectCode">Reject code</param>
        public void JournalCardRejectedMessage(
            ObjectKey secondaryObjectKey,
            string secondaryObjectName,
            ObjectKey primaryObjectKey,
            string primaryObjectName,
            DateTime messageDateTime,
            JournalLogCardRejectCode rejectCode)
        {
            // This builds the same journal record as the admitted version, using the rejected
            // message format instead.
            var journal = new Journaling(typeof(LanneDex.NextGen.Common.LogMessageFormats.CardRejected)) { MessageUTC = messageDateTime.ToUniversalTime(), MessageDateTime = messageDateTime, ServerUTC = DateTime.UtcNow, ServerDateTime = DateTime.Now, SecondaryObjectKey = secondaryObjectKey, SecondaryObjectName = secondaryObjectName, PrimaryObjectKey = primaryObjectKey, PrimaryObjectName = primaryObjectName };

            journal.SetMessageCode(JournalXmlTagObjectChangedState.State.ToString(), JournalLogStateCode.Denied.ToString(), (int)JournalLogStateCode.Denied);
            // The reject code is written under the RejectCode tag after the Denied state code,
            // with its numeric format from the driver's reject map, or 0 if not found.
            journal.SetMessageCode("RejectCode", rejectCode.ToString(), this.GetCardRejectFormat(rejectCode.ToString()));

            var ret = journal.Send();
            if (ret != null)
            {
                if (ret.Exception != null)
                {
                    Trace.WriteLine("JournalCardRejectedMessage got exception as " + ret.Exception.Message);
                }
            }
        }

        /// <summary>
        /// Gets the card admit format.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>Returns the card admit format</returns>
        private int GetCardAdmitFormat(string code)
        {
            // The key is the admit code's enum name as text, as produced by ToString at the
            // caller.
            if (ElevatorDriver.Instance.JournallogAdmitCodeMap.ContainsKey(code))
            {
                return ElevatorDriver.Instance.JournallogAdmitCodeMap[code];
            }
            else
            {
                // A code missing from the driver's map gives 0, so the journal entry is still
                // sent.
                return 0;
            }
        }

        /// <summary>
        /// Gets the card reject format.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>Returns the reject code format</returns>
        private int GetCardRejectFormat(string code)
        {
            if (ElevatorDriver.Instance.JournallogRejectCodeMap.ContainsKey(code))
            {
                return ElevatorDriver.Instance.JournallogRejectCodeMap[code];
            }
            else
            {
                return 0;
            }
        }
    }
}
