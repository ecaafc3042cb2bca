/*
 * Exposes each stored column of a call-type record as a typed property over the inherited
 * string-keyed indexer. Each getter reads the object stored under its key, returns a fixed
 * fallback when the indexer yields null, and otherwise unboxes it to the declared type; each
 * setter writes the value back under the same key. The PersistentProperty attributes pair those
 * keys with column types, sizes and nullability. No property reads or writes another, so they can
 * be set in any order. ToString is the only member that builds on another, returning Name.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    /// <summary>
    /// Holds Call Type information associated with a multi-function port, If a port is configured as
    /// multi-function then one instance of this class would exist for each function of that port.
    /// </summary>
    [PersistentClass("JalvaroCallType"), GuidAttribute("22E003CB-D0B9-44FC-B7E7-A50955AE9276"),DataContract(Namespace = "BRAVEBEX.Enterprise.Common.JalvaroObjects")]
    public partial class JalvaroCallType : CoreFolder
    {
        /// <summary>
        /// The constructor assigns no properties itself; for any key the indexer reports as null,
        /// the getter returns its fallback.
        /// </summary>
        public JalvaroCallType() : base() {}

        /// <summary>
        ///  Gets or sets the ElevatorGuid
        /// </summary>
        [PersistentProperty("ElevatorGuid", DbType.Guid, Nullable = false, IsIndex = false)]
        public virtual Guid ElevatorGuid
        {
            get
            {
                // The key literal matches the attribute's column name, and the getter and setter
                // must use the same key to see each other's values.
                object val = this["ElevatorGuid"];

                if (val == null)
                {
                    // Guid.Empty is returned when nothing is stored, so callers cannot tell an
                    // unset link from one explicitly set to Guid.Empty.
                    return Guid.Empty;
                }

                // Unboxing needs a boxed Guid exactly; a GUID stored in string form would throw
                // InvalidCastException here.
                return (Guid) val;
            }
            set { this["ElevatorGuid"] = value; }
        }
        /// <summary>
        /// Gets or sets the ElevatorObjectID
        /// </summary>
        [PersistentProperty("ElevatorObjectID", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int ElevatorObjectID
        {
            get
            {
                object val = this["ElevatorObjectID"];

                if (val == null)
                {
                    // Int32.MinValue (-2147483648) is the unset marker for the integer properties
                    // in this class; storing that same value through the setter reads back exactly
                    // like never setting it.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["ElevatorObjectID"] = value; }
        }

        /// <summary>
        /// Gets or sets the DoorID
        /// </summary>
        [PersistentProperty("DoorID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int DoorID
        {
            get
            {
                object val = this["DoorID"];

                if (val == null)
                {
                    // The column is nullable but the property type is int, so a stored null
                    // surfaces only as Int32.MinValue.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["DoorID"] = value; }
        }

        /// <summary>
        /// Gets or sets the FolderID 
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int FolderID
        {
            get
            {
                object val = this["FolderID"];

                if (val == null)
                {
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["FolderID"] = value; }
        }


        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        [PersistentProperty("Description", DbType.String, Size = 500, Nullable=true, IsIndex = false)]
        public virtual string Description
        {
            get
            {
                object val = this["Description"];

                if (val == null)
                {
                    // An unset description reads as string.Empty, never null.
                    return string.Empty;
                }

                return (string) val;
            }
            set { this["Description"] = value; }
        }

        // implement abstract method
        public override int PartitionID
        {
            get
            {
                // Unlike the persisted properties above, PartitionID carries no PersistentProperty
                // attribute in this class, yet it still reads and writes the indexer under its own
                // key.
                object val = this["PartitionID"];

                if (val == null)
                {
                    return Int32.MinValue;
                }

                return (int) val;
            }
            set { this["PartitionID"] = value; }
        }
        
        /// <summary>
        /// Gets or sets the CallTypePort
        /// </summary>
        [PersistentProperty("CallTypePort", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int CallTypePort
        {
            get
            {
                object val = this["CallTypePort"];

                if (val == null)
                {
                    // Int32.MinValue lies outside the 0 to 65535 port range, so it cannot be
                    // mistaken for a real port number.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["CallTypePort"] = value; }
        }

        /// <summary>
        /// Gets the ObjectID
        /// </summary>
        public override int ObjectID
        {
            // Returns the base value unchanged; this override declares no setter.
            get { return base.ObjectID; }
        }

        /// <summary>
        /// Gets or sets the GUID
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, IsIndex = false, AutoGenerated = true)]
        public override Guid GUID
        {
            get
            {
                object val = this["GUID"];

                if (val == null)
                {
                    return Guid.Empty;
                }

                return (Guid) val;
            }
            set { this["GUID"] = value; }
        }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public override string Name
        {
            get
            {
                object val = this["Name"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string) val;
            }
            set { this["Name"] = value; }
        }

        public override string ToString()
        {
            // Name never returns null, so an unnamed record gives string.Empty here rather than
            // null.
            return Name;
        }
    }
}
