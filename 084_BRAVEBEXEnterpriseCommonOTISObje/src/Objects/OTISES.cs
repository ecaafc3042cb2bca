using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// Elevator record for an OTIS ES group; most properties read from the property bag and fall
    /// back to a default when the entry is null.
    /// </summary>
    public class OTISES : Elevator
    {
        #region Properties

        /// <summary>
        /// Gets or sets the 'Group' identifier for this Elevator. Default is 1.
        /// </summary>
        public override int GroupID
        {
            // A missing GroupID reads as 1, not int.MinValue, so an elevator never reports an
            // unset group.
            get { object p = this["GroupID"]; return (p == null) ? 1 : (int)p; }
            set { this["GroupID"] = value; }
        }

        /// <summary>
        /// Gets or sets the server IP Address.
        /// </summary>
        public override string ServerIPAddress
        {
            get { object p = this["ServerIPAddress"]; return (p == null) ? string.Empty : (string)p; }
            set { this["ServerIPAddress"] = value; }
        }

        /// <summary>
        /// Gets or sets the Backup IP Address.
        /// </summary>
        public override string BackupIPAddress
        {
            get { object p = this["BackupIPAddress"]; return (p == null) ? string.Empty : (string)p; }
            set { this["BackupIPAddress"] = value; }
        }

        /// <summary>
        /// Gets or sets the Poll Time (in minutes).
        /// </summary>
        public override int PollTime
        {
            // Unset numeric settings read as int.MinValue, which callers must treat as "no value"
            // rather than as a real number.
            get { object p = this["PollTime"]; return (p == null) ? int.MinValue : (int)p; }
            set { this["PollTime"] = value; }
        }

        /// <summary>
        /// Gets or sets the matrix to use when the elevator is connected to a group.
        /// </summary>
        public override int GlobalConnectedLandingMatrixID
        {
            // int.MinValue here means no connected matrix has been chosen.
            get { object p = this["GlobalConnectedLandingMatrixID"]; return (p == null) ? int.MinValue : (int)p; }
            set { this["GlobalConnectedLandingMatrixID"] = value; }
        }

        /// <summary>
        /// Gets or sets the matrix to use when the elevator is disconnected from a group.
        /// </summary>
        public override int GlobalDisconnectedLandingMatrixID
        {
            // As with the connected matrix, int.MinValue means no disconnected matrix has been
            // chosen.
            get { object p = this["GlobalDisconnectedLandingMatrixID"]; return (p == null) ? int.MinValue : (int)p; }
            set { this["GlobalDisconnectedLandingMatrixID"] = value; }
        }


        /// <summary>
        /// Gets or sets the mask(s) of what lock the Elevator can request when it disconnects from a group.
        /// </summary>
        public override DOPDisconnectLock GlobalDisconnectedMaskID
        {
            get { return base.GlobalDisconnectedMaskID; }
            set { base.GlobalDisconnectedMaskID = value; }
        }

        public override CommunicationStateEnum CommunicationStatus
        {
            get { return base.CommunicationStatus; }
            set { base.CommunicationStatus = value; }
        }

        public override CommunicationStateEnum BackupCommunicationStatus
        {
            get { return base.BackupCommunicationStatus; }
            set { base.BackupCommunicationStatus = value; }
        }

        public override CommunicationStateEnum EDAPrimaryCommunicationStatus
        {
            get { return base.EDAPrimaryCommunicationStatus; }
            set { base.EDAPrimaryCommunicationStatus = value; }
        }

        public override CommunicationStateEnum EDABackupCommunicationStatus
        {
            get { return base.EDABackupCommunicationStatus; }
            set { base.EDABackupCommunicationStatus = value; }
        }

        public override int ExemptionGroup
        {
            get
            {
                object p = this["ExemptionGroup"];
                return ((p == null) ? int.MinValue : (int)p);
            }
            set { this["ExemptionGroup"] = value; }
        }

        public override int NumberOfFloors
        {
            get
            {
                object p = this["NumberOfFloors"];
                return ((p == null) ? int.MinValue : (int)p);
            }
            set { this["NumberOfFloors"] = value; }
        }

        public override int FolderID
        {
            get
            {
                object p = this["FolderID"];
                return ((p == null) ? int.MinValue : (int)p);
            }
            set { this["FolderID"] = value; }
        }
        #endregion

        #region Must be included for all derivatives of CoreDevice and CoreEdgeDevice

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        public override int ObjectID
        {
            get { return base.ObjectID; }
        }

        public override string Name
        {
            get
            {
                object p = this["Name"];
                // A missing name reads as an empty string, so callers never get null.
                return ((p == null) ? "" : (string)p);
            }
            set { this["Name"] = value; }
        }

        public override string Description
        {
            get
            {
                object p = this["Description"];
                return ((p == null) ? "" : (string)p);
            }
            set { this["Description"] = value; }
        }

        public override int PartitionID
        {
            get { return base.PartitionID; }
            set { base.PartitionID = value; }
        }

        public override bool Enabled
        {
            get
            {
                object p = this["Enabled"];
                // An elevator with no stored Enabled flag reads as disabled.
                return ((p == null) ? false : (bool)p);
            }
            set { this["Enabled"] = value; }
        }

        #endregion
        #region Overriden Methods
        /// <summary>
        /// Delete method, overriden from CoreDevice.
        /// </summary>
        protected override void Delete()
        {
            // Any exception in this block, including one from base.Delete, is passed on to the
            // caller so a failed cascade or delete is reported.
            // Build query based on field name /field value specified
            string strQuery = "ElevatorGUID = ?";
            // assign ? with field value
            object[] arrParams = new object[] { this.GUID };

            // Find all Landing Matrixes under this elevator
            DataServiceCollection SubLandingMatrixList = ClientServerConnection.Instance.FindCollection(typeof(ClearanceLandingMatrix),
                                                                                                        strQuery, arrParams) as DataServiceCollection;

            // Every dependent found is marked for deletion and added to Container, so they go
            // out with the elevator's own delete issued by base.Delete.
            if (null != SubLandingMatrixList)
            {
                // Change load attribute to El because of possible inconsistent
                // copy in home peer -- Only delete this case exist.
                SubLandingMatrixList.LoadContainerOnEnumeration = false;
                // LoadContainerOnEnumeration is turned off before enumerating so the found
                // objects are not loaded into a container while being queued here.
                foreach (IDataServiceObject doObject in SubLandingMatrixList)
                {
                    ((IDataServiceObject)doObject).MarkForDeletion = true;
                    Container.Add(doObject);
                }
                SubLandingMatrixList.Dispose();
            }

            // Find all kiosks connected to this Elevator
            DataServiceCollection SubOTISDECList = ClientServerConnection.Instance.FindCollection(typeof(Kiosk),
                                                                                                  strQuery, arrParams) as DataServiceCollection;

            if (null != SubOTISDECList)
            {
                // Change load attribute to El because of possible inconsistent
                // copy in home peer -- Only delete this case exist.
                SubOTISDECList.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject doObject in SubOTISDECList)
                {
                    // Entries that are not Kiosk objects skip the per-kiosk cascade below but
                    // are still marked for deletion.
                    Kiosk ESObject = doObject as Kiosk;
                    if (ESObject != null)
                    {
                        // Find all Group Landing Matrix Map under this OTIS ES
                        string strESQuery = "KioskObjectID = ?";
                        // Kiosk-owned records are keyed by the kiosk ObjectID, while
                        // elevator-owned records use ElevatorGUID.
                        object[] arrESParams = new object[] { ESObject.ObjectID };

                        DataServiceCollection SubOTISESLandingMatrixMapList = ClientServerConnection.Instance.FindCollection(typeof(LandingMatrixScheduleMap),
                                                                                                                              strESQuery, arrESParams) as DataServiceCollection;
                        if (null != SubOTISESLandingMatrixMapList)
                        {
                            // Change load attribute to El because of possible inconsistent
                            // copy in home peer -- Only delete this case exist.
                            SubOTISESLandingMatrixMapList.LoadContainerOnEnumeration = false;
                            foreach (IDataServiceObject doObject1 in SubOTISESLandingMatrixMapList)
                            {                                    
                                ((IDataServiceObject)doObject1).MarkForDeletion = true;
                                Container.Add(doObject1);
                            }
                            SubOTISESLandingMatrixMapList.Dispose();
                        }

                        //Find all DEC Operation Mode Schedule under this OTIS ES
                        DataServiceCollection SubOTISESDecOperationModeScheduleMapList = ClientServerConnection.Instance.FindCollection(typeof(DecOperationModeScheduleMap),
                                                                                                                                         strESQuery, arrESParams) as DataServiceCollection;
                        if (null != SubOTISESDecOperationModeScheduleMapList)
                        {
                            // Change load attribute to El because of possible inconsistent
                            // copy in home peer -- Only delete this case exist.
                            SubOTISESDecOperationModeScheduleMapList.LoadContainerOnEnumeration = false;
                            foreach (IDataServiceObject doObject1 in SubOTISESDecOperationModeScheduleMapList)
                            {
                                ((IDataServiceObject)doObject1).MarkForDeletion = true;
                                Container.Add(doObject1);
                            }
                            SubOTISESDecOperationModeScheduleMapList.Dispose();
                        }                            

                        //Find All Connected/Disconnected Landing Matrix under this OTIS ES
                        DataServiceCollection SubConnectedDisconnectedLandingMatrixList = ClientServerConnection.Instance.FindCollection(typeof(ConnectedDisconnectedLandingMatrix),
                                                                                                                                          strESQuery, arrESParams) as DataServiceCollection;

                        if (null != SubConnectedDisconnectedLandingMatrixList)
                        {
                            // Change load attribute to El because of possible inconsistent
                            // copy in home peer -- Only delete this case exist.
                            SubConnectedDisconnectedLandingMatrixList.LoadContainerOnEnumeration = false;
                            foreach (IDataServiceObject doObject1 in SubConnectedDisconnectedLandingMatrixList)
                            {
                                ((IDataServiceObject)doObject1).MarkForDeletion = true;
                                Container.Add(doObject1);
                            }
                            SubConnectedDisconnectedLandingMatrixList.Dispose();
                        }

                        //Find All OTIS DEC under this OTIS ES
                        DataServiceCollection SubOTISDecList = ClientServerConnection.Instance.FindCollection(typeof(OTISDECObject), strESQuery, arrESParams)
                                                                                                                 as DataServiceCollection;

                        // Unlike the lists above, these three also require Count > 0 and leave
                        // LoadContainerOnEnumeration at its default.
                        if (null != SubOTISDecList && 0 < SubOTISDecList.Count)
                        {
                            foreach (DataServiceObject doObject1 in SubOTISDecList)
                            {
                                doObject1.MarkForDeletion = true;
                                Container.Add(doObject1);
                            }

                            SubOTISDecList.Dispose();
                        }

                        // Find all OTIS DEC Clearance Map frm this OTIS ES
                        DataServiceCollection SubOTISDecClearanceMapList = ClientServerConnection.Instance.FindCollection(typeof(OtisDecClearanceMapObject), strESQuery, arrESParams)
                                                                                                                           as DataServiceCollection;

                        if (null != SubOTISDecClearanceMapList && 0 < SubOTISDecClearanceMapList.Count)
                        {
                            foreach (DataServiceObject doObject1 in SubOTISDecClearanceMapList)
                            {
                                doObject1.MarkForDeletion = true;
                                Container.Add(doObject1);
                            }

                            SubOTISDecClearanceMapList.Dispose();
                        }

                        // Find all OTIS DEC Door Map frm this OTIS ES
                        DataServiceCollection SubOTISDecDoorMapList = ClientServerConnection.Instance.FindCollection(typeof(OtisDecDoorMapObject), strESQuery, arrESParams)
                                                                                                                     as DataServiceCollection;

                        if (null != SubOTISDecDoorMapList && 0 < SubOTISDecDoorMapList.Count)
                        {
                            foreach (DataServiceObject doObject1 in SubOTISDecDoorMapList)
                            {
                                doObject1.MarkForDeletion = true;
                                Container.Add(doObject1);
                            }

                            SubOTISDecDoorMapList.Dispose();
                        }
                    }

                    ((IDataServiceObject)doObject).MarkForDeletion = true;
                    // The kiosk is queued only after its landing matrix maps, operation mode
                    // schedules, matrices, DECs and clearance and door maps have been queued.
                    Container.Add(doObject);
                }
                SubOTISDECList.Dispose();
            }

            // Find all Landings under this Elevator
            DataServiceCollection SubLandingList = ClientServerConnection.Instance.FindCollection(typeof(Landing),
                                                                                                   strQuery, arrParams) as DataServiceCollection;

            if (null != SubLandingList)
            {
                // Change load attribute to El because of possible inconsistent
                // copy in home peer -- Only delete this case exist.
                SubLandingList.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject doObject in SubLandingList)
                {                        
                    ((IDataServiceObject)doObject).MarkForDeletion = true;
                    Container.Add(doObject);
                }
                SubLandingList.Dispose();
            }

            // Find all OTIS ES Direct calls under the given ES
            DataServiceCollection subDCList = ClientServerConnection.Instance.FindCollection(typeof(ElevatorDirectCall),
                                                                                                   strQuery, arrParams) as DataServiceCollection;

            if (null != subDCList)
            {
                // Change load attribute to El because of possible inconsistent
                // copy in home peer -- Only delete this case exist.
                subDCList.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject doObject in subDCList)
                {
                    ((IDataServiceObject)doObject).MarkForDeletion = true;
                    Container.Add(doObject);
                }
                subDCList.Dispose();
            }

            // base.Delete runs last, after every dependent has been added to Container.
            base.Delete();
        }
        #endregion
    }
}
