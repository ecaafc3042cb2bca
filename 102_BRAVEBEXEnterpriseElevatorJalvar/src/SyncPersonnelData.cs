/*
 * Turns one personnel record into a personnel message for an elevator system's controller and
 * dispatches it as an add/change or as a delete. The queue processor runs it as an ICommand
 * through Process, which picks a branch by Types and locates the elevator system by ObjectId.
 * FillPersonnelMessage builds the message from clearance mapping, name and company fields, and up
 * to three valid card credentials, and tells Process whether the person has no usable credential
 * and should be deleted instead. A successful dispatch is followed by removal from the matching
 * offline cache and the ProcessingCompleted event, while failure paths resume the sync queue
 * directly.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Utilities;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Queued command that syncs or deletes one person on one elevator system, configured through
    /// its properties before Process is called.
    /// </summary>
    class SyncPersonnelData : ICommand
    {
        /// <summary>
        /// The person being synced; it is assigned only in the constructor, and only when the
        /// argument is non-null.
        /// </summary>
        private readonly Personnel _personnel;

        public void Process()
        {
            // Looked up once and shared by both branches and both catch blocks, which test it for
            // null before resuming the queue.
            var elevatorSystem = ElevatorSystem.GetEsbyObjectId(ObjectId);

            try
            {
                switch (Types)
                {
                    case FunctionTypes.InsertChangePersonNack:
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ElevatorSystem : {0}; SyncPersonnelData.Process() - InsertChangePersonNack Personnel - {1}", ObjectId, _personnel.ObjectID));
                        // The out flag is true only when a message came back and no credential
                        // passed the validity checks; the message then becomes a delete.
                        var personnelMessage = FillPersonnelMessage(_personnel, elevatorSystem, out bool deletePersonnel);
                        Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ElevatorSystem : {0}; SyncPersonnelData.Process() - FillPersonnelMessage Complete for Personnel - {1}", ObjectId, _personnel.ObjectID));
                        if (personnelMessage != null)
                        {
                            if (elevatorSystem != null)
                            {
                                // The progress value sent is one less than ProgressCount, so
                                // ProgressCount 5 reports 4 sent, and a zero count sends no
                                // progress at all.
                                if (ProgressCount != 0)
                                {
                                    //Should not be calculated for Personnel Delete
                                    PcpSentCountSynForPrgbar(ProgressCount - 1);
                                }
                                if (!deletePersonnel)
                                {
                                    // Sending happens only while the communication manager exists
                                    // and reports a live connection; otherwise nothing is sent,
                                    // but the cache removal and completion event below still run.
                                    if (elevatorSystem.ComManager != null && elevatorSystem.ComManager.ConnectionStatus)
                                    {
                                        // Add/change dispatch passes false with the command's own
                                        // InitCallTime.
                                        elevatorSystem.ComManager.DispatchPersonnelData(personnelMessage, false, InitCallTime);
                                    }
                                }
                                else
                                {
                                    // The delete message carries only the person ID, replacing the
                                    // full message built above.
                                    var personnelData = new PersonnelMessage();
                                    personnelData.PersonID = _personnel.ObjectID.ToString(CultureInfo.InvariantCulture);
                                    personnelMessage = personnelData;
                                    if (elevatorSystem.ComManager != null && elevatorSystem.ComManager.ConnectionStatus)
                                    {
                                        elevatorSystem.ComManager.DispatchPersonnelData(personnelMessage, true, DateTime.UtcNow.Ticks);
                                    }
                                }
                                //This value is used for calculating the Fetch time for the client adapter;measured for only authorized cardholder.
                                if (PerformanceCounters.NetworkPerformanceAggregateForSync != null)
                                {
                                    // Adds the ticks elapsed since InitCallTime to the aggregate
                                    // counter and bumps the base counter, so the pair yields an
                                    // average fetch time per person.
                                    PerformanceCounters.NetworkPerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - InitCallTime);
                                    PerformanceCounters.AverageDurationBaseForPersonFetchForSync.Increment();
                                    PerformanceCounters.NetworkPerformanceAggregateForSync.NextValue();
                                }
                                // The person is dropped from the offline add cache whether or not
                                // the controller was connected.
                                elevatorSystem.OfflinePeronnelAddCache.TryRemove(_personnel.ObjectID, out var obPersonnel);
                                // Completion is raised only on this success path; the zero
                                // arguments are passed as they stand.
                                ProcessingCompleted?.Invoke(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                            }
                        }
                        else
                        {
                            // A null message means the person was skipped, so the sync queue is
                            // advanced here instead of through the completion event.
                            elevatorSystem.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
                        }
                        break;
                    // Explicit delete path: sends a person-ID-only message flagged as delete and
                    // clears the person from the offline delete cache.
                    case FunctionTypes.DeleteCardholderRecord:
                        if (elevatorSystem != null)
                        {
                            var personnelData = new PersonnelMessage();
                            personnelData.PersonID = _personnel.ObjectID.ToString(CultureInfo.InvariantCulture);
                            if (elevatorSystem.ComManager != null && elevatorSystem.ComManager.ConnectionStatus)
                            {
                                elevatorSystem.ComManager.DispatchPersonnelData(personnelData, true, DateTime.UtcNow.Ticks);
                            }
                            elevatorSystem.OfflinePeronnelDeleteCache.TryRemove(_personnel.ObjectID, out var obPersonnel);
                            ProcessingCompleted?.Invoke(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                        }
                        break;
                }
            }
            catch (ArgumentException argumentException)
            {
                // Both catch blocks log to the error and trace logs and then resume the sync queue
                // so later commands are not held up.
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelData.Process().Exception Details: {0}", argumentException.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
                if (elevatorSystem != null) elevatorSystem.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelData.Process().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
                if (elevatorSystem != null) elevatorSystem.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.SyncQueueId);
            }
        }

        /// <summary>
        /// Stores the person to sync; a null argument leaves the field at its default.
        /// </summary>
        public SyncPersonnelData(Personnel personnel)
        {
            if (personnel != null)
            {
                _personnel = personnel;
            }
        }
        /// <summary>
        /// This method fill the personnel data required to send to the controller.
        /// </summary>
        /// <param name="personnelData">Personnel object</param>
        /// <param name="elevatorSystem">JalvaroElevatorSystem object</param>
        /// <param name="deletePersonnel">returns delete personnel field value, true if no valid credentials found for the personnel</param>
        /// <returns>PersonnelMessage containing the personnel data</returns>
        public PersonnelMessage FillPersonnelMessage(Personnel personnelData, ElevatorSystem elevatorSystem, out bool deletePersonnel)
        {
            // Starts as true and becomes false only when at least one credential passes every
            // validity check; when there are no credentials at all it stays true.
            var deletePersonnelFlag = true;
            try
            {
                if (personnelData != null)
                {
                    PersonnelMessage personnelMessageData = new PersonnelMessage();
                    // A non-blank PersonnelClearanceName overrides the clearance map; otherwise
                    // the person must map to a profile on this elevator system, or the method
                    // returns null with deletePersonnel false so the person is skipped rather than
                    // deleted.
                    if (string.IsNullOrWhiteSpace(PersonnelClearanceName))
                    {
                        personnelMessageData.ProfileName = JalvaroClearanceMap.CheckIfPersonnelMappedToElevatorSystem(ObjectId, personnelData.ObjectID);
                        if (string.IsNullOrWhiteSpace(personnelMessageData.ProfileName))
                        {
                            Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ElevatorSystem : {1}; SyncPersonnelData.FillPersonnelMessage() - Could not find matching clearance in Jalvaro Profile Name mapping for Personnel - {0}", _personnel.ObjectID, elevatorSystem.ObjectID));
                            deletePersonnel = false;
                            return null;
                        }
                    }
                    else
                    {
                        personnelMessageData.ProfileName = PersonnelClearanceName;
                    }
                    personnelMessageData.PersonID = personnelData.ObjectID.ToString(CultureInfo.InvariantCulture);
                    personnelMessageData.FirstName = personnelData.FirstName;
                    personnelMessageData.FamilyName = personnelData.LastName;
                    // Company first gets the partition name; FillHomeFloorAndPhoneNumber may
                    // replace it depending on the elevator system's CompanyName setting.
                    personnelMessageData.Company = Helper.GetPartionName(personnelData.PartitionID);
                    //If the checkbox "Use Personnel Numbers" is checked on the Jalvaro PAC form, the call will send the 
                    //Personnel Number as the First and Last names rather than the actual user's First and Last names.
                    if (elevatorSystem.UsePersonnelNumber == true)
                    {
                        personnelMessageData.FirstName = personnelData.ObjectID.ToString(CultureInfo.InvariantCulture);
                        personnelMessageData.FamilyName = personnelData.ObjectID.ToString(CultureInfo.InvariantCulture);
                    }
                    // Runs after the name and company fields are set, so its company choice wins
                    // over the partition name.
                    personnelMessageData = FillHomeFloorAndPhoneNumber(personnelData, elevatorSystem, personnelMessageData);
                    object[] parameters = { personnelData.ObjectID };
                    // Loads every credential whose PersonnelId matches this person; the loop below
                    // reads them in collection order.
                    var credentialCollection = ClientServerConnection.Instance.FindCollection(typeof(Credential), "PersonnelId = ?", parameters) as DataServiceCollection;
                    // Local time taken once so every credential is judged against the same moment.
                    var dateTime = DateTime.Now;
                    if (credentialCollection != null && credentialCollection.Count > 0)
                    {
                        var tempActivationDateTime = new DateTime();
                        var tempExpirationDateTime = new DateTime();
                        // index walks all credentials, while curActvCount counts the valid ones;
                        // the loop stops after three valid ones because the message has only three
                        // card slots.
                        for (int curActvCount = 0, index = 0; index < credentialCollection.Count && curActvCount < 3; index++)
                        {
                            var cardCredential = credentialCollection[index] as Credential;
                            // Until the first valid credential is found, the seed dates are
                            // overwritten by each inspected credential, so for the first valid one
                            // they equal its own dates.
                            if (cardCredential != null && curActvCount == 0)
                            {
                                tempActivationDateTime = cardCredential.ActivationDateTime;
                                tempExpirationDateTime = cardCredential.ExpirationDateTime;
                            }
                            // A credential is valid only when it is not disabled, lost, stolen or
                            // disabled by inactivity, and has not yet expired.
                            if (cardCredential != null && cardCredential.Disabled == false 
                                && cardCredential.Lost == false && cardCredential.Stolen == false
                                && cardCredential.DisabledByInactivity == false
                                && (cardCredential.ExpirationDateTime >= dateTime))
                            {
                                // A credential that activates in the future is still accepted when
                                // the elevator system allows future activation cards.
                                if ((cardCredential.ActivationDateTime <= dateTime ||
                                    elevatorSystem.UseFutureActivationCards) 
                                    )
                                {
                                    String tempCardNumber=string.Empty;
                                    if (tempActivationDateTime.ToString(CultureInfo.InvariantCulture) == "1/1/0001 12:00:00 AM")
                                    {
                                        tempActivationDateTime = cardCredential.ActivationDateTime;
                                    }
                                    if (tempExpirationDateTime.ToString(CultureInfo.InvariantCulture) == "1/1/0001 12:00:00 AM")
                                    {
                                        tempExpirationDateTime = cardCredential.ExpirationDateTime;
                                    }
                                    // Across valid credentials the entry date keeps the earliest
                                    // activation and the exit date the latest expiration; for
                                    // example, credentials active Jan–Jun and Mar–Dec give
                                    // Jan–Dec.
                                    if (DateTime.Compare(cardCredential.ActivationDateTime, tempActivationDateTime) <= 0)
                                    {
                                        tempActivationDateTime = cardCredential.ActivationDateTime;
                                    }
                                    if (DateTime.Compare(cardCredential.ExpirationDateTime, tempExpirationDateTime) >= 0)
                                    {
                                        tempExpirationDateTime = cardCredential.ExpirationDateTime;
                                    }
                                                    // The card number encoding depends on the elevator
                                                    // system's card format; for a format not listed here
                                                    // the card number stays empty.
                                                    switch (elevatorSystem.CardFormatType)
                                                    {
                                                        case CardFormatTypeEnum.Bit26:                                          
                                                        case CardFormatTypeEnum.Bit26VHID:
                                                            {
                                                                var weigandCardFormat = new WeigandCardFormat();
                                                                // Wiegand encoding uses the card format configured
                                                                // for this elevator system and profile; a failure
                                                                // logs the encoder's error and skips the whole
                                                                // person with deletePersonnel false.
                                                                if (weigandCardFormat.GetWeigandCardNumber(elevatorSystem.CardFormatType, cardCredential, weigandCardFormat.GetCardFormat(elevatorSystem.ObjectID, personnelMessageData.ProfileName), out tempCardNumber) == false)
                                                                {
                                                                    var failureMessage = string.Format(CultureInfo.InvariantCulture, "ElevatorSystem : {1}; SyncPersonnelData - Failed to sync Personnel - {0}: {2}", _personnel.ObjectID,elevatorSystem.ObjectID, weigandCardFormat.ErrorMessage);
                                                                    Helper.WriteTraceLog(failureMessage);
                                                                    Helper.WriteErrorLog(failureMessage);
                                                                    deletePersonnel = false;
                                                                    return null;
                                                                }
                                                                break;
                                                            }
                                                        case CardFormatTypeEnum.BitCustom:
                                                            {
                                                                // Issue code, facility code and card number are
                                                                // turned into invariant-culture digit strings before
                                                                // being combined into the 16-digit number.
                                                                var issueCode = cardCredential.IssueCode.ToString(CultureInfo.InvariantCulture);
                                                                var facilityCode = cardCredential.FacilityCode.ToString(CultureInfo.InvariantCulture);
                                                                var cardNumber = cardCredential.CardNumber.ToString(CultureInfo.InvariantCulture);
                                                                tempCardNumber = Decimal16BitCardNumber(elevatorSystem, issueCode, facilityCode, cardNumber);
                                                                break;
                                                            }
                                                    }
                                    // The nth valid credential fills the nth card slot, so invalid
                                    // credentials leave no gaps between slots.
                                    switch (curActvCount)
                                    {
                                        case 0:
                                            personnelMessageData.BatchNumber1 = tempCardNumber;
                                            break;
                                        case 1:
                                            personnelMessageData.BatchNumber2 = tempCardNumber;
                                            break;
                                        case 2:
                                            personnelMessageData.BatchNumber3 = tempCardNumber;
                                            break;
                                    }
                                    deletePersonnelFlag = false; // false if there is alteast one valid credential.
                                    curActvCount++;
                                }
                            }
                        }
                        // Dates are written in a fixed invariant format; if no credential was
                        // valid, they hold the dates of the last credential inspected.
                        personnelMessageData.EntryDate = tempActivationDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        personnelMessageData.ExitDate = tempExpirationDateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                        //This is added to compare the time when Personnel is added and time when Credential was
                        //modified
                        personnelMessageData.LastModifiedTime = personnelData.LastModifiedTime;                        
                    }
                    // Both branches return the message with the same flag; this check only decides
                    // whether the empty-credentials trace line is written.
                    if (!string.IsNullOrEmpty(personnelMessageData.BatchNumber1) || !string.IsNullOrEmpty(personnelMessageData.BatchNumber2) || !string.IsNullOrEmpty(personnelMessageData.BatchNumber3))
                    {
                        //Set the deletePersonnel variable to false. if there is atleast on valid credential.
                        //if none of the credentials are valid, in such a case do not sync the Personnel to the controller.
                        //and delete from the controller if the personnel is already synched.
                        deletePersonnel=deletePersonnelFlag;
                        return personnelMessageData;
                    }
                    Helper.WriteTraceLog(string.Format(CultureInfo.InvariantCulture, "ElevatorSystem : {1}; SyncPersonnelData.FillPersonnelMessage() - Empty credentials for Personnel - {0}", _personnel.ObjectID, elevatorSystem.ObjectID));
                    deletePersonnel = deletePersonnelFlag;
                    return personnelMessageData;
                }
            }
            catch (ArgumentException argumentException)
            {
                // These three exception types are logged and fall through to the shared null
                // return; other exception types propagate to Process.
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.FillPersonnelMessage().Exception Details: {0}", argumentException.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
            }
            catch (ArithmeticException arithmeticException)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.FillPersonnelMessage().Exception Details: {0}", arithmeticException.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
            }
            catch (DataServiceException dsEx)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncComplete.FillPersonnelMessage().Exception Details: {0}", dsEx.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
            }
            // Reached on null input or a caught exception: returning null with no delete makes
            // Process resume the queue without sending anything.
            deletePersonnel = false;
            return null;
        }
        /// <summary>
        /// This method will generate a Decimal16 bit card number
        /// based on Issue Code and Facility Code and card number.
        /// </summary>
        /// <param name="elevatorSystem">JalvaroElevatorSystem object</param>
        /// <param name="issueCode">Card issue code</param>
        /// <param name="facilityCode">Card facility code</param>
        /// <param name="cardNumber">Card number</param>
        /// <returns>Card number in Decimal16 bit format</returns>
        private static string Decimal16BitCardNumber(ElevatorSystem elevatorSystem, string issueCode, string facilityCode, string cardNumber)
        {
            string decimalCardNumber = string.Empty;
            try
            {
                // Each enabled field is cut to its leading digits or left-padded with zeros to a
                // fixed width, 2 for the issue code and 4 for the facility code, and a disabled
                // field becomes all zeros.
                if (elevatorSystem.IssueCode)
                {
                    if (issueCode.Length >= 2)
                    {
                        issueCode = issueCode.Substring(0, 2);
                    }
                    else
                    {
                        // The width expression reduces to 2, so "7" becomes "07".
                        issueCode = issueCode.PadLeft(((2 - issueCode.Length) + issueCode.Length), '0');
                    }
                }
                else
                {
                    issueCode = "00";
                }

                if (elevatorSystem.FacilityCode)
                {
                    if (facilityCode.Length >= 4)
                    {
                        facilityCode = facilityCode.Substring(0, 4);
                    }
                    else
                    {
                        facilityCode = facilityCode.PadLeft(((4 - facilityCode.Length) + facilityCode.Length), '0');
                    }
                }
                else
                {
                    facilityCode = "0000";
                }

                // With either code enabled the card number takes 10 digits, giving 2 + 4 + 10 =
                // 16; for example issue "7", facility "123" and card "45678" give
                // "0701230000045678".
                if (elevatorSystem.IssueCode || elevatorSystem.FacilityCode)
                {
                    if (cardNumber.Length > 10)
                    {
                        // Truncation keeps the leftmost digits, so an 11-digit card number loses
                        // its last digit.
                        cardNumber = cardNumber.Substring(0, 10);
                    }
                    else
                    {
                        cardNumber = cardNumber.PadLeft(((10 - cardNumber.Length) + cardNumber.Length), '0');
                    }
                    decimalCardNumber = issueCode + facilityCode + cardNumber;
                }
                else if (elevatorSystem.IssueCode == false && elevatorSystem.FacilityCode == false)
                {
                    if (cardNumber.Length > 16)
                    {
                        cardNumber = cardNumber.Substring(0, 16);
                    }
                    else
                    {
                        cardNumber = cardNumber.PadLeft(((16 - cardNumber.Length) + cardNumber.Length), '0');
                    }
                    decimalCardNumber = cardNumber;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and yields the empty string, which then fills the card
                // slot.
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelData.Decimal16BitCardNumber().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
            }
            return decimalCardNumber;
        }
        /// <summary>
        /// This function will fill the home floor and phone number in the personnel message.
        /// </summary>
        /// <param name="personnelData">Personnel object</param>
        /// <param name="elevatorSystem">JalvaroElevatorSystem object</param>
        /// <param name="data">Personnel message object</param>
        /// <returns>Personnel message object containing Home floor and Phone number fields</returns>
        private PersonnelMessage FillHomeFloorAndPhoneNumber(Personnel personnelData, ElevatorSystem elevatorSystem, PersonnelMessage data)
        {
            try
            {
                // The elevator system supplies the name of the personnel field to read; a missing
                // or empty value is sent as an empty string rather than null.
                var phoneNumber = personnelData[elevatorSystem.PhoneNumber];
                if (phoneNumber != null && !string.IsNullOrEmpty(phoneNumber.ToString()))
                {
                    data.PhoneNumber = Convert.ToString(phoneNumber);
                }
                else
                {
                    data.PhoneNumber = string.Empty;
                }
                var homeFloor = personnelData[elevatorSystem.HomeFloor];
                if (homeFloor != null && !string.IsNullOrEmpty(homeFloor.ToString()))
                {
                    data.HomeFloor = Convert.ToString(homeFloor);
                }
                else
                {
                    data.HomeFloor = string.Empty;
                }
                // CompanyName selects where Company comes from: a named personnel field, the
                // person's type name, or for "Partition" the partition name already set by the
                // caller; if CompanyName is empty, Company is left as the caller set it.
                if (!string.IsNullOrEmpty(elevatorSystem.CompanyName))
                {
                    if (elevatorSystem.CompanyName != "PersonnelType" && elevatorSystem.CompanyName != "Partition")
                    {
                        var companyFloor = personnelData[elevatorSystem.CompanyName];
                        if (companyFloor != null && !string.IsNullOrEmpty(companyFloor.ToString()))
                        {
                            data.Company = Convert.ToString(companyFloor);
                        }
                        else
                        {
                            data.Company = string.Empty;
                        }
                    }
                    else if (elevatorSystem.CompanyName == "PersonnelType")
                    {
                        object[] parameters = { personnelData.PersonnelTypeID };
                        // Fetches only the Name column of the person's type; if nothing is found,
                        // Company keeps the partition name.
                        var personnelTypes = ClientServerConnection.Instance.FindCollection(typeof(PersonnelType), "ObjectID = ?", parameters, new[] { "Name" }) as DataServiceCollection;
                        if (personnelTypes != null && personnelTypes.Count > 0)
                        {
                            var personnelType = personnelTypes[0] as PersonnelType;
                            if (personnelType != null)
                            {
                                data.Company = personnelType.Name;
                            }
                        }
                    }
                }
                return data;
            }
            catch (DataServiceException dsEx)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelData.FillHomeFloorAndPhoneNumber().Exception Details: {0}", dsEx.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
                // On a data service error this returns null, and the caller assigns that null to
                // its message.
                return null;
            }
        }

        /// <summary>
        /// This function will trigger the event to process the logic to populate the progress bar
        /// </summary>
        /// <param name="pcpSentCountSynForPrgbar">holds the  count of Personnel configuartion sending</param>
        public void PcpSentCountSynForPrgbar(int pcpSentCountSynForPrgbar)
        {
            try
            {
                // Packs the elevator system ID, the total to sync and the number sent so far, then
                // passes them with EsObject to the client interface's Notify service so clients
                // can update the progress bar.
                var synchronizeProgress = new SynchronizeProgress(ObjectId, PcpTotalCount, pcpSentCountSynForPrgbar);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", EsObject, synchronizeProgress, true);
            }
            catch (DataServiceException dsEx)
            {
                // A data service failure only logs, so a missed progress update never stops the
                // sync.
                var errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelData.PcpSentCountSynForPrgbar().Exception Details: {0}", dsEx.Message);
                Helper.WriteErrorLog(errorMessage);
                // Need to write the log in the trace
                Helper.WriteTraceLog(errorMessage);
            }
        }

        /// <summary>
        /// Selects the branch in Process; values other than the two handled ones do nothing and
        /// raise no completion event.
        /// </summary>
        public FunctionTypes Types { get; set; }

        /// <summary>
        /// Tick timestamp used as the baseline for the fetch-time counters and passed with
        /// add/change dispatches.
        /// </summary>
        public long InitCallTime { get; set; }

        /// <summary>
        /// Passed unchanged to the completion event arguments, together with QueueIdentifier.
        /// </summary>
        public bool IsResponseNeeded { get; set; }

        public int QueueIdentifier { get; set; }

        /// <summary>
        /// Sent with progress notifications to identify the elevator system object.
        /// </summary>
        public JalvaroElevatorObject EsObject { get; set; }

        /// <summary>
        /// Identifies the elevator system for lookup, clearance mapping, progress reports and log
        /// lines.
        /// </summary>
        public int ObjectId { get; set; }

        public int Timeout { get; set; }

        public int RetryCount { get; set; }

        /// <summary>
        /// Raised only after a successful send path in Process; skip and error paths resume the
        /// sync queue instead.
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        /// <summary>
        /// It holds the count of Personnel Configuration sent
        /// </summary>
        public int ProgressCount { get; set; }
        /// <summary>
        /// It holds the Total Count of Personnel sent 
        /// </summary>
        public int PcpTotalCount { get; set; }
        /// <summary>
        /// This holds the value of the Personnel Clearance Name
        /// </summary>
        public string PersonnelClearanceName { get; set; }
    }
}
