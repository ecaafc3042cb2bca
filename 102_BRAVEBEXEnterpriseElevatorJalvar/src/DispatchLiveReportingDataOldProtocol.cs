/*
 * Turns one live-reporting XML message from an elevator system into journal entries, then passes
 * the live-report queue on to its next item. Process loads the text into an XmlDocument and walks
 * four node sets in fixed order: FailedAllocation, Allocation, Access and Availability. For each
 * node it reads the attributes and picks one journal call on
 * ElevatorDriver.ElevatorDriverInstance. One LiveReportingforCardAdmit instance is shared by the
 * first three loops and one LiveReportingCarAvailability by the last, so a field that a node does
 * not set keeps the value an earlier node wrote. Static lookups fetch personnel, zones and the
 * elevator record through ClientServerConnection, and UpdatingZoneNumber creates a zone record
 * when an index is not yet stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Xml;
using BRAVEBEX.Enterprise.Server.ConcurrentQueueProcessor;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Collections;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Class represents a Command used to Process the Live Reporting Old protocol Data.
    /// </summary>
    internal class DispatchLiveReportingDataOldProtocol : ICommand
    {
        /// <summary>
        /// Raised only after all four node sets of an XML message have been walked without an
        /// exception. It is not raised for skipped input or after a caught exception. Listeners
        /// receive IsResponseNeeded and QueueIdentifier, with both middle arguments set to zero.
        /// </summary>
        public event EventHandler<CommandEventArguments> ProcessingCompleted;
        #region ICommand Members
        /// <summary>
        /// Gets Or Sets the value based on whether Response is Needed or not.
        /// </summary>
        public bool IsResponseNeeded
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value for Queue Identifier.
        /// </summary>
        public int QueueIdentifier
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value of Retry count.
        /// </summary>
        public int RetryCount
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the value of Timeout.
        /// </summary>
        public int Timeout
        {
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the Recived Xml
        /// </summary>
        public string Recivingxml
        {
            // Text of the received message. Process acts on it only when it is non-empty and
            // contains an XML declaration; otherwise nothing is journaled and the queue is only
            // resumed.
            get;
            set;
        }
        /// <summary>
        /// Gets Or sets the Elevator System Name.
        /// </summary>
        public ElevatorSystem ElevatorObj
        {
            // Must be set before Process runs. Its ObjectID selects the elevator record whose Name
            // goes into the personnel-object journal calls. The object itself is passed to the
            // name-based journal calls, and its QueueProcessor is resumed in the finally block.
            get;
            set;
        }
        /// <summary>
        /// Method process the Command
        /// </summary>
        public void Process()
        {
            try
            {
                // The declaration check is a plain substring test. A message with no "<?xml"
                // anywhere is ignored without an error log, while one that contains it anywhere
                // still goes on to LoadXml.
                if (!String.IsNullOrEmpty(Recivingxml) && (Recivingxml.Contains("<?xml")))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver set, LoadXml does not fetch external DTDs or entities that
                    // the message refers to.
                    xmlDoc.XmlResolver = null;
                    // Shared by the FailedAllocation, Allocation and Access loops; each loop
                    // clears only some of its fields for each node.
                    LiveReportingforCardAdmit LRAdmit = new LiveReportingforCardAdmit();
                    JalvaroElevatorZone ZoneFrom = null;
                    JalvaroElevatorZone ZoneTo = null;
                    ElevatorSystem ElevatorSys = ElevatorObj;
                    // Looked up once per message. Its Name is what the personnel-object journal
                    // calls receive, while the name-string variants receive ElevatorSys instead.
                    JalvaroElevatorObject ElevatorNode = ElevatorsNames(ElevatorObj.ObjectID);

                    // Malformed XML throws an XmlException here. It lands in the general catch
                    // below, so no node is journaled and the completion event is not raised.
                    xmlDoc.LoadXml(Recivingxml);

                    // Failedallocation

                    foreach (XmlNode xmlNode in xmlDoc.SelectNodes("//FailedAllocation"))
                    {
                        // Type is only overwritten when the node has @type, so the branches below
                        // compare whatever Type currently holds.
                        if (xmlNode.SelectSingleNode("@type") != null)
                        {
                            LRAdmit.Type = xmlNode.SelectSingleNode("@type").Value;
                            Helper.WriteTraceLog("Type" + LRAdmit.Type);
                        }

                        // Type comparisons are exact and case-sensitive. The three groups below
                        // test disjoint values, so a node matches at most one group, and a type
                        // outside all of them, such as "No Lift", journals nothing.
                        if (LRAdmit.Type == "no lift")
                        {
                            // Person and destination zone are cleared first, so a value left by a
                            // previous node does not appear in this entry when the attribute is
                            // absent.
                            LRAdmit.PersonalNo = null;
                            ZoneTo = null;
                            if (xmlNode.SelectSingleNode("@Reason") != null)
                            {
                                LRAdmit.Reason = xmlNode.SelectSingleNode("@Reason").Value;
                            }
                            if (xmlNode.SelectSingleNode("@zone") != null)
                            {
                                // Zone lookups follow one pattern throughout: look up by index,
                                // and if nothing is found, create the record with
                                // UpdatingZoneNumber and look it up again. The zone stays null
                                // only when creation or the second lookup also fails.
                                ZoneTo = FindZoneNameBasedonNumber(xmlNode.SelectSingleNode("@zone").Value);
                                if (ZoneTo == null)
                                {
                                    UpdatingZoneNumber(xmlNode.SelectSingleNode("@zone").Value);
                                    ZoneTo = FindZoneNameBasedonNumber(xmlNode.SelectSingleNode("@zone").Value);
                                }
                            }
                            if (xmlNode.SelectSingleNode("@personalNo") != null)
                            {
                                LRAdmit.PersonalNo = xmlNode.SelectSingleNode("@personalNo").Value;
                                Helper.WriteTraceLog("personalNo" + LRAdmit.PersonalNo);
                            }

                            // The personal number is matched against the Personnel ObjectID. A
                            // match journals with the personnel object and the elevator name; no
                            // match falls back to the names carried in the node.
                            Personnel PersonnelObjJournel = FindPersonnelsBasedonNames(LRAdmit.PersonalNo);

                            if (PersonnelObjJournel != null)
                            {
                                ElevatorDriver.ElevatorDriverInstance.FaildCarAllocationWithPersonnelandDestination(PersonnelObjJournel, ElevatorNode.Name, ZoneTo, LRAdmit.Reason);
                                Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                            }
                            else
                            {
                                // Both @firstname and @lastname are read without a presence check,
                                // so a node reaching this branch is expected to carry both; if one
                                // is missing, reading Value throws and the general catch skips the
                                // rest of the message. The journaled name joins them with a comma,
                                // e.g. "A" and "B" give "A,B".
                                LRAdmit.firstname = xmlNode.SelectSingleNode("@firstname").Value;
                                LRAdmit.LastName = xmlNode.SelectSingleNode("@lastname").Value;
                                ElevatorDriver.ElevatorDriverInstance.FaildCarAllocationWithPersonnelNameandDestination(LRAdmit.firstname + "," + LRAdmit.LastName, ElevatorSys, ZoneTo, LRAdmit.Reason);
                                Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                            }



                        }

                        // These four types carry no zone, so their journal calls take only the
                        // person and a reason.
                        if ((LRAdmit.Type == "no access") || (LRAdmit.Type == "user expired") || (LRAdmit.Type == "user not yet valid") || (LRAdmit.Type == "invalid SOM"))
                        {
                            LRAdmit.PersonalNo = null;
                            if (xmlNode.SelectSingleNode("@Reason") != null)
                            {
                                LRAdmit.Reason = xmlNode.SelectSingleNode("@Reason").Value;

                            }
                            else
                            {
                                // When @Reason is absent, the type text itself becomes the reason,
                                // e.g. type "user expired" is journaled with reason "user
                                // expired".
                                LRAdmit.Reason = xmlNode.SelectSingleNode("@type").Value;
                            }
                            if (xmlNode.SelectSingleNode("@personalNo") != null)
                            {
                                LRAdmit.PersonalNo = xmlNode.SelectSingleNode("@personalNo").Value;
                                Helper.WriteTraceLog("personalNo" + LRAdmit.PersonalNo);
                            }

                            Personnel PersonnelObjJournel = FindPersonnelsBasedonNames(LRAdmit.PersonalNo);
                            if (PersonnelObjJournel != null)
                            {
                                ElevatorDriver.ElevatorDriverInstance.FaildCarAllocationWithPersonnelTypeMsg(PersonnelObjJournel, ElevatorSys, LRAdmit.Reason);
                                Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                            }
                            else
                            {
                                LRAdmit.firstname = xmlNode.SelectSingleNode("@firstname").Value;
                                LRAdmit.LastName = xmlNode.SelectSingleNode("@lastname").Value;
                                ElevatorDriver.ElevatorDriverInstance.FaildCarAllocationWithPersonnelNamesTypeMsg(LRAdmit.firstname + "," + LRAdmit.LastName, ElevatorSys, LRAdmit.Reason);
                                Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                            }

                        }

                        if ((LRAdmit.Type == "invalid card") || (LRAdmit.Type == "invalid PIN"))
                        {
                            // Cleared first, so a card number from an earlier node is not reported
                            // when this node has neither attribute.
                            LRAdmit.cardNumber = null;
                            if (xmlNode.SelectSingleNode("@Reason") != null)
                            {
                                LRAdmit.Reason = xmlNode.SelectSingleNode("@Reason").Value;

                            }
                            else
                            {
                                LRAdmit.Reason = xmlNode.SelectSingleNode("@type").Value;
                            }

                            if (xmlNode.SelectSingleNode("@cardNumber") != null)
                            {
                                LRAdmit.cardNumber = xmlNode.SelectSingleNode("@cardNumber").Value;
                            }
                            // @PIN is read after @cardNumber and overwrites it, so a node with
                            // both reports the PIN value, e.g. cardNumber "123" and PIN "9" give
                            // "9".
                            if (xmlNode.SelectSingleNode("@PIN") != null)
                            {
                                LRAdmit.cardNumber = xmlNode.SelectSingleNode("@PIN").Value;
                            }
                            // This group is never tied to a personnel record; only the elevator
                            // system, reason and card or PIN text are journaled.
                            ElevatorDriver.ElevatorDriverInstance.FailedCarAllocationWithOutPersonnelMsg(ElevatorSys, LRAdmit.Reason, LRAdmit.cardNumber);
                            Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);
                        }



                    }

                    //Allocation

                    foreach (XmlNode xmlNode in xmlDoc.SelectNodes("//Allocation"))
                    {
                        // Person and both zones are cleared for each Allocation node before its
                        // attributes are read.
                        LRAdmit.PersonalNo = null;
                        ZoneFrom = null;
                        ZoneTo = null;
                        if (xmlNode.SelectSingleNode("@personalNo") != null)
                        {

                            LRAdmit.PersonalNo = xmlNode.SelectSingleNode("@personalNo").Value;

                            Helper.WriteTraceLog("personalNo" + LRAdmit.PersonalNo);
                        }
                        if (xmlNode.SelectSingleNode("@start") != null)
                        {
                            LRAdmit.from = xmlNode.SelectSingleNode("@start").Value;
                        }
                        if (xmlNode.SelectSingleNode("@dest") != null)
                        {
                            LRAdmit.to = xmlNode.SelectSingleNode("@dest").Value;
                        }
                        // Zones are resolved only when both start and destination are known;
                        // otherwise both zones stay null in the journal call.
                        if ((LRAdmit.from != null) && (LRAdmit.to != null))
                        {
                            ZoneFrom = FindZoneNameBasedonNumber(LRAdmit.from);
                            if (ZoneFrom == null)
                            {
                                UpdatingZoneNumber(LRAdmit.from);
                                ZoneFrom = FindZoneNameBasedonNumber(LRAdmit.from);
                            }

                            ZoneTo = FindZoneNameBasedonNumber(LRAdmit.to);
                            if (ZoneTo == null)
                            {
                                UpdatingZoneNumber(LRAdmit.to);
                                ZoneTo = FindZoneNameBasedonNumber(LRAdmit.to);
                            }
                        }
                        // With a personal number, the entry is tied to a person, either as an
                        // object or by name; without one, it is journaled with the zones only.
                        if (LRAdmit.PersonalNo != null)
                        {
                            Personnel PersonnelObj = FindPersonnelsBasedonNames(LRAdmit.PersonalNo);
                            if (PersonnelObj != null)
                            {
                                // Same call as a successful Access node below, so allocations and
                                // successful accesses produce the same kind of journal entry.
                                ElevatorDriver.ElevatorDriverInstance.CarAllocationWithPersonnelTypeMsg(PersonnelObj, ElevatorNode.Name, ZoneFrom, ZoneTo);
                                Helper.WriteTraceLog("CarAllocationJournelled for With Personnel");

                            }
                            else
                            {
                                LRAdmit.firstname = xmlNode.SelectSingleNode("@firstname").Value;
                                LRAdmit.LastName = xmlNode.SelectSingleNode("@lastname").Value;
                                ElevatorDriver.ElevatorDriverInstance.CarAllocationWithPersonnelNameTypeMsg(LRAdmit.firstname + "," + LRAdmit.LastName, ElevatorSys, ZoneFrom, ZoneTo);
                                Helper.WriteTraceLog("CarAllocationJournelled for With Personnel");

                            }
                        }
                        else
                        {
                            ElevatorDriver.ElevatorDriverInstance.CarAllocationWithOutPersonnelTypeMsg(ElevatorSys, ZoneFrom, ZoneTo);
                            Helper.WriteTraceLog("CarAllocationJournelled for WithOut Personnel");

                        }

                    }

                    //Access

                    foreach (XmlNode xmlNode in xmlDoc.SelectNodes("//Access"))
                    {
                        LRAdmit.PersonalNo = null;
                        ZoneFrom = null;
                        ZoneTo = null;
                        if (xmlNode.SelectSingleNode("@action") != null)
                        {
                            // The @action value is stored in Reason and decides which branch below
                            // runs. Values that match neither "success" nor the listed failure
                            // texts journal nothing.
                            LRAdmit.Reason = xmlNode.SelectSingleNode("@action").Value;
                        }
                        if (xmlNode.SelectSingleNode("@personalNo") != null)
                        {
                            LRAdmit.PersonalNo = xmlNode.SelectSingleNode("@personalNo").Value;
                            Helper.WriteTraceLog("personalNo" + LRAdmit.PersonalNo);
                        }
                        // Here the zones come from @from and @to, unlike the @start and @dest
                        // attributes of Allocation nodes.
                        if (xmlNode.SelectSingleNode("@from") != null)
                        {
                            LRAdmit.from = xmlNode.SelectSingleNode("@from").Value;
                        }
                        if (xmlNode.SelectSingleNode("@to") != null)
                        {
                            LRAdmit.to = xmlNode.SelectSingleNode("@to").Value;
                        }
                        if ((LRAdmit.from != null) && (LRAdmit.to != null))
                        {
                            ZoneFrom = FindZoneNameBasedonNumber(LRAdmit.from);
                            if (ZoneFrom == null)
                            {
                                UpdatingZoneNumber(LRAdmit.from);
                                ZoneFrom = FindZoneNameBasedonNumber(LRAdmit.from);
                            }
                            ZoneTo = FindZoneNameBasedonNumber(LRAdmit.to);
                            if (ZoneTo == null)
                            {
                                UpdatingZoneNumber(LRAdmit.to);
                                ZoneTo = FindZoneNameBasedonNumber(LRAdmit.to);

                            }


                        }

                        // A successful access is journaled as a car allocation only when the node
                        // carries a personal number; a success without one records nothing.
                        if (LRAdmit.Reason == "success")
                        {
                            if (LRAdmit.PersonalNo != null)
                            {
                                Personnel PersonnelObj = FindPersonnelsBasedonNames(LRAdmit.PersonalNo);
                                if (PersonnelObj != null)
                                {
                                    ElevatorDriver.ElevatorDriverInstance.CarAllocationWithPersonnelTypeMsg(PersonnelObj, ElevatorNode.Name, ZoneFrom, ZoneTo);
                                    Helper.WriteTraceLog("CarAllocationJournelled for With Personnel");
                                }
                                else
                                {
                                    LRAdmit.firstname = xmlNode.SelectSingleNode("@firstname").Value;
                                    LRAdmit.LastName = xmlNode.SelectSingleNode("@lastname").Value;
                                    ElevatorDriver.ElevatorDriverInstance.CarAllocationWithPersonnelNameTypeMsg(LRAdmit.firstname + "," + LRAdmit.LastName, ElevatorSys, ZoneFrom, ZoneTo);
                                    Helper.WriteTraceLog("CarAllocationJournelled for With Personnel");

                                }
                            }
                        }
                        else if ((LRAdmit.Reason == "destination floor locked") || (LRAdmit.Reason == "try again (allocation to closing door)") || (LRAdmit.Reason == "no lift") || (LRAdmit.Reason == "ID not yet valid") || (LRAdmit.Reason == "ID invalid") || (LRAdmit.Reason == "no access") || (LRAdmit.Reason == "user expired"))
                        {
                            // This tests the attribute itself rather than LRAdmit.PersonalNo. The
                            // two agree because PersonalNo was cleared and then set from the same
                            // attribute at the top of this node.
                            if (xmlNode.SelectSingleNode("@personalNo") != null)
                            {
                                Personnel PersonnelObj = FindPersonnelsBasedonNames(LRAdmit.PersonalNo);
                                if (PersonnelObj != null)
                                {
                                    // Failed-access entries carry both zones and the action text
                                    // as the reason, unlike the zone-less entries of the
                                    // FailedAllocation loop.
                                    ElevatorDriver.ElevatorDriverInstance.FailedCarAllocationWithPersonnelobjectTypeMsg(PersonnelObj, ElevatorNode.Name, ZoneFrom, ZoneTo, LRAdmit.Reason);
                                    Helper.WriteTraceLog("FaildAllocationJournelled for " + LRAdmit.Type);

                                }
                                else
                                {
                                    LRAdmit.firstname = xmlNode.SelectSingleNode("@firstname").Value;
                                    LRAdmit.LastName = xmlNode.SelectSingleNode("@lastname").Value;
                                    ElevatorDriver.ElevatorDriverInstance.FailedCarAllocationWithPersonnelNameTypeMsg(LRAdmit.firstname + "," + LRAdmit.LastName, ElevatorSys, ZoneFrom, ZoneTo, LRAdmit.Reason);
                                    Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                                }
                            }
                            else
                            {
                                // Without a personal number, the failure is still journaled, with
                                // the elevator system, reason and zones only.
                                ElevatorDriver.ElevatorDriverInstance.FailedCarAllocationWithOutPersonnelandWithZonesMsg(ElevatorSys, LRAdmit.Reason, ZoneFrom, ZoneTo);
                                Helper.WriteTraceLog("FailedAllocationJournelled for " + LRAdmit.Type);

                            }

                        }



                    }
                    // Created once for all Availability nodes, so State, Car, the date/time text
                    // and the SOM fields persist from one node to the next unless overwritten.
                    LiveReportingCarAvailability LRAvailability = new LiveReportingCarAvailability();
                    foreach (XmlNode xmlNode in xmlDoc.SelectNodes("//Availability"))
                    {
                        // The raw node is traced before any attribute is read, so the trace shows
                        // exactly what arrived.
                        Helper.WriteTraceLog("LiveReportingAvailability: " + xmlNode.OuterXml);
                        if (xmlNode.SelectSingleNode("@state") != null)
                        {
                            LRAvailability.State = xmlNode.SelectSingleNode("@state").Value;
                        }
                        if (xmlNode.SelectSingleNode("@car") != null)
                        {
                            LRAvailability.Car = xmlNode.SelectSingleNode("@car").Value;
                        }
                        if (xmlNode.SelectSingleNode("@date") != null)
                        {
                            LRAvailability.DateAndTime = xmlNode.SelectSingleNode("@date").Value;
                        }
                        if (xmlNode.SelectSingleNode("@time") != null)
                        {
                            // Date and time are joined with a single space when a date is present,
                            // e.g. date "D" and time "T" give "D T". With no date, or an empty
                            // one, the time is used alone.
                            if (LRAvailability.DateAndTime != null && LRAvailability.DateAndTime != string.Empty)
                            {
                                LRAvailability.DateAndTime = LRAvailability.DateAndTime + " " + xmlNode.SelectSingleNode("@time").Value;
                            }
                            else
                            {
                                LRAvailability.DateAndTime = xmlNode.SelectSingleNode("@time").Value;
                            }
                        }
                        // Only the exact state "SOM" takes the SOM path, which also copies
                        // @som_code and @som_name; any other state goes to the plain availability
                        // journal. Both calls get null for their last two arguments.
                        if (LRAvailability.State == "SOM")
                        {
                            if (xmlNode.SelectSingleNode("@som_code") != null)
                            {
                                LRAvailability.SOM_Code = xmlNode.SelectSingleNode("@som_code").Value;
                            }
                            if (xmlNode.SelectSingleNode("@som_name") != null)
                            {
                                LRAvailability.SOM_Name = xmlNode.SelectSingleNode("@som_name").Value;
                            }
                            ElevatorDriver.ElevatorDriverInstance.AvailabilitywithSOM(ElevatorSys, LRAvailability, null, null);
                            Helper.WriteTraceLog("Availability messages with SOM Journelled");
                        }
                        else
                        {
                            ElevatorDriver.ElevatorDriverInstance.AvailabilitywithoutSom(ElevatorSys, LRAvailability, null, null);
                            Helper.WriteTraceLog("Availability messages without SOM Journelled");
                        }





                    }
                    if (ProcessingCompleted != null)
                        ProcessingCompleted(this, new CommandEventArguments(IsResponseNeeded, 0, 0, QueueIdentifier));

                }
            }
            catch (Exception ex)
            {

                // Any exception, including XML parse errors, a FormatException from zone creation
                // or an error thrown by a journal call, is logged to both the error and trace logs
                // and not rethrown. Nodes handled before the failure stay journaled, and the rest
                // of the message is skipped.
                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingDataOldProtocol.Process()." + "Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);


            }

            finally
            {
                // Runs on every path, including skipped input and caught exceptions, so the
                // live-report queue moves on after each message. It uses LiveReportQueueId rather
                // than this command's QueueIdentifier.
                ElevatorObj.QueueProcessor.ResumeNextInQueue(ElevatorDriver.ElevatorInterface.LiveReportQueueId);
            }
        }
        /// <summary>
        /// Queries Personnel for records whose ObjectID equals the given string and returns the
        /// first one. It returns null when nothing matches, when the result is not a
        /// DataServiceCollection, or when a DataServiceException is caught and logged.
        /// </summary>
        public static Personnel FindPersonnelsBasedonNames(string PersonnelObjectID)
        {

            try
            {
                object[] param = { PersonnelObjectID };

                DataServiceCollection personnels = ClientServerConnection.Instance.FindCollection(typeof(Personnel), "ObjectID = ? ", param) as DataServiceCollection;
                if (personnels != null && personnels.Count > 0)
                    return personnels[0] as Personnel;

            }
            catch (DataServiceException eX)
            {
                // Only data-service errors are caught here; any other exception goes up to
                // Process.
                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingDataOldProtocol.FindPersonnel()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);
            }
            return null;
        }
        /// <summary>
        /// Makes sure a zone record exists for the given index: it looks for one with FindObject
        /// and, when none comes back, creates, numbers, names and persists a new one. The index
        /// text is parsed with Convert.ToInt32, so "5" gives ZoneIndex 5 and ZoneName "Zone5".
        /// Non-numeric text throws a FormatException, which this catch does not handle, so it
        /// reaches Process.
        /// </summary>
        public void UpdatingZoneNumber(string ZoneZoneIndex)
        {
            try
            {
                String condition = "ZoneIndex = ?";
                object[] param = { ZoneZoneIndex };
                object objJalvaroElevatorZone = ClientServerConnection.Instance.FindObject(typeof(JalvaroElevatorZone), condition, param);
                // Any result that is not a JalvaroElevatorZone, null included, counts as missing.
                if (!(objJalvaroElevatorZone is JalvaroElevatorZone))
                {
                    JalvaroElevatorZone newJalvaroElevatorZone = ClientServerConnection.Instance.CreateObject(typeof(JalvaroElevatorZone))
                                                                                  as JalvaroElevatorZone;


                    // If the data service cannot create the object, the method returns without
                    // persisting anything, and the caller's second lookup still finds no zone.
                    if (newJalvaroElevatorZone != null)
                    {
                        newJalvaroElevatorZone.ZoneIndex = Convert.ToInt32(ZoneZoneIndex);
                        newJalvaroElevatorZone.ZoneName = "Zone" + newJalvaroElevatorZone.ZoneIndex.ToString();

                        // Persisted here so that the caller's follow-up lookup by index can find
                        // the new zone.
                        ClientServerConnection.Instance.PersistObject(newJalvaroElevatorZone, null);
                    }
                }
            }
            catch (DataServiceException eX)
            {
                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingDataOldProtocol.UpdatingZoneNumber()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);

            }
        }
        /// <summary>
        /// Returns the first zone whose ZoneIndex equals the given text. It returns null when there
        /// is none or when a DataServiceException is caught and logged, and Process treats null as
        /// the signal to create the zone.
        /// </summary>
        public static JalvaroElevatorZone FindZoneNameBasedonNumber(string ZoneZoneIndex)
        {

            try
            {
                object[] param = { ZoneZoneIndex };

                DataServiceCollection zones = ClientServerConnection.Instance.FindCollection(typeof(JalvaroElevatorZone), "ZoneIndex = ?", param) as DataServiceCollection;
                if (zones != null && zones.Count > 0)
                {
                    return zones[0] as JalvaroElevatorZone;

                }

            }
            catch (DataServiceException eX)
            {

                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingDataOldProtocol.FindZoneNameBasedonNumber()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);


            }
            return null;
        }
        /// <summary>
        /// Returns the first JalvaroElevatorObject whose ObjectID equals the given id, or null when
        /// none is found or a DataServiceException is caught and logged.
        /// </summary>
        public static JalvaroElevatorObject ElevatorsNames(int ObjectID)
        {

            try
            {
                object[] param = { ObjectID };

                DataServiceCollection elevatorObjects = ClientServerConnection.Instance.FindCollection(typeof(JalvaroElevatorObject), "ObjectID = ?", param) as DataServiceCollection;
                if (elevatorObjects != null && elevatorObjects.Count > 0)
                {
                    return elevatorObjects[0] as JalvaroElevatorObject;
                }

            }
            catch (DataServiceException eX)
            {
                string genericTrace = string.Format(CultureInfo.InvariantCulture, "Exception: DispatchLiveReportingDataOldProtocol.ElevatorsNames()." + "Exception Details: {0}", eX.Message);
                Helper.WriteErrorLog(genericTrace);
                Helper.WriteTraceLog(genericTrace);


            }
            return null;
        }
        #endregion
    }

}
