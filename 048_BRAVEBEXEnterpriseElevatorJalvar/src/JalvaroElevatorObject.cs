/*
 * Represents one elevator's settings: server address and ports, zone count, personnel sync state,
 * card field options, maintenance mode, emergency recall state and texts, home floor, rise,
 * company, folder and packet delay. Each property reads its column through the base indexer and
 * turns an unset value into a fixed fallback, mostly int.MinValue, an empty string, false or a
 * named enum member. Delete gathers the dependent rows before the base delete runs: clearances,
 * call types with their call type maps, clearance landing matrices and unrestricted matrices. Each
 * dependent is flagged with MarkForDeletion and added to Container rather than deleted directly,
 * and call type maps are added before their call types.
 */
namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.Linq;
    using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

	/// <summary>
	/// This represents the object corresponding for a data service objects.
	/// This File describes about the properties and functions for the Elevator object.
	/// </summary>
	public class JalvaroElevatorObject : JalvaroElevator
    {
        #region Public Properties

        public override string ServerIPAddress
        {
            get
            {
                object returnValue = this[ServerIPAddressProperty.PropertyName];
                return returnValue == null ? string.Empty : (string)returnValue;
            }
            set { this[ServerIPAddressProperty.PropertyName] = value; }
        }

        public override int DatabaseInterfacePort
        {
            get
            {
                // Unlike most properties, DatabaseInterfacePort, LiveReportingPort and
                // NumberOfZones address their columns by literal strings instead of a
                // Property.PropertyName member, so renaming a column means editing these strings
                // too.
                object returnValue = this["DatabaseInterfacePort"];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this["DatabaseInterfacePort"] = value; }
        }

        public override int LiveReportingPort
        {
            get
            {
                object returnValue = this["LiveReportingPort"];
                // An unset LiveReportingPort reads as 6060; it is the only port here whose
                // fallback is a plain port number rather than int.MinValue.
                return returnValue == null ? 6060 : (int)returnValue;
            }
            set { this["LiveReportingPort"] = value; }
        }

        public override int NumberOfZones
        {
            get
            {
                object returnValue = this["NumberOfZones"];
                // An unset zone count reads as 0, unlike the IDs and ports, which fall back to
                // int.MinValue.
                return returnValue == null ? 0 : (int)returnValue;
            }
            set { this["NumberOfZones"] = value; }
        }

        public override int CallTypePort
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.CallTypePortProperty.PropertyName];
                return returnValue == null ? int.MinValue : (int)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.CallTypePortProperty.PropertyName] = value; }
        }
        
        public override PersonnelSyncState SynchronizingStatus
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.SynchronizingStatusProperty.PropertyName];
                // An unset sync state reads as PersonnelSyncState.NotAvailable, the same value
                // that PersonnelSynchronizationManualAction carries.
                return returnValue == null ? PersonnelSyncState.NotAvailable : (PersonnelSyncState)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.SynchronizingStatusProperty.PropertyName] = value; }
        }

        public override DateTime LastPersonnelSyncDateTime
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.LastPersonnelSyncDateTimeProperty.PropertyName];
                // This getter uses an is-check instead of a null check, so null or any stored
                // value that is not a DateTime reads as DateTime.MinValue instead of throwing on
                // the cast.
                return returnValue is DateTime ? (DateTime)returnValue : DateTime.MinValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.LastPersonnelSyncDateTimeProperty.PropertyName] = value; }
        }

        public override string Name
        {
            get
            {
                object returnValue = this[NameProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[NameProperty.PropertyName] = value; }
        }

        public override string Description
        {
            get
            {
                object returnValue = this[DescriptionProperty.PropertyName];
                return returnValue == null ? "" : (string)returnValue;
            }
            set { this[DescriptionProperty.PropertyName] = value; }
        }
        /// <summary>
        /// CallTypeStatus and LiveReportingPortStatus defer to the base members instead of the
        /// indexer, so their fallbacks come from the base class.
        /// </summary>
        public override  BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.CallTypeStatusEnum CallTypeStatus { get => base.CallTypeStatus; set => base.CallTypeStatus = value; }
        public override LiveReportingStatusEnum LiveReportingPortStatus { get => base.LiveReportingPortStatus; set => base.LiveReportingPortStatus = value; }

        public override bool IsCardNumberEnabled
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.IsCardNumberEnabledProperty.PropertyName];
                // Each of the card field flags and MaintenanceMode reads false when unset.
                return returnValue == null ? false : (bool)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.IsCardNumberEnabledProperty.PropertyName] = value; }
        }

        public override bool IsFacilityCodeEnabled
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.IsFacilityCodeEnabledProperty.PropertyName];
                return returnValue == null ? false : (bool)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.IsFacilityCodeEnabledProperty.PropertyName] = value; }
        }

        public override bool IsIssueCodeEnabled
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.IsIssueCodeEnabledProperty.PropertyName];
                return returnValue == null ? false : (bool)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.IsIssueCodeEnabledProperty.PropertyName] = value; }
        }

        public override bool MaintenanceMode
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.MaintenanceModeProperty.PropertyName];
                return returnValue == null ? false : (bool)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.MaintenanceModeProperty.PropertyName] = value; }
        }

        public override string EmergencyONText
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.EmergencyONTextProperty.PropertyName];
                return returnValue == null ? string.Empty : (string)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.EmergencyONTextProperty.PropertyName] = value; }
        }

        public override string EmergencyOFFText
        {
            get
            {
                object returnValue = this[DataServiceObjects.JalvaroElevator.EmergencyOFFTextProperty.PropertyName];
                return returnValue == null ? string.Empty : (string)returnValue;
            }
            set { this[DataServiceObjects.JalvaroElevator.EmergencyOFFTextProperty.PropertyName] = value; }
        }

		public override EmergencyReCallStateEnum EmergencyReCallStatus
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.EmergencyReCallStatusProperty.PropertyName];
				// An unset recall state reads as DeActivated; the emergency recall on and off
				// actions carry the Activated and DeActivated values of this same enum.
				return returnValue == null ? EmergencyReCallStateEnum.DeActivated : (EmergencyReCallStateEnum)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.EmergencyReCallStatusProperty.PropertyName] = value; }
		}

		public override string HomeFloor
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.HomeFloorProperty.PropertyName];
				// HomeFloor is a string on the elevator, while JalvaroClearanceObject.HomeFloor is
				// a nullable int, so values moving between them need conversion.
				return returnValue == null ? string.Empty : (string)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.HomeFloorProperty.PropertyName] = value; }
		}

		public override string Rise
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.RiseProperty.PropertyName];
				return returnValue == null ? string.Empty : (string)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.RiseProperty.PropertyName] = value; }
		}

		public override string CompanyName
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.CompanyNameProperty.PropertyName];
				return returnValue == null ? string.Empty : (string)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.CompanyNameProperty.PropertyName] = value; }
		}

		public override int FolderID
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.FolderIDProperty.PropertyName];
				return returnValue == null ? int.MinValue : (int)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.FolderIDProperty.PropertyName] = value; }
		}

		public override int PacketDelay
		{
			get
			{
				object returnValue = this[DataServiceObjects.JalvaroElevator.PacketDelayProperty.PropertyName];
				// An unset packet delay reads as int.MinValue, not 0, so callers must check before
				// using it as a delay.
				return returnValue == null ? int.MinValue : (int)returnValue;
			}
			set { this[DataServiceObjects.JalvaroElevator.PacketDelayProperty.PropertyName] = value; }
		}
		#endregion

		#region Methods

		protected override void Delete()
        {
            // Clearances are matched by their JalvaroElevatorObjectID against this elevator's
            // ObjectID.
            object[] parameters = { ObjectID };
            var result = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearanceObject), string.Format(null, "{0} = ?", JalvaroClearanceObject.JalvaroElevatorObjectIDProperty.PropertyName), parameters) as DataServiceCollection;

            if (result != null)
            {
                // LoadContainerOnEnumeration is set false before this collection is enumerated,
                // and each item is then added to this elevator's Container explicitly.
                result.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject item in result)
                {
                    // Instead of deleting on the server at once, as JalvaroCallTypeObject.Delete
                    // does, each clearance is flagged with MarkForDeletion and queued in
                    // Container.
                    item.MarkForDeletion = true;
                    Container.Add(item);
                }

                // The collection is disposed only after every item has been flagged and added.
                result.Dispose();
            }

            // Call types are linked by the elevator's GUID rather than its ObjectID, so the
            // parameters array is rebuilt with GUID.
            parameters = new object[] { GUID };
            var result1 = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallType), string.Format(null, "{0} = ?", BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects.JalvaroCallType.ElevatorGuidProperty.PropertyName), parameters) as DataServiceCollection;

            if (result1 != null)
            {

                // For each call type, its call type maps are found by the call type's ObjectID and
                // queued before the call type itself.
                foreach (var type in result1.Select(type => type as JalvaroCallType))
                {
                    // Items that are not JalvaroCallType are skipped.
                    if (type != null)
                    {
                        parameters = new object[] { type.ObjectID };
                        // This repeats the lookup in JalvaroCallTypeObject.Delete, but here the
                        // maps are flagged and added to Container instead of being deleted
                        // directly.
                        var result2 = ClientServerConnection.Instance.FindCollection(typeof(JalvaroCallTypeMapObject), string.Format(null, "{0} = ?", JalvaroCallTypeMapObject.JalvaroCallTypeObjectIDProperty.PropertyName), parameters) as DataServiceCollection;

                        if (result2 != null)
                        {
                            result2.LoadContainerOnEnumeration = false;
                            foreach (IDataServiceObject item in result2)
                            {
                                item.MarkForDeletion = true;
                                Container.Add(item);
                            }

                            result2.Dispose();
                        }
                    }
                }

                // This flag is set only here, after result1 has already been enumerated once by
                // the Select loop above, so that first pass runs with the collection's default
                // setting.
                result1.LoadContainerOnEnumeration = false;
                // The call types are added after all of their maps, so Container holds every map
                // ahead of the call type it belongs to.
                foreach (IDataServiceObject item1 in result1)
                {
                    item1.MarkForDeletion = true;
                    Container.Add(item1);
                }

                result1.Dispose();
            }

            parameters = new object[] { ObjectID };
            // Clearance landing matrices are matched by their ElevatorObjectID against this
            // elevator's ObjectID.
            var result2ClearanceLanding = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearanceLandingMatrixObject), string.Format(null, "{0} = ?", JalvaroClearanceLandingMatrixObject.ElevatorObjectIDProperty.PropertyName), parameters) as DataServiceCollection;

            if (result2ClearanceLanding != null)
            {
                result2ClearanceLanding.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject item in result2ClearanceLanding)
                {
                    item.MarkForDeletion = true;
                    Container.Add(item);
                }

                result2ClearanceLanding.Dispose();
            }

            parameters = new object[] { ObjectID };
            // Unrestricted matrices are queried by their own ElevatorObjectID property in the same
            // way and queued with the same flag-and-add pattern.
            var result3 = ClientServerConnection.Instance.FindCollection(typeof(JalvaroUnrestrictedCLMObject), string.Format(null, "{0} = ?", JalvaroUnrestrictedCLMObject.ElevatorObjectIDProperty.PropertyName), parameters) as DataServiceCollection;

            if (result3 != null)
            {
                result3.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject item in result3)
                {
                    item.MarkForDeletion = true;
                    Container.Add(item);
                }

                result3.Dispose();
            }
            

            // The base delete runs last, after every dependent has been flagged and added to
            // Container.
            base.Delete();
        }

        #endregion
    }
}
