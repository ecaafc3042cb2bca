/*
 * Extends the Elevator base type with column-backed properties: most getters read a named value
 * through the object's indexer and return a fixed fallback when that value is null, and each
 * setter writes it back under the same name. The one override with its own logic is Delete. It
 * finds the elevator's dependent rows by the elevator's GUID, marks each for deletion and adds it
 * to the Container. Only then does it hand over to base.Delete, so the dependents are removed
 * together with the elevator.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using System.Data.Common;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// Elevator object
    /// </summary>
    [LookUpID(typeof(LanneDex.NextGen.Common.SecurityObjects.HardwareFolder), "FolderID", "ObjectID", false)]
    [LookUpID(typeof(Group),"ExemptionGroup","ObjectID", false)]
    public class BelreRenES : ElevatorObjects.Elevator
    {
        #region Standard Properties
        #region DataTaskable Implementation

        /// <summary>
        /// GroupID value for saving to the database.
        /// </summary>
        public override int GroupID
        {
            get
            {
                // A null from the indexer means no GroupID value is held on this object.
                object retval = this["GroupID"];
                if (retval != null)
                {
                    // The unboxing cast works only when the stored value is a boxed int; any other
                    // boxed numeric type throws InvalidCastException here and in the other int
                    // getters of this class.
                    return ((int)retval);
                }
                // FolderID and ExemptionGroup fall back to Int32.MinValue, but an unset GroupID
                // reads as 1. A caller cannot tell an unset group from one stored as 1.
                return 1;
            }
            set
            {
                this["GroupID"] = value;
            }
        }

        #endregion
        #region NetworkDevice Implementation
        /// <summary>
        /// The network address to a portal server.
        /// </summary>
        public override string ServerIPAddress
        {
            get
            {
                object retval = this["ServerIPAddress"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                // An unset address reads as an empty string rather than null, so callers can use
                // string methods on it without a null check. The subnet mask, master address, Name
                // and Description getters follow the same rule.
                return String.Empty;
            }
            set
            {
                this["ServerIPAddress"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ServerIPAddressSubnetMask property
        /// </summary>
        public override string ServerIPAddressSubnetMask
        {
            get
            {
                object retval = this["ServerIPAddressSubnetMask"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["ServerIPAddressSubnetMask"] = value;
            }
        }
        /// <summary>
        /// The network address to a access panel server
        /// </summary>
        public override string MasterIPAddress
        {
            get
            {
                object retval = this["MasterIPAddress"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["MasterIPAddress"] = value;
            }
        }
        /// <summary>
        /// The ES addresses (up to five) the driver accepts frames from; empty when unset.
        /// </summary>
        [PersistentProperty("IpAddress1", DbType.String, Nullable = true)]
        public virtual string IpAddress1 { get { return (this["IpAddress1"] as string) ?? String.Empty; } set { this["IpAddress1"] = value; } }
        /// <summary>
        /// IpAddress2 to IpAddress5 repeat the IpAddress1 pattern. The as-cast plus ?? turns both a
        /// null and a non-string stored value into an empty string, whereas the explicit string
        /// casts in the getters above would throw on a non-string value.
        /// </summary>
        [PersistentProperty("IpAddress2", DbType.String, Nullable = true)]
        public virtual string IpAddress2 { get { return (this["IpAddress2"] as string) ?? String.Empty; } set { this["IpAddress2"] = value; } }
        [PersistentProperty("IpAddress3", DbType.String, Nullable = true)]
        public virtual string IpAddress3 { get { return (this["IpAddress3"] as string) ?? String.Empty; } set { this["IpAddress3"] = value; } }
        [PersistentProperty("IpAddress4", DbType.String, Nullable = true)]
        public virtual string IpAddress4 { get { return (this["IpAddress4"] as string) ?? String.Empty; } set { this["IpAddress4"] = value; } }
        [PersistentProperty("IpAddress5", DbType.String, Nullable = true)]
        public virtual string IpAddress5 { get { return (this["IpAddress5"] as string) ?? String.Empty; } set { this["IpAddress5"] = value; } }
        /// <summary>
        /// CommunicationStatus.
        /// </summary>
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                // Passes straight to the base implementation and adds no storage name or fallback
                // of its own.
                return base.CommunicationStatus;
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }
        #endregion        
        /// <summary>
        /// Get/Set the Exemption Group or "Override" Group that applies to this Elevator
        /// </summary>
        /// <value>The exemption group.</value>
        public override int ExemptionGroup
        {
            get
            {
                object retval = this["ExemptionGroup"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // Int32.MinValue marks an unset exemption group, so code reading this must compare
                // against that value, not 0, to detect that no group is assigned.
                return Int32.MinValue;
            }
            set
            {
                this["ExemptionGroup"] = value;
            }
        }

        /// <summary>
        /// FolderID value for saving to the database.
        /// </summary>
        public override int FolderID
        {
            get
            {
                object retval = this["FolderID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                // FolderID uses the same Int32.MinValue marker. It is also the column that the
                // class-level LookUpID attribute names together with HardwareFolder and ObjectID.
                return Int32.MinValue;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        /// <summary>
        /// GUID
        /// </summary>
        public override Guid GUID
        {
            // The getter returns base.GUID, and Delete uses base.GUID as its filter value, so the
            // GUID callers see is the one the dependent queries match on.
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        /// <summary>
        /// ObjectID
        /// </summary>
        public override int ObjectID { get { return base.ObjectID; } }

        /// <summary>
        /// Get/Set the Name property
        /// </summary>
        public override string Name
        {
            get
            {
                object retval = this["Name"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Name"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the Description property
        /// </summary>
        public override string Description
        {
            get
            {
                object retval = this["Description"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["Description"] = value;
            }
        }
        /// <summary>
        ///  Partition.
        /// </summary>
        /// <value>The partition ID.</value>
        public override int PartitionID
        {
            get { return (base.PartitionID); }
            set { base.PartitionID = value; }
        }
        #endregion
        #region Object Properties
        /// <summary>
        /// Gets or sets the Elevator database enabled property.
        /// </summary>
        /// <value>True if the object is enabled; otherwise, false.</value>
        public override bool Enabled
        {
            get
            {
                // An elevator with no stored Enabled value reads as disabled.
                object retval = this["Enabled"];
                if (retval != null)
                    return ((bool)retval);
                else
                    return false;
            }
            set
            {
                this["Enabled"] = value;
            }
        }
        #endregion  

        #region Overrides
        /// <summary>
        /// Deletes objects that are related to an Elevator when it is deleted.
        /// </summary>
        protected override void Delete()
        {
            // Each dependent row tied to this elevator's GUID is marked for deletion and added to
            // the Container, so it is removed together with the elevator by base.Delete(). Any
            // exception is passed on to the caller, and then base.Delete() is not reached.
            string filter = "ElevatorGUID = ?";
            // This one-element parameter array and the filter are reused unchanged for all five
            // dependent queries.
            object[] paramList = { base.GUID };

            // Each dependent type goes through the same steps: find by ElevatorGUID, turn off
            // container loading on enumeration, mark every object, add it to the Container, then
            // dispose the collection.
            DataServiceCollection daclist = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                typeof(ClearanceLandingMatrix), filter, paramList) as DataServiceCollection;
            daclist.LoadContainerOnEnumeration = false;
            foreach (IDataServiceObject dso in daclist)
            {
                dso.MarkForDeletion = true;
                // Adding the object to the Container, rather than deleting it at once, ties its
                // removal to base.Delete. The floor's Delete in this assembly instead deletes its
                // dependents one server call at a time.
                this.Container.Add(dso);
            }
            daclist.Dispose();

            DataServiceCollection kioskList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(Kiosk), filter, paramList) as DataServiceCollection;
            kioskList.LoadContainerOnEnumeration = false;
            foreach (IDataServiceObject kiosk in kioskList)
            {
                kiosk.MarkForDeletion = true;
                this.Container.Add(kiosk);
            }
            kioskList.Dispose();

            DataServiceCollection landingList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                 typeof(Landing), filter, paramList) as DataServiceCollection;
            landingList.LoadContainerOnEnumeration = false;
            foreach (IDataServiceObject landing in landingList)
            {
                landing.MarkForDeletion = true;
                this.Container.Add(landing);
            }
            landingList.Dispose();

            DataServiceCollection dirCallList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                typeof(ElevatorDirectCall), filter, paramList) as DataServiceCollection;
            // The lookup result goes through an as-cast, so null here covers both a missing
            // collection and a result of another type. In either case direct calls are skipped and
            // the deletion carries on.
            if (dirCallList != null)
            {
                dirCallList.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject dirCall in dirCallList)
                {
                    dirCall.MarkForDeletion = true;
                    this.Container.Add(dirCall);
                }
                dirCallList.Dispose();
            }

            DataServiceCollection registerCallList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(IxteRex.Objects.DRATENEXRegisterCallObject), filter, paramList) as DataServiceCollection;
            // Register calls use the same null guard, so a missing register-call collection does
            // not stop the elevator from being deleted.
            if (registerCallList != null)
            {
                registerCallList.LoadContainerOnEnumeration = false;
                foreach (IDataServiceObject registerCall in registerCallList)
                {
                    registerCall.MarkForDeletion = true;
                    this.Container.Add(registerCall);
                }
                registerCallList.Dispose();
            }
            // Runs after all five dependent types have been queried and gathered, so base.Delete
            // sees the full set of marked objects in the Container.
            base.Delete();
        }
        #endregion

    }
}
