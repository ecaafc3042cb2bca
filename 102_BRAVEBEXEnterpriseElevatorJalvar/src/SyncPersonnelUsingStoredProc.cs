/*
 * Turns one personnel row into a message for the elevator panel and sends it as a queued sync
 * command. Process builds an insert or delete message from the row, or for Wiegand card formats
 * from the person's usable credentials, and a person left without card numbers becomes a delete.
 * It then reports progress, dispatches the message when the communication manager is connected,
 * updates the sync performance counters and raises ProcessingCompleted. When no message can be
 * built, it reports progress and resumes the queue itself instead of raising the event.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Utilities;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    class SyncPersonnelUsingStoredProc : ICommand
    {
        /// <summary>
        /// Row read by column name, such as PersonnelId or Batch1; every message field comes from
        /// it or from the person's credentials.
        /// </summary>
        private readonly CoreDSO _personnelDso;
        /// <summary>
        /// Set whenever the built message is reduced to a PersonID-only delete; passed to
        /// DispatchPersonnelData along with the message.
        /// </summary>
        private bool IsDelete = false;
        #region ICommand Implementation

        public int QueueIdentifier { get; set; }
        public bool IsResponseNeeded { get; set; }
        public int RetryCount { get; set; }
        public int ObjectId { get; set; }
        public BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.FunctionTypes Types { get; set; }
        public int Timeout { get; set; }
        public JalvaroElevatorObject EsObject { get; set; }
        /// <summary>
        /// Subtracted from DateTime.UtcNow.Ticks for the sync duration counter, so it has to be a
        /// UTC tick count.
        /// </summary>
        public long InitCallTime { get; set; }

        /// <summary>
        /// ProgressCount minus one is reported as the number already sent, out of PcpTotalCount.
        /// </summary>
        public int ProgressCount { get; set; }
        public int PcpTotalCount { get; set; }

        public event EventHandler<CommandEventArguments> ProcessingCompleted;

        public void Process()
        {
            PersonnelMessage personnelMessage = null;
            if (Types == FunctionTypes.PcpInsertion)
            {
                // Proprietary formats take the card numbers straight from the Batch1 to Batch3
                // columns of the row.
                if (((JalvaroElevator)EsObject).CardFormatType == CardFormatTypeEnum.Proprietary)
                {
                    personnelMessage = new PersonnelMessage
                    {
                        PersonID = Convert.ToString(_personnelDso["PersonnelId"]),
                        FamilyName = Convert.ToString(_personnelDso["LastName"]),
                        FirstName = Convert.ToString(_personnelDso["FirstName"]),
                        Company = Convert.ToString(_personnelDso["CompanyName"]),
                        Enterprise = "",
                        Department = "",
                        ProfileName = Convert.ToString(_personnelDso["ClearanceName"]),
                        BatchNumber1 = Convert.ToString(_personnelDso["Batch1"]),
                        BatchNumber2 = Convert.ToString(_personnelDso["Batch2"]),
                        BatchNumber3 = Convert.ToString(_personnelDso["Batch3"]),
						// Convert.ToDateTime(ToShortString(DateTime)) takes time as 12:00:00 and subsequently
						// sends it that way to the panel, so the full date and time is formatted with ToString.
                        EntryDate = Convert.ToDateTime(_personnelDso["ActivationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        ExitDate = Convert.ToDateTime(_personnelDso["ExpirationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        PhoneNumber = Convert.ToString(_personnelDso["PhoneNumber"]),
                        HomeFloor = Convert.ToString(_personnelDso["HomeFloor"]),
                        LastModifiedTime = Convert.ToDateTime(_personnelDso["LastModifiedTime"])
                    };
                    // With all three batch numbers null or empty the person has no card to load,
                    // so the message is cut down to PersonID and sent as a delete.
                    if (string.IsNullOrEmpty(personnelMessage.BatchNumber1) && string.IsNullOrEmpty(personnelMessage.BatchNumber2) && string.IsNullOrEmpty(personnelMessage.BatchNumber3))
                    {
                        personnelMessage = new PersonnelMessage
                        {
                            PersonID = Convert.ToString(_personnelDso["PersonnelId"])
                        };
                        IsDelete = true;
                    }
                }
                else
                {
                    // Wiegand formats take card numbers from the person's credentials rather than
                    // the row. The result may be a delete message, or null if a card number fails
                    // to convert or the credential lookup fails.
                    personnelMessage = GetWiegandPersonnelMessage();
                }
            }
            else if (Types == FunctionTypes.PcpDeletion)
            {
                // A deletion needs only PersonID; no other column is read.
                personnelMessage = new PersonnelMessage
                {
                    PersonID = Convert.ToString(_personnelDso["PersonnelId"])
                };
                IsDelete = true;
            }
            //Verify if we need to update FirstName and LastName with PersonnelId as it helps in
            //verifing panel generated file against source file
            ElevatorSystem elevatorSystem = ElevatorSystem.GetEsbyObjectId(ObjectId);
            if (elevatorSystem != null && elevatorSystem.UsePersonnelNumber && personnelMessage != null)
            {
                personnelMessage.FamilyName = personnelMessage.PersonID;
                personnelMessage.FirstName = personnelMessage.PersonID; 
            }
            // personnelMessage is null when Types is neither insertion nor deletion, or when the
            // Wiegand lookup failed; progress is reported on both paths.
            if (personnelMessage != null)
            {
                if (elevatorSystem != null)
                {
                    // With ProgressCount 5 and PcpTotalCount 20, progress is reported as 4 of 20
                    // before the send.
                    PcpSentCountSynForPrgbar(ProgressCount - 1);
                    // When the manager is missing or disconnected, the message is not sent, but
                    // the counters and ProcessingCompleted below still run and the command still
                    // completes.
                    if (elevatorSystem.ComManager != null && elevatorSystem.ComManager.ConnectionStatus)
                        elevatorSystem.ComManager.DispatchPersonnelData(personnelMessage, IsDelete, InitCallTime);
                    if (PerformanceCounters.NetworkPerformanceAggregateForSync != null)
                    {
                        // Adds the ticks elapsed since InitCallTime to the aggregate and
                        // increments its base counter once per person.
                        PerformanceCounters.NetworkPerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - InitCallTime);
                        PerformanceCounters.AverageDurationBaseForPersonFetchForSync.Increment();
                        PerformanceCounters.NetworkPerformanceAggregateForSync.NextValue();
                    }
                    if (ProcessingCompleted != null)
                        ProcessingCompleted.Invoke(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));
                }
            }
            else
            {
                PcpSentCountSynForPrgbar(ProgressCount - 1);
                if (elevatorSystem != null)
                {
                    // No ProcessingCompleted event is raised on this path; ResumeNextInQueue moves
                    // the queue on directly.
                    elevatorSystem.QueueProcessor.ResumeNextInQueue(QueueIdentifier);
                }
            }
        }


        /// <summary>
        /// Starts from the row like the proprietary path, then replaces the card numbers and the
        /// validity window with those of the person's usable credentials. Returns null when the
        /// lookup or any card-number conversion fails.
        /// </summary>
        public PersonnelMessage GetWiegandPersonnelMessage()
        {
            PersonnelMessage personnelMessage = new PersonnelMessage
            {
                PersonID = Convert.ToString(_personnelDso["PersonnelId"]),
                FamilyName = Convert.ToString(_personnelDso["LastName"]),
                FirstName = Convert.ToString(_personnelDso["FirstName"]),
                Company = Convert.ToString(_personnelDso["CompanyName"]),
                Enterprise = "",
                Department = "",
                ProfileName = Convert.ToString(_personnelDso["ClearanceName"]),
                // Convert.ToDateTime(ToShortString(DateTime)) takes time as 12:00:00,
                // so the full date and time is formatted with ToString.
                EntryDate = Convert.ToDateTime(_personnelDso["ActivationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                ExitDate = Convert.ToDateTime(_personnelDso["ExpirationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                PhoneNumber = Convert.ToString(_personnelDso["PhoneNumber"]),
                HomeFloor = Convert.ToString(_personnelDso["HomeFloor"])
            };
            // Get Wiegand cardnumer from credential and set it as BatchNumber1
            int ValidWiegandsfound = 0;
            try
            {
                // PersonID binds to the ? placeholder in the filter.
                object[] parm = { personnelMessage.PersonID, };
                var creds =
                    ClientServerConnection.Instance.FindCollection(typeof(Credential),
                        "PersonnelId = ?", parm) as DataServiceCollection;
                // Now is read once, so every credential is judged against the same instant.
                DateTime currentaDtetime = DateTime.Now;
                if (creds != null && creds.Count > 0)
                {
                    DateTime personEntryTime = new DateTime();
                    DateTime personExitTime = new DateTime();
                    // index walks the credentials but batchno advances only on a qualifying one,
                    // so the loop ends after three card numbers and later credentials are not
                    // examined.
                    for (int batchno = 0, index = 0; index < creds.Count && batchno < 3; index++)
                    {
                        var cred = creds[index] as Credential;
                        // Until the first qualifying credential, each credential seeds the window
                        // with its own dates; the first qualifying one also seeds it, so the
                        // window starts exactly at that credential.
                        if (cred != null && batchno == 0)
                        {
                            personEntryTime = cred.ActivationDateTime;
                            personExitTime = cred.ExpirationDateTime;
                        }
                        // A credential qualifies when it is not disabled, lost, stolen or disabled
                        // by inactivity and has not yet expired.
                        if (cred != null && (!cred.Disabled && !cred.Lost && !cred.Stolen && !cred.DisabledByInactivity && cred.ExpirationDateTime >= currentaDtetime))
                        {
                            // A credential not yet active counts only when the elevator system
                            // allows future-activation cards.
                            if (cred.ActivationDateTime <= currentaDtetime
                                || ((JalvaroElevator)EsObject).UseFutureActivationCards)
                            {
                                ValidWiegandsfound += 1;
                                if (personEntryTime.ToString(CultureInfo.InvariantCulture) == "1/1/0001 12:00:00 AM")
                                {
                                    personEntryTime = cred.ActivationDateTime;
                                }
                                if (personExitTime.ToString(CultureInfo.InvariantCulture) == "1/1/0001 12:00:00 AM")
                                {
                                    personExitTime = cred.ExpirationDateTime;
                                }
                                // The window widens to the earliest activation and latest
                                // expiration: credentials running day 5 to day 60 and day 2 to day
                                // 30 give entry day 2 and exit day 60.
                                if (DateTime.Compare(cred.ActivationDateTime, personEntryTime) <= 0)
                                {
                                    personEntryTime = cred.ActivationDateTime;
                                }
                                if (DateTime.Compare(cred.ExpirationDateTime, personExitTime) >= 0)
                                {
                                    personExitTime = cred.ExpirationDateTime;
                                }
                                string wiegandCardNumber;
                                var wiegandCardFormat = new WeigandCardFormat();
                                // The format is looked up by the elevator system's ObjectID and
                                // the person's clearance name; one failed conversion abandons the
                                // whole person rather than sending fewer cards.
                                if (
                                    !wiegandCardFormat.GetWeigandCardNumber(
                                        ((JalvaroElevator)EsObject).CardFormatType, cred,
                            wiegandCardFormat.GetCardFormat(((CoreDevice)EsObject).ObjectID, personnelMessage.ProfileName), out wiegandCardNumber))
                                {
                                    string strMessage =
                                        String.Format(CultureInfo.InvariantCulture,
                                            "ElevatorSystem : {1}; SyncPersonnelData - Failed to sync Personnel - {0}: {2}",
                                            personnelMessage.PersonID, ((CoreDevice)EsObject).ObjectID, wiegandCardFormat.ErrorMessage);

                                    Helper.WriteTraceLog(strMessage);
                                    Helper.WriteErrorLog(strMessage);
                                    return null;
                                }
                                // batchno 0, 1 and 2 fill BatchNumber1, BatchNumber2 and
                                // BatchNumber3 in credential order.
                                switch (batchno)
                                {
                                    case 0:
                                        personnelMessage.BatchNumber1 = wiegandCardNumber;
                                        break;
                                    case 1:
                                        personnelMessage.BatchNumber2 = wiegandCardNumber;
                                        break;
                                    case 2:
                                        personnelMessage.BatchNumber3 = wiegandCardNumber;
                                        break;
                                }
                                batchno += 1;
                            }
                        }

                    }
                    // Reached only when credentials exist; if none qualified, these dates are
                    // discarded when the message becomes a delete below.
                    personnelMessage.EntryDate =
                        personEntryTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    personnelMessage.ExitDate =
                            personExitTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.StackTrace);
                string strMessage =
                    String.Format(CultureInfo.InvariantCulture,
                        "ElevatorSystem : {1}; SyncPersonnelData - Failed to sync Personnel - {0}: {2}",
                        personnelMessage.PersonID, ObjectId, exception.Message);
                Helper.WriteTraceLog(strMessage);
                Helper.WriteErrorLog(strMessage);
                // A failed lookup sends nothing, and the caller resumes the queue.
                return null;
            }
            // This check is reached only when the credential lookup succeeds, so a person with no
            // valid credential is sent as a delete.
            if (ValidWiegandsfound == 0)
            {
                personnelMessage = new PersonnelMessage
                {
                    PersonID = Convert.ToString(_personnelDso["PersonnelId"])
                };
                IsDelete = true;
            }
            return personnelMessage;
        }
        #endregion

        /// <summary>
        /// The row must hold every column that Process and GetWiegandPersonnelMessage read.
        /// </summary>
        public SyncPersonnelUsingStoredProc(CoreDSO personnel)
        {
            this._personnelDso = personnel;
        }

        /// <summary>
        /// Sends a SynchronizeProgress for ObjectId, with EsObject, through the client interface
        /// engine's Notify service. A DataServiceException is logged so a failed progress update
        /// does not stop the sync; other exceptions propagate to Process.
        /// </summary>
        public void PcpSentCountSynForPrgbar(int pcpSentCountSynForPrgbar)
        {

            try
            {
                var synchronizeProgressArgs = new SynchronizeProgress(ObjectId, PcpTotalCount, pcpSentCountSynForPrgbar);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", new object[] { EsObject, synchronizeProgressArgs, true });

            }
            catch (DataServiceException ex)
            {
                string exMessage = String.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnelUsingStoredProc.PcpSentCountSynForPrgbar().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(exMessage);
                Helper.WriteTraceLog(exMessage);
            }
        }
    }
}
