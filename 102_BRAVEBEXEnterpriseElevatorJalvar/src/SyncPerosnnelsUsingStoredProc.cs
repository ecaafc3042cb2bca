/*
 * Builds a personnel message from one personnel record and sends it to the elevator system found
 * by ObjectId, then reports progress to clients, updates performance counters and raises
 * ProcessingCompleted. For the Standard card format the stored batch values are copied as they
 * are; for any other format getWiegandPersonnelMessage encodes each credential's facility code and
 * card number into a hex batch string. The record comes in through the constructor, while
 * esObject, ObjectId, ProgressCount, PCPTotalCount and InitCallTime must be set before Process is
 * called, because Process reads esObject.CardFormatType without a null check.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.EventArgs;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
	/// <summary>
	/// Queued command that handles one personnel record per instance; the queue sets its properties
	/// and then calls Process.
	/// </summary>
	internal class SyncPerosnnelsUsingStoredProc : ICommand
	{
		#region Local Data
        /// <summary>
        /// Record read by column name; it is the only source of the message fields and batch
        /// credentials.
        /// </summary>
        private readonly CoreDSO personnelDSO;
        #endregion Local Data
		#region	Properties
		public int QueueIdentifier {get;set;}
		public bool IsResponseNeeded {get;set;}
		public int RetryCount {get;set;}
		public int ObjectId {get;set;}
		public int EsObjectID {get;set;}
		public FunctionTypes Types {get;set;}
		public int Timeout {get;set;}
        public JalvaroElevatorObject esObject { get; set; }
        /// <summary>
        /// Elapsed time is computed as DateTime.UtcNow.Ticks minus this value, so it is meaningful
        /// only when taken from the same UTC tick clock; it is also passed on to
        /// DispatchPersonnelData.
        /// </summary>
        public long InitCallTime { get; set; }
		#endregion	
		#region Additional Declarations
        /// <summary>
        /// Raised only at the end of Process, and only when a message was built and the elevator
        /// system was found.
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;
		#endregion Additional Declarations
        /// <summary>
        /// Process reports ProgressCount - 1 as the sent count, e.g. ProgressCount 5 reports 4 of
        /// PCPTotalCount.
        /// </summary>
        public int ProgressCount { get; set; }
        /// <summary>
        /// Total passed to SynchronizeProgress alongside the sent count.
        /// </summary>
        public int PCPTotalCount { get; set; }

        /// <summary>
        /// Creates the command for the given personnel record.
        /// </summary>
        /// <param name="personnel">Personnel record.</param>
        public SyncPerosnnelsUsingStoredProc(CoreDSO personnel)
        {
            // Stored without a null check; every indexer read in this class would fail if it were
            // null.
            personnelDSO = personnel;
        }
		#region Interface Implementations

		/// <summary> 
		/// This method Process the Created command queue.
		/// </summary>
		/// <param>No Param</param>
		/// <returns>No Return</returns> 
		public void Process()
		{

            PersonnelMessage personnelMessage = null;
            // Only Standard copies Batch1 to Batch3 directly; every other format value takes the
            // Wiegand encoding path.
            if (esObject.CardFormatType == CardFormatTypeEnum.Standard)
            {
                 // Dates are written with the invariant culture as "yyyy-MM-dd HH:mm:ss", and
                 // Enterprise and Department are always empty.
                 personnelMessage = new PersonnelMessage
                {

                    PersonID = Convert.ToString(personnelDSO["PersonnelId"]),
                    FamilyName = Convert.ToString(personnelDSO["LastName"]),
                    FirstName = Convert.ToString(personnelDSO["FirstName"]),
                    Company = Convert.ToString(personnelDSO["CompanyName"]),
                    Enterprise = "",
                    Department = "",
                    ProfileName = Convert.ToString(personnelDSO["ClearanceName"]),
                    BatchNumber1 = Convert.ToString(personnelDSO["Batch1"]),
                    BatchNumber2 = Convert.ToString(personnelDSO["Batch2"]),
                    BatchNumber3 = Convert.ToString(personnelDSO["Batch3"]),
                    EntryDate = Convert.ToDateTime(personnelDSO["ActivationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    ExitDate = Convert.ToDateTime(personnelDSO["ExpirationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    PhoneNumber = Convert.ToString(personnelDSO["PhoneNumber"]),
                    HomeFloor = Convert.ToString(personnelDSO["HomeFloor"])
                    
                };
            }
                 else
                 {
                     // Returns a message even when encoding fails, with only the batch numbers set
                     // before the failure.
                     personnelMessage = getWiegandPersonnelMessage();
                 }
                // Looks up the elevator by ObjectId, not by EsObjectID.
                ElevatorSystem selectedElevator = ElevatorSystem.GetEsbyObjectId(ObjectId);

                // When the elevator uses personnel numbers, both name fields take the PersonID,
                // e.g. PersonID "1042" gives FirstName and FamilyName "1042".
                if (selectedElevator != null && selectedElevator.UsePersonnelNumber && personnelMessage != null)
                {
                    personnelMessage.FamilyName = personnelMessage.PersonID;
                    personnelMessage.FirstName = personnelMessage.PersonID;
                }

            // If the elevator is not found, no progress is reported, nothing is sent and
            // ProcessingCompleted is not raised.
            if (personnelMessage != null && selectedElevator!=null)
                {
                    // Progress is reported before dispatch and whether or not the connection is
                    // up.
                    PcpSentCountSynForPrgbar(ProgressCount - 1);
                // When disconnected the message is skipped, but the counters are still updated and
                // completion is still raised.
                if (selectedElevator.ComManager != null && selectedElevator.ComManager.ConnectionStatus)
                {
                    selectedElevator.ComManager.DispatchPersonnelData(personnelMessage, false, InitCallTime);
                }
               
                        // The aggregate counter gains the elapsed ticks and the base counter gains
                        // one, so together they form an average duration per sync fetch.
                        if (PerformanceCounters.NetworkPerformanceAggregateForSync != null)
                        {

                            PerformanceCounters.NetworkPerformanceAggregateForSync.IncrementBy(DateTime.UtcNow.Ticks - InitCallTime);
                            PerformanceCounters.AverageDurationBaseForPersonFetchForSync.Increment();
                            PerformanceCounters.NetworkPerformanceAggregateForSync.NextValue();
                        }

                if (ProcessingCompleted != null)
                {
                    // Passes QueueIdentifier back so the queue can match the completion to this
                    // command.
                    ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));

                }
                }
			
		}

        #endregion Interface Implementations

        /// <summary>
        /// This method returns the PersonnelMessage fo Wiegand Card Format Type.
        /// </summary>
        /// <param>NO Param</param>
        /// <returns>PersonnelMessage</returns> 
        public PersonnelMessage getWiegandPersonnelMessage()
        {
                // Same fields as the Standard message except the batch numbers, which are filled
                // in below per credential slot.
                PersonnelMessage personnelMessageForWiegand = new PersonnelMessage
                {

                    PersonID = Convert.ToString(personnelDSO["PersonnelId"]),
                    FamilyName = Convert.ToString(personnelDSO["LastName"]),
                    FirstName = Convert.ToString(personnelDSO["FirstName"]),
                    Company = Convert.ToString(personnelDSO["CompanyName"]),
                    Enterprise = "",
                    Department = "",
                    ProfileName = Convert.ToString(personnelDSO["ClearanceName"]),
                    EntryDate = Convert.ToDateTime(personnelDSO["ActivationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    ExitDate = Convert.ToDateTime(personnelDSO["ExpirationDateTime"]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    PhoneNumber = Convert.ToString(personnelDSO["PhoneNumber"]),
                    HomeFloor = Convert.ToString(personnelDSO["HomeFloor"])

                };

                // Any exception is caught here, so the message is returned with whatever batch
                // numbers were set before it.
                try
                {
                    string batchNumber = "";
                    // Starts at -1 and is replaced by the out value of
                    // GetCardFormatFieldsForWiegandFormat.
                    int parityMask = -1;
                    switch (esObject.CardFormatType)
                    {
                        // FormatA turns the generated binary string into hex, left padded to 16
                        // hex digits.
                        case CardFormatTypeEnum.FormatA:
                            // Card format fields are looked up by the device's ObjectID and the
                            // personnel's clearance name.
                            DataServiceCollection cardFormatFields = Helper.GetCardFormatFieldsForWiegandFormat(((LanneDex.CrossFire.Common.DataServiceLayer.CoreDevice)esObject).ObjectID, personnelMessageForWiegand.ProfileName, out parityMask);


                            if (cardFormatFields != null && cardFormatFields.Count > 0)
                            {
                                // Three credential slots, read from columns such as "B2FC" and
                                // "B2CN" for slot 2.
                                for (int i = 1; i <= 3; i++)
                                {
                                    string facilityCode = Convert.ToString(personnelDSO["B" + i + "FC"]);
                                    string cardNumber = Convert.ToString(personnelDSO["B" + i + "CN"]);
                                    // A slot with an empty card number is skipped, and its batch
                                    // number is left unset.
                                    if (!string.IsNullOrEmpty(cardNumber))
                                    {
                                        if (string.IsNullOrEmpty(facilityCode))
                                        {
                                            // A missing facility code is encoded as "0".
                                            facilityCode = "0";
                                        }
                                        batchNumber = Helper.GenerateWiegandFormatCardNumber(facilityCode, cardNumber, cardFormatFields, parityMask, out parityMask);

                                        batchNumber.PadLeft(64, '0');
                                        batchNumber = Helper.ConvertBinaryStringToHexString(batchNumber);
                                        // 16 hex digits correspond to 64 bits.
                                        batchNumber = batchNumber.PadLeft(16, '0');
                                        switch (i)
                                        {
                                            case 1:
                                                personnelMessageForWiegand.BatchNumber1 = batchNumber;
                                                break;
                                            case 2:
                                                personnelMessageForWiegand.BatchNumber2 = batchNumber;
                                                break;
                                            case 3:
                                                personnelMessageForWiegand.BatchNumber3 = batchNumber;
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                }

                            }

                            break;
                        // FormatB pads the binary string on the right to 64 bits, keeping the last
                        // 8 bits for the parity mask when it is positive.
                        case CardFormatTypeEnum.FormatB:
                            DataServiceCollection cardFormatFieldsForFormatB = Helper.GetCardFormatFieldsForWiegandFormat(((LanneDex.CrossFire.Common.DataServiceLayer.CoreDevice)esObject).ObjectID, personnelMessageForWiegand.ProfileName, out parityMask);

                            if (cardFormatFieldsForFormatB != null && cardFormatFieldsForFormatB.Count > 0)
                            {
                                for (int i = 1; i <= 3; i++)
                                {
                                    string facilityCode = Convert.ToString(personnelDSO["B" + i + "FC"]);
                                    string cardNumber = Convert.ToString(personnelDSO["B" + i + "CN"]);
                                    if (!string.IsNullOrEmpty(cardNumber))
                                    {
                                        if (string.IsNullOrEmpty(facilityCode))
                                        {
                                            facilityCode = "0";
                                        }
                                        batchNumber = Helper.GenerateWiegandFormatCardNumber(facilityCode, cardNumber, cardFormatFieldsForFormatB, parityMask, out parityMask);
                                        if (parityMask > 0)
                                        {
                                            // E.g. parityMask 5 becomes "00000101", appended after
                                            // the card bits are padded to 56.
                                            string parityMaskValueInBinary = Helper.ConvertDecimalToBinaryString((uint)parityMask).PadLeft(8, '0');
                                           batchNumber = batchNumber.PadRight(56, '0') + parityMaskValueInBinary;
                                        }
                                        else
                                        {
                                            // With no positive parity mask, all 64 bits are card
                                            // data plus trailing zeros.
                                            batchNumber = batchNumber.PadRight(64, '0');
                                        }
                                        // Unlike FormatA, the hex result is not left padded here.
                                        batchNumber = Helper.ConvertBinaryStringToHexString(batchNumber);
                                        switch (i)
                                        {
                                            case 1:
                                                personnelMessageForWiegand.BatchNumber1 = batchNumber;
                                                break;
                                            case 2:
                                                personnelMessageForWiegand.BatchNumber2 = batchNumber;
                                                break;
                                            case 3:
                                                personnelMessageForWiegand.BatchNumber3 = batchNumber;
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                }

                            }
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The failure is written only to the console stack trace and is not logged.
                    Console.WriteLine(ex.StackTrace);

                }

            
            return personnelMessageForWiegand;
        }
        /// <summary>
        /// This method notifies the clients about the synchronization progress.
        /// </summary>
        /// <param name="PcpSentCountSynForPrgbar">Number of records sent so far.</param>
        public void PcpSentCountSynForPrgbar(int PcpSentCountSynForPrgbar)
        {
            // Only DataServiceException is caught; other exceptions propagate into Process before
            // dispatch.
            try
            {
                var info = new SynchronizeProgress(ObjectId, PCPTotalCount, PcpSentCountSynForPrgbar);
                // Calls Notify on the client interface engine, named by its full type name, with
                // the elevator object, the progress and true.
                ClientServerConnection.Instance.ServiceRequest(((System.Type)typeof(LanneDex.CrossFire.Common.ClientInterfaceLayer.IClientInterfaceEngine)).FullName,
                                  "Notify", new object[] { esObject, info, true});
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                // The same message goes to both the error log and the trace log.
                var msg = String.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonnel.cs.PcpSentCountSynForPrgbar().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(msg);
                Helper.WriteTraceLog(msg);

            }

        }
	}
}
