/*
 * Turns one live-reporting XML message from an elevator system into report objects and hands each
 * one to the elevator driver for journalling. Process loads the payload and walks every
 * FailedAllocation, Allocation, Access and Availability element at any depth, grouped in that
 * order by kind rather than in document order. It fills a report object from each element's
 * attributes. Zone and floor numbers are replaced by names from data-service lookups scoped to
 * ElevatorObj.ObjectID, personnel numbers are resolved to Personnel records, and GetCompanyName
 * picks a company text according to ElevatorObj.CompanyName. In every case the finally block
 * resumes the live-report queue.
 */
using System;
using System.Linq;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using System.Xml;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Queue command: callers set Recivingxml and ElevatorObj before Process runs, and the
    /// remaining members fill out the ICommand contract.
    /// </summary>
    class DispatchLiveReportingData : ICommand
    {
        public bool IsResponseNeeded
        {
            get;
            set;
        }
        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        public int QueueIdentifier
        {
            get;
            set;
        }
        public int RetryCount
        {
            get;
            set;
        }
        public int Timeout
        {
            get;
            set;
        }
        /// <summary>
        /// Raw message text; it is parsed only when it contains an XML declaration, and it must
        /// then be well-formed or LoadXml throws into the catch in Process.
        /// </summary>
        public string Recivingxml
        {
            get;
            set;
        }
        /// <summary>
        /// Elevator system the message belongs to. Process dereferences it without a null check,
        /// including in finally, so it must be set. Its ObjectID scopes every zone and floor
        /// lookup, its CompanyName selects the company text, and its QueueProcessor is resumed
        /// afterwards.
        /// </summary>
        public ElevatorSystem ElevatorObj
        {
            get;
            set;
        }

        /// <summary>
        /// Parses and dispatches the whole message in one pass. Any exception not handled inside a
        /// lookup ends processing where it occurs, so later elements and every later element kind
        /// are not dispatched, while reports already sent stay sent.
        /// </summary>
        public void Process()
        {
            try
            {
                // Only text carrying an XML declaration is parsed; empty, null or plain-text
                // payloads are skipped silently and reach the finally block, which alone resumes the
                // queue (a completion event with no response needed would resume it a second time,
                // dropping the next report unprocessed).
                if (!string.IsNullOrEmpty(Recivingxml) && Recivingxml.Contains("<?xml"))
                {
                    XmlDocument xdoc = new XmlDocument();
                    // Shared by the FailedAllocation, Allocation and Access loops and reset at the
                    // start of each element, so a match from one element never reaches the next
                    // element's driver call.
                    JalvaroZoneFloorMap ZoneExists = null;
                    JalvaroZoneFloorMap FloorExists = null;
                    ElevatorSystem elevatorObject = ElevatorObj;
                    JalvaroElevatorObject ElevatorNames = ElevatorsNames(ElevatorObj.ObjectID);
                    // An XML declaration alone does not guarantee valid XML: malformed text throws
                    // XmlException here, it is caught below, and nothing is dispatched.
                    xdoc.LoadXml(Recivingxml);
                    // The "//" path matches FailedAllocation elements at any depth, not only
                    // direct children of the root.
                    foreach (XmlNode NodeData in xdoc.SelectNodes("//FailedAllocation"))
                    {
                        LiveReportingFailedCarAllocation FailedAllocate = new LiveReportingFailedCarAllocation();
                        ZoneExists = null;
                        FloorExists = null;
                        // The bank is named by the element's parent, not by an attribute of the
                        // element itself.
                        FailedAllocate.BankName = FindElevatorBankName(NodeData.ParentNode);
                        if (NodeData.SelectSingleNode("@type") != null)
                            FailedAllocate.Type = NodeData.SelectSingleNode("@type").Value;
                        if (NodeData.SelectSingleNode("@tid") != null)
                            FailedAllocate.TiD = NodeData.SelectSingleNode("@tid").Value;
                        if (NodeData.SelectSingleNode("@personalNo") != null)
                            FailedAllocate.PersonalNo = NodeData.SelectSingleNode("@personalNo").Value;
                        if (NodeData.SelectSingleNode("@firstname") != null)
                            FailedAllocate.FirstName = NodeData.SelectSingleNode("@firstname").Value;
                        if (NodeData.SelectSingleNode("@lastname") != null)
                            FailedAllocate.LastName = NodeData.SelectSingleNode("@lastname").Value;
                        if (NodeData.SelectSingleNode("@dept") != null)
                            FailedAllocate.Dept = NodeData.SelectSingleNode("@dept").Value;
                        if (NodeData.SelectSingleNode("@date") != null)
                            FailedAllocate.DateAndTime = NodeData.SelectSingleNode("@date").Value;
                        // Date and time are joined with one space: date "D" and time "T" give "D
                        // T", time alone gives "T", and date alone stays "D".
                        if (NodeData.SelectSingleNode("@time") != null)
                        {
                            if (!string.IsNullOrEmpty(FailedAllocate.DateAndTime))
                                FailedAllocate.DateAndTime = FailedAllocate.DateAndTime + " " + NodeData.SelectSingleNode("@time").Value;
                            else
                                FailedAllocate.DateAndTime = NodeData.SelectSingleNode("@time").Value;
                        }

                        // Matching is case-insensitive after lowering, so "No Lift" selects the
                        // "no lift" branch. A missing or unknown type matches no case, and only
                        // the common attributes read above are sent. Attribute names stay
                        // case-sensitive, so these branches read "Reason", "ID", "SOM" and "PIN"
                        // with those exact capitals.
                        switch ((FailedAllocate.Type ?? string.Empty).ToLower())
                        {
                            case "no access":
                                // The floor is resolved by floor number, but the match is stored
                                // in ZoneExists. The driver therefore receives it in the zone
                                // argument while FloorExists stays null. Without a map entry, the
                                // raw floor number stays in Floor.
                                if (NodeData.SelectSingleNode("@floor") != null)
                                {
                                    FailedAllocate.Floor = NodeData.SelectSingleNode("@floor").Value;
                                    ZoneExists = FindFloorNameBasedonNumber(FailedAllocate.Floor, ElevatorObj.ObjectID);
                                    if (ZoneExists != null)
                                    {
                                        FailedAllocate.Floor = ZoneExists.Name;
                                    }
                                }

                                if (NodeData.SelectSingleNode("@Reason") != null)
                                    FailedAllocate.Reason = NodeData.SelectSingleNode("@Reason").Value;
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;

                                break;
                            case "no lift":
                                // The zone is resolved by zone number and shown by the map's
                                // ZoneName. The floor below uses the separate floor lookup and the
                                // map's Name, and each match goes to the driver in its own
                                // argument.
                                if (NodeData.SelectSingleNode("@zone") != null)
                                {
                                    FailedAllocate.Zone = NodeData.SelectSingleNode("@zone").Value;
                                    ZoneExists = FindZoneNameBasedonNumber(FailedAllocate.Zone, ElevatorObj.ObjectID);
                                    if (ZoneExists != null)
                                    {
                                        FailedAllocate.Zone = ZoneExists.ZoneName;
                                    }
                                }
                                if (NodeData.SelectSingleNode("@floor") != null)
                                {
                                    FailedAllocate.Floor = NodeData.SelectSingleNode("@floor").Value;
                                    FloorExists = FindFloorNameBasedonNumber(FailedAllocate.Floor, ElevatorObj.ObjectID);
                                    if (FloorExists != null)
                                    {
                                        FailedAllocate.Floor = FloorExists.Name;
                                    }
                                }
                                if (NodeData.SelectSingleNode("@Reason") != null)
                                    FailedAllocate.Reason = NodeData.SelectSingleNode("@Reason").Value;
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;

                                break;
                            // Validity-period failures carry only the user id beyond the common
                            // fields.
                            case "user expired":
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;
                                break;
                            case "user not yet valid":
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;
                                break;
                            case "invalid som":

                                if (NodeData.SelectSingleNode("@SOM") != null)
                                    FailedAllocate.SOM = NodeData.SelectSingleNode("@SOM").Value;
                                if (NodeData.SelectSingleNode("@Reason") != null)
                                    FailedAllocate.Reason = NodeData.SelectSingleNode("@Reason").Value;
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;
                                break;
                            // PIN and card failures keep the SOM alongside the detail that
                            // identifies the attempt: the PIN here, the card type and number in
                            // the next case.
                            case "invalid pin":

                                if (NodeData.SelectSingleNode("@SOM") != null)
                                    FailedAllocate.SOM = NodeData.SelectSingleNode("@SOM").Value;
                                if (NodeData.SelectSingleNode("@PIN") != null)
                                    FailedAllocate.PIN = NodeData.SelectSingleNode("@PIN").Value;
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;
                                break;
                            case "invalid card":

                                if (NodeData.SelectSingleNode("@SOM") != null)
                                    FailedAllocate.SOM = NodeData.SelectSingleNode("@SOM").Value;
                                if (NodeData.SelectSingleNode("@cardType") != null)
                                    FailedAllocate.CardType = NodeData.SelectSingleNode("@cardType").Value;
                                if (NodeData.SelectSingleNode("@cardNumber") != null)
                                    FailedAllocate.CardNumber = NodeData.SelectSingleNode("@cardNumber").Value;
                                if (NodeData.SelectSingleNode("@ID") != null)
                                    FailedAllocate.UserID = NodeData.SelectSingleNode("@ID").Value;
                                break;
                        }
                        // For failed allocations, personalNo is looked up exactly as given,
                        // without a numeric check, and only when it is non-empty. A missing or
                        // unmatched record leaves personnelData null, and GetCompanyName then
                        // returns an empty string.
                        LanneDex.NextGen.Common.SecurityObjects.Personnel personnelData = null;
                        if (!string.IsNullOrEmpty(FailedAllocate.PersonalNo))
                        {
                            personnelData = FindPersonnelsBasedonNames(FailedAllocate.PersonalNo);
                        }

                        // Sent once for each FailedAllocation element, whichever type branch ran.
                        ElevatorDriver.ElevatorDriverInstance.FailedAllocationMessage(elevatorObject, FailedAllocate,
                            personnelData, ZoneExists, FloorExists, GetCompanyName(personnelData));
                    }
                    foreach (XmlNode NodeData in xdoc.SelectNodes("//Allocation"))
                    {
                        LiveReportingCarAllocation Allocate = new LiveReportingCarAllocation();

                        ZoneExists = null;
                        FloorExists = null;
                        Allocate.PersonalNo = null;

                        Allocate.BankName = FindElevatorBankName(NodeData.ParentNode);
                        if (NodeData.SelectSingleNode("@personalNo") != null)
                            Allocate.PersonalNo = NodeData.SelectSingleNode("@personalNo").Value;
                        if (NodeData.SelectSingleNode("@individualID") != null)
                            Allocate.IndividualID = NodeData.SelectSingleNode("@individualID").Value;
                        if (NodeData.SelectSingleNode("@firstname") != null)
                            Allocate.FirstName = NodeData.SelectSingleNode("@firstname").Value;
                        if (NodeData.SelectSingleNode("@lastname") != null)
                            Allocate.LastName = NodeData.SelectSingleNode("@lastname").Value;
                        if (NodeData.SelectSingleNode("@dept") != null)
                            Allocate.Dept = NodeData.SelectSingleNode("@dept").Value;
                        if (NodeData.SelectSingleNode("@date") != null)
                            Allocate.DateAndTime = NodeData.SelectSingleNode("@date").Value;
                        if (NodeData.SelectSingleNode("@time") != null)
                        {
                            if (!string.IsNullOrEmpty(Allocate.DateAndTime))
                                Allocate.DateAndTime = Allocate.DateAndTime + " " + NodeData.SelectSingleNode("@time").Value;
                            else
                                Allocate.DateAndTime = NodeData.SelectSingleNode("@time").Value;
                        }


                        // Allocation endpoints come from the start and dest attributes.
                        if (NodeData.SelectSingleNode("@start") != null)
                            Allocate.Origin = NodeData.SelectSingleNode("@start").Value;
                        if (NodeData.SelectSingleNode("@dest") != null)
                            Allocate.Destination = NodeData.SelectSingleNode("@dest").Value;

                        // Both start and dest are resolved by zone number, not floor number, and
                        // replaced by the map's Name. The start match travels as the zone argument
                        // and the dest match as the floor argument. An unmatched value keeps its
                        // raw number.
                        if (!string.IsNullOrEmpty(Allocate.Origin))
                        {
                            ZoneExists = FindZoneNameBasedonNumber(Allocate.Origin, ElevatorObj.ObjectID);
                            if (ZoneExists != null)
                            {
                                Allocate.Origin = ZoneExists.Name;
                            }
                        }

                        if (!string.IsNullOrEmpty(Allocate.Destination))
                        {
                            FloorExists = FindZoneNameBasedonNumber(Allocate.Destination, ElevatorObj.ObjectID);
                            if (FloorExists != null)
                            {
                                Allocate.Destination = FloorExists.Name;
                            }
                        }
                        // Chooses the lookup key. A positive personalNo wins, otherwise a positive
                        // individualID is used: personalNo "0" with individualID "57" gives "57",
                        // and both "0" leave the key empty. A non-numeric or empty value makes
                        // Convert.ToInt32 throw FormatException, which ends the whole message in
                        // the outer catch.
                        string PersonnelId = string.Empty;
                        if (Allocate.PersonalNo != null && Convert.ToInt32(Allocate.PersonalNo) > 0)
                        {
                            PersonnelId = Allocate.PersonalNo;
                        }
                        else if (Allocate.IndividualID != null && Convert.ToInt32(Allocate.IndividualID) > 0)
                        {
                            PersonnelId = Allocate.IndividualID;
                        }
                        // Fallback order is a found Personnel record with company text, else names
                        // from the XML when either first or last name is present, else an
                        // anonymous allocation. An id with no matching record falls through to the
                        // same name test as no id at all.
                        if (!string.IsNullOrEmpty(PersonnelId))
                        {
                            Personnel personeldata = FindPersonnelsBasedonNames(PersonnelId);
                            if (personeldata != null)
                            {
                                // Only this branch resolves company text, because only it has a
                                // Personnel record to read from.
                                ElevatorDriver.ElevatorDriverInstance.CarAllocationMessageWithPersonalObject(personeldata, elevatorObject, Allocate, ZoneExists, FloorExists,
                                   GetCompanyName(personeldata));
                                Helper.WriteTraceLog("CarAllocationJournelled for With Personnel Object");
                            }
                            else if (!string.IsNullOrEmpty(Allocate.FirstName) || !string.IsNullOrEmpty(Allocate.LastName))
                            {
                                ElevatorDriver.ElevatorDriverInstance.CarAllocationMessageWithPersonalDetails(elevatorObject, Allocate, ZoneExists, FloorExists);
                                Helper.WriteTraceLog("CarAllocationJournelled for With Personnel Details");
                            }
                            else
                            {
                                ElevatorDriver.ElevatorDriverInstance.CarAllocationMessageWithoutPersonalDetails(elevatorObject, Allocate, ZoneExists, FloorExists);
                                Helper.WriteTraceLog("CarAllocationJournelled for WithOut Personnel");
                            }
                        }
                        else if (!string.IsNullOrEmpty(Allocate.FirstName) || !string.IsNullOrEmpty(Allocate.LastName))
                        {
                            ElevatorDriver.ElevatorDriverInstance.CarAllocationMessageWithPersonalDetails(elevatorObject, Allocate, ZoneExists, FloorExists);
                            Helper.WriteTraceLog("CarAllocationJournelled for With Personnel Details");
                        }
                        else
                        {
                            ElevatorDriver.ElevatorDriverInstance.CarAllocationMessageWithoutPersonalDetails(elevatorObject, Allocate, ZoneExists, FloorExists);
                            Helper.WriteTraceLog("CarAllocationJournelled for WithOut Personnel");
                        }
                    }
                    // Access elements follow the Allocation pattern, adding the action attribute
                    // and taking endpoints from "from" and "to".
                    foreach (XmlNode NodeData in xdoc.SelectNodes("//Access"))
                    {
                        LiveReportingAccess Access = new LiveReportingAccess();
                        ZoneExists = null;
                        FloorExists = null;
                        Access.PersonalNo = null;
                        Access.BankName = FindElevatorBankName(NodeData.ParentNode);
                        if (NodeData.SelectSingleNode("@action") != null)
                            Access.Action = NodeData.SelectSingleNode("@action").Value;
                        if (NodeData.SelectSingleNode("@personalNo") != null)
                            Access.PersonalNo = NodeData.SelectSingleNode("@personalNo").Value;
                        if (NodeData.SelectSingleNode("@individualID") != null)
                            Access.IndividualID = NodeData.SelectSingleNode("@individualID").Value;
                        if (NodeData.SelectSingleNode("@firstname") != null)
                            Access.FirstName = NodeData.SelectSingleNode("@firstname").Value;
                        if (NodeData.SelectSingleNode("@lastname") != null)
                            Access.LastName = NodeData.SelectSingleNode("@lastname").Value;
                        if (NodeData.SelectSingleNode("@dept") != null)
                            Access.Dept = NodeData.SelectSingleNode("@dept").Value;
                        if (NodeData.SelectSingleNode("@date") != null)
                            Access.DateAndTime = NodeData.SelectSingleNode("@date").Value;
                        if (NodeData.SelectSingleNode("@time") != null)
                        {
                            if (!string.IsNullOrEmpty(Access.DateAndTime))
                                Access.DateAndTime = Access.DateAndTime + " " + NodeData.SelectSingleNode("@time").Value;
                            else
                                Access.DateAndTime = NodeData.SelectSingleNode("@time").Value;
                        }

                        // As with Allocation, both ends are resolved by zone number. The from
                        // match travels as the zone argument and the to match as the floor
                        // argument.
                        if (NodeData.SelectSingleNode("@from") != null)
                        {
                            Access.Origin = NodeData.SelectSingleNode("@from").Value;
                            ZoneExists = FindZoneNameBasedonNumber(Access.Origin, ElevatorObj.ObjectID);
                            if (ZoneExists != null)
                            {
                                Access.Origin = ZoneExists.Name;
                            }
                        }
                        if (NodeData.SelectSingleNode("@to") != null)
                        {
                            Access.Destination = NodeData.SelectSingleNode("@to").Value;

                            FloorExists = FindZoneNameBasedonNumber(Access.Destination, ElevatorObj.ObjectID);
                            if (FloorExists != null)
                            {
                                Access.Destination = FloorExists.Name;
                            }
                        }

                        // Same key choice as for Allocation, including the FormatException on
                        // non-numeric ids.
                        string PersonnelId = string.Empty;
                        if (Access.PersonalNo != null && Convert.ToInt32(Access.PersonalNo) > 0)
                        {
                            PersonnelId = Access.PersonalNo;
                        }
                        else if (Access.IndividualID != null && Convert.ToInt32(Access.IndividualID) > 0)
                        {
                            PersonnelId = Access.IndividualID;
                        }
                        // Same three-way fallback as Allocation; here only the branch with a
                        // Personnel record writes a trace line.
                        if (!string.IsNullOrEmpty(PersonnelId))
                        {
                            Personnel personeldata = FindPersonnelsBasedonNames(PersonnelId);
                            if (personeldata != null)
                            {
                                ElevatorDriver.ElevatorDriverInstance.AccessMessageWithPersonalObject(personeldata, elevatorObject, Access, ZoneExists, FloorExists,
                                    GetCompanyName(personeldata));
                                Helper.WriteTraceLog("CarAllocationJournelled for With Personnel");
                            }
                            else if (!string.IsNullOrEmpty(Access.FirstName) || !string.IsNullOrEmpty(Access.LastName))
                            {
                                ElevatorDriver.ElevatorDriverInstance.AccessMessageWithPersonalDetails(elevatorObject, Access, ZoneExists, FloorExists);
                            }
                            else
                            {
                                ElevatorDriver.ElevatorDriverInstance.AccessMessageWithoutPersonalDetails(elevatorObject, Access, ZoneExists, FloorExists);

                            }
                        }
                        else if (!string.IsNullOrEmpty(Access.FirstName) || !string.IsNullOrEmpty(Access.LastName))
                        {
                            ElevatorDriver.ElevatorDriverInstance.AccessMessageWithPersonalDetails(elevatorObject, Access, ZoneExists, FloorExists);

                        }
                        else
                        {
                            ElevatorDriver.ElevatorDriverInstance.AccessMessageWithoutPersonalDetails(elevatorObject, Access, ZoneExists, FloorExists);
                        }
                    }
                    // Availability elements carry no person or location, so the zone and floor
                    // lookups are skipped and both driver calls receive null for them.
                    foreach (XmlNode NodeData in xdoc.SelectNodes("//Availability"))
                    {
                        // Each Availability element is written to the trace log verbatim before
                        // any attribute is read.
                        Helper.WriteTraceLog("LiveReportingAvailability: " + NodeData.OuterXml);
                        LiveReportingCarAvailability Available = new LiveReportingCarAvailability();
                        Available.BankName = FindElevatorBankName(NodeData.ParentNode);
                        if (NodeData.SelectSingleNode("@state") != null)
                            Available.State = NodeData.SelectSingleNode("@state").Value;
                        if (NodeData.SelectSingleNode("@car") != null)
                            Available.Car = NodeData.SelectSingleNode("@car").Value;
                        if (NodeData.SelectSingleNode("@date") != null)
                            Available.DateAndTime = NodeData.SelectSingleNode("@date").Value;
                        if (NodeData.SelectSingleNode("@time") != null)
                        {
                            if (Available.DateAndTime != null && !Available.DateAndTime.Equals(string.Empty))
                            {
                                Available.DateAndTime = Available.DateAndTime + " " + NodeData.SelectSingleNode("@time").Value;
                            }
                            else
                            {
                                Available.DateAndTime = NodeData.SelectSingleNode("@time").Value;
                            }
                        }
                        // The state test is exact and case-sensitive. Only "SOM" reads som_code
                        // and som_name and takes the SOM call; "som" or any other state takes the
                        // call without SOM.
                        if (Available.State == "SOM")
                        {
                            if (NodeData.SelectSingleNode("@som_code") != null)
                                Available.SOM_Code = NodeData.SelectSingleNode("@som_code").Value;
                            if (NodeData.SelectSingleNode("@som_name") != null)
                                Available.SOM_Name = NodeData.SelectSingleNode("@som_name").Value;

                            ElevatorDriver.ElevatorDriverInstance.AvailabilitywithSOM(elevatorObject, Available, null, null);
                            Helper.WriteTraceLog("Availability messages with SOM Journelled");
                        }
                        else
                        {
                            ElevatorDriver.ElevatorDriverInstance.AvailabilitywithoutSom(elevatorObject, Available, null, null);
                            Helper.WriteTraceLog("Availability messages without SOM Journelled");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, to both the error and trace logs, and no
                // stack trace is kept. The exception is swallowed so that Process returns normally
                // after the finally block.
                string strDetails = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DispatchliveReportData.Process().Exception Details: {0}", e.Message);
                Helper.WriteErrorLog(strDetails);
                Helper.WriteTraceLog(strDetails);
            }
            finally
            {
                // The queue id comes from ElevatorDriver.ElevatorInterface.LiveReportQueueId, not
                // from this command's QueueIdentifier property. If ElevatorObj is null, this line
                // throws out of Process.
                ElevatorObj.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.LiveReportQueueId);
            }
        }

        #region FindElevatorBankName
        /// <summary>
        /// Returns the parent's element name, for example "Bank1" for a report nested in
        /// &lt;Bank1&gt;. A null or non-element parent gives an empty string, such as the document
        /// node when the report element is the root itself.
        /// </summary>
        public static string FindElevatorBankName(XmlNode bankNode)
        {
            if (bankNode != null && bankNode.NodeType == XmlNodeType.Element && !string.IsNullOrEmpty(bankNode.Name))
            {
                return bankNode.Name;
            }
            return string.Empty;
        }
        #endregion

        /// <summary>
        /// Matches the given text against the Personnel ObjectID and returns the first record found
        /// or null. Only DataServiceException is caught and logged, also yielding null; any other
        /// exception reaches the caller.
        /// </summary>
        public static LanneDex.NextGen.Common.SecurityObjects.Personnel FindPersonnelsBasedonNames(string PersonnelObjectID)
        {
            try
            {
                object[] Personnel = new object[] { PersonnelObjectID };
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection objCollection =
                    ClientServerConnection.Instance.FindCollection(typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel), "ObjectID = ? ", Personnel) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                // With several matches the first is used; with none, or a result of another type,
                // the method returns null.
                if (objCollection != null && objCollection.Count > 0)
                {
                    return objCollection[0] as LanneDex.NextGen.Common.SecurityObjects.Personnel;
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                string strDetails = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: CardAdmit.FindPersonnel().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strDetails);
                Helper.WriteTraceLog(strDetails);
            }
            return null;
        }

        #region Other Logic
        /// <summary>
        /// Chooses the company text by the mode in ElevatorObj.CompanyName. "PersonnelType" gives
        /// the name of the person's personnel type and "Partition" gives the partition name. Any
        /// other value is used as a field key on the Personnel record: mode "Department" returns
        /// personnelData["Department"] as text, or empty when that is null or blank. An empty mode
        /// or a null record gives an empty string.
        /// </summary>
        public string GetCompanyName(LanneDex.NextGen.Common.SecurityObjects.Personnel personnelData)
        {
            if (string.IsNullOrEmpty(ElevatorObj.CompanyName) || personnelData == null)
            {
                return string.Empty;
            }
            if (ElevatorObj.CompanyName != "PersonnelType" && ElevatorObj.CompanyName != "Partition")
            {
                object Result = personnelData[ElevatorObj.CompanyName];
                if (Result != null && !string.IsNullOrEmpty(Result.ToString()))
                {
                    return Convert.ToString(Result);
                }
                return string.Empty;
            }
            else if (ElevatorObj.CompanyName == "PersonnelType")
            {
                // Fetches only the Name column of the PersonnelType whose ObjectID is the person's
                // PersonnelTypeID, and a miss falls to the final empty return. This path has no
                // try block, so a data-service failure propagates to the catch in Process.
                object[] param = new object[] { personnelData.PersonnelTypeID };
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection objCollection =
                        ClientServerConnection.Instance.FindCollection(typeof(LanneDex.NextGen.Common.SecurityObjects.PersonnelType), "ObjectID = ?", param, new string[] { "Name" }) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                if (objCollection != null && objCollection.Count > 0)
                {
                    LanneDex.NextGen.Common.SecurityObjects.PersonnelType personnelTypeData = objCollection[0] as LanneDex.NextGen.Common.SecurityObjects.PersonnelType;
                    if (personnelTypeData != null)
                    {
                        return personnelTypeData.Name;
                    }
                }
            }
            else if (ElevatorObj.CompanyName == "Partition")
            {
                // The partition name is resolved from the person's PartitionID by the shared
                // Helper.
                return Helper.GetPartionName(personnelData.PartitionID);
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks up the zone-floor map entry whose ZoneNumber equals the text and whose
        /// ElevatorObjectID is the given elevator, returning the first match or null. A
        /// DataServiceException is logged and also yields null, so callers keep the raw number
        /// either way.
        /// </summary>
        public static JalvaroZoneFloorMap FindZoneNameBasedonNumber(string ZoneNumber, int ObjectID)
        {
            try
            {
                // Parameter order must follow the placeholders in the filter: zone number first,
                // elevator id second.
                object[] Zone = new object[] { ZoneNumber, ObjectID };
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection objCollection =
                    ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMap), "ZoneNumber = ? and ElevatorObjectID = ?", Zone) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                if (objCollection != null && objCollection.Count > 0)
                {
                    return objCollection[0] as JalvaroZoneFloorMap;
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                string strDetails = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingData.FindZoneNameBasedonNumber().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strDetails);
                Helper.WriteTraceLog(strDetails);
            }
            return null;
        }

        /// <summary>
        /// Same lookup as FindZoneNameBasedonNumber but matching FloorNumber. Process uses it only
        /// for floors of failed allocations.
        /// </summary>
        public static JalvaroZoneFloorMap FindFloorNameBasedonNumber(string FloorNumber, int ObjectID)
        {
            try
            {
                object[] Floor = new object[] { FloorNumber, ObjectID };
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection objCollection =
                    ClientServerConnection.Instance.FindCollection(typeof(JalvaroZoneFloorMap), "FloorNumber = ? and ElevatorObjectID = ?", Floor) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                if (objCollection != null && objCollection.Count > 0)
                {
                    return objCollection[0] as JalvaroZoneFloorMap;
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                string strDetails = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingData.FindFloorNameBasedonNumber().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strDetails);
                Helper.WriteTraceLog(strDetails);
            }
            return null;
        }

        /// <summary>
        /// Fetches the JalvaroElevatorObject with the given ObjectID, returning the first match or
        /// null, and logs a DataServiceException before also returning null.
        /// </summary>
        public static JalvaroElevatorObject ElevatorsNames(int ObjectID)
        {
            try
            {
                object[] Name = new object[] { ObjectID };
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection objCollection =
                    ClientServerConnection.Instance.FindCollection(typeof(JalvaroElevatorObject), "ObjectID = ?", Name) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                if (objCollection != null && objCollection.Count > 0)
                {
                    return objCollection[0] as JalvaroElevatorObject;
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException ex)
            {
                string strDetails = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: CardAdmit.ElevatorsNames().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(strDetails);
                Helper.WriteTraceLog(strDetails);
            }
            return null;
        }
        #endregion
    }
}
