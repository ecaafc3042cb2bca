using System;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Common.IxteRex
{
    /// <summary>
    /// This class maps a row in the ElevatorAction table which allows to control a
    /// elevator action (e.g. Control Invalid Credential as On)
    /// </summary>
    [PersistentClass("ElevatorAction", false)]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IxteRex")]
    [Guid("2B29B614-6887-4A43-B32B-FEA6D0E9980E")]
    public class BelreRenActionItems : DataServiceObject
    {
        #region Standard Properties
        /// <summary>
        /// Gets the <see cref="DataServiceObject.ClassType"/> property.
        /// </summary>
        /// <value>The class' type.</value>
        [PersistentProperty("ClassType", DbType.String, Nullable = false, Size = 300)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.OnCreate | NoAuditDetailAttributeOptions.OnUpdate)]
        public override Type ClassType
        {
            get { return (base.ClassType); }
        }
        #endregion

        #region Object Properties 

        /// <summary>
        /// Gets or sets a value indicating whether to override the elevator action at the
        /// device level or when set to true, the action applies to
        /// the default settings for created devices and ignores any device overrides. 
        /// Default value is False.
        /// </summary>
        [PersistentProperty("Template", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual bool Template
        {
            get
            {
                // The column is nullable, so a null value is read as false, which matches the
                // declared default.
                object retval = this["Template"];
                if (retval != null)
                    return ((bool)retval);

                return false;
            }
            set
            {
                this["Template"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of dependent device to which the action applies 
        /// (This is the ClassType of the device such as BRAVEBEX.Enterprise.Common.ElevatorObjects.Elevator.Devices.Reader).
        /// </summary>
        /// <value>The device type.</value>
        [PersistentProperty("DeviceType", DbType.String, Nullable = true, Size = 255, IsIndex = false, DefaultValue = "")]
        public virtual string DeviceType
        {
            get
            {
                // A null DeviceType reads as an empty string, so callers see "" for both an unset
                // value and an empty one.
                object retval = this["DeviceType"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["DeviceType"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the device ObjectID to which this action applies.
        /// </summary>
        /// <value>The device ObjectID.</value>
        [PersistentProperty("DeviceID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DeviceID
        {
            get
            {
                // A nullable column; when no device is set this returns Int32.MinValue, never
                // zero.
                object retval = this["DeviceID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                return Int32.MinValue;
            }
            set
            {
                this["DeviceID"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the Object ID of the BelreRenAction object for which this
        /// BelreRenActionItems object applies.
        /// </summary>
        /// <value>The parent action Object ID.</value>
        [PersistentProperty("ParentObjectID", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ParentObjectID
        {
            get
            {
                // The parent ID is required in the table, but it is only filled in by Validate
                // from the aggregate, so it may read as Int32.MinValue before then.
                object retval = this["ParentObjectID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                return Int32.MinValue;
            }
            set
            {
                this["ParentObjectID"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the device GUID to which this action applies.
        /// </summary>
        /// <value>The device GUID.</value>
        [PersistentProperty("DeviceGUID", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid DeviceGUID
        {
            get
            {
                // When no device GUID is stored this returns Guid.Empty, the marker for "no
                // device".
                object retval = this["DeviceGUID"];
                if (retval != null)
                {
                    return ((Guid)retval);
                }
                return new Guid("00000000000000000000000000000000");
            }
            set
            {
                this["DeviceGUID"] = value;
            }
        }


        /// <summary>
        /// Gets or sets the type of dependent object to which the action applies
        /// (This is the ClassType of the object such as BRAVEBEX.Enterprise.Common.CoreObject.Objects.Format).
        /// </summary>
        /// <value>The action type.</value>
        [PersistentProperty("ActionType", DbType.String, Nullable = true, Size = 255, IsIndex = false, DefaultValue = "")]
        public virtual string ActionType
        {
            get
            {
                // As with DeviceType, a null ActionType reads as "".
                object retval = this["ActionType"];
                if (retval != null)
                {
                    return ((string)retval);
                }
                return String.Empty;
            }
            set
            {
                this["ActionType"] = value;
            }
        }
        /// <summary>
        /// Gets or sets the object ObjectID to which this action applies.
        /// </summary>
        /// <value>The action ObjectID.</value>
        [PersistentProperty("ActionID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int ActionID
        {
            get
            {
                // When no target object is set this returns Int32.MinValue.
                object retval = this["ActionID"];
                if (retval != null)
                {
                    return ((int)retval);
                }
                return Int32.MinValue;
            }
            set
            {
                this["ActionID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the object GUID to which this action applies.
        /// </summary>
        /// <value>The action GUID.</value>
        [PersistentProperty("ActionGUID", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid ActionGUID
        {
            get
            {
                // When no target GUID is stored this returns Guid.Empty.
                object retval = this["ActionGUID"];
                if (retval != null)
                {
                    return ((Guid)retval);
                }
                return new Guid("00000000000000000000000000000000");
            }
            set
            {
                this["ActionGUID"] = value;
            }
        }


        /// <summary>
        /// GUID
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, AutoGenerated = true, IsIndex = false)]
        public virtual Guid GUID
        {
            get
            {
                object retval = this["GUID"];
                if (retval != null)
                {
                    return ((Guid)retval);
                }
                return new Guid("00000000000000000000000000000000");
            }
            set
            {
                this["GUID"] = value;
            }
        }

        /// <summary>
        ///  Gets the <see cref="DataServiceObject.ObjectID"/> property.
        /// </summary>
        /// <value>The object ID.</value>
        [PersistentProperty("ObjectID", DbType.Int32, PrimaryKey = true, AutoGenerated = true, IsIndex = true)]
        public virtual int ObjectID
        {
            get
            {
                // Unguarded unboxing; this throws if read before the key has been assigned.
                return ((int)this["ObjectID"]);
            }
        }

        #endregion

        #region Validation/Initialization
        /// <summary>
        /// Determines if the object data is complete.
        /// </summary>
        /// <remarks>
        /// This method should be overridden by subclasses to confirm their object state
        /// before performing work on the object. If subclasses override this method, 
        /// they should call this base functionality.
        /// <para>
        /// For client side validation, use the <see cref="DataServiceObject.CanSave"/> property.
        /// </para>
        /// </remarks>
        protected override void Validate()
        {
            // The item takes its parent ID from the owning action whenever it is validated inside
            // an BelreRenAction. That keeps the link right for new parents whose ID exists only at
            // save time. Outside that aggregate, ParentObjectID is left as it is.
            if (this.Aggregate is BelreRenAction)
                this.ParentObjectID = (this.Aggregate as BelreRenAction).ObjectID;
        }
        #endregion
    }
}
