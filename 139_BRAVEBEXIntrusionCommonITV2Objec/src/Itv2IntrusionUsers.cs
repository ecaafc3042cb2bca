/*
 * Holds one user record of an intrusion panel as a persistent object stored under the class name
 * "ITV2User". Most properties read and write a named slot through the inherited indexer and
 * substitute a default when the slot holds null, so an unset value never reaches the caller as
 * null, except for a failed PIN decryption. The PIN is encrypted before it is stored and decrypted
 * on every read. The remaining overrides pass straight through to the base class, and FolderID
 * alone keeps its value outside the named slots.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    /// <summary>
    /// The data contract namespace fixes the serialized identity of this type, so renaming the
    /// namespace string changes what serializers expect on the wire.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    [Guid("907B8F7C-0913-4D7A-AEE8-7D0D19CA34BF")]
    [PersistentClass("ITV2User",false)]
    public class Itv2IntrusionUsers : CoreEdgeDevice
    {
        #region Constructor

        /// <summary>
        /// Does no setup: until a slot is assigned, each indexer-backed property reads back its
        /// fallback default instead.
        /// </summary>
        public Itv2IntrusionUsers()
        {
        }
        #endregion Constructor

        #region CoreEdgeDevice overridden Properties
        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int ObjectID
        {
            get
            {
                // Only the getter is overridden here, and it returns the base value unchanged.
                return base.ObjectID;
            }
        }

        [PersistentProperty("DeviceID", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int DeviceID
        {
            get
            {
                object value = this["DeviceID"];
                // A missing value reads as Int32.MinValue rather than 0, so an unset id can be
                // told apart from a real id of 0.
                if (value == null)
                    return Int32.MinValue;
                // The unboxing cast needs a boxed int; a slot holding any other type, such as a
                // long, throws InvalidCastException here.
                return ((int)value);
            }
            set
            {
                this["DeviceID"] = value;
            }
        }

        public override string Description
        {
            get
            {
                // Reads its own "Description" slot rather than deferring to the base property, and
                // returns an empty string when nothing is stored.
                object value = this["Description"];
                if (value == null)
                    return "";
                return ((string)value);
            }
            set
            {
                this["Description"] = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override Guid DeviceGUID
        {
            get
            {
                return base.DeviceGUID;
            }
            set
            {
                base.DeviceGUID = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        public override string Name
        {
            get
            {
                // Like Description, Name uses its own slot, unlike GUID and DeviceGUID, which
                // defer to the base class.
                object value = this["Name"];
                if (value == null)
                    return "";
                return ((string)value);
            }
            set
            {
                this["Name"] = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Altitude
        {
            get
            {
                return base.Altitude;
            }
            set
            {
                base.Altitude = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override CommunicationStateEnum CommunicationStatus
        {
            get
            {
                return base.CommunicationStatus;
            }
            set
            {
                base.CommunicationStatus = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Device
        {
            get
            {
                return base.Device;
            }
            set
            {
                base.Device = value;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this is a plain auto-property with no PersistentProperty
        /// attribute and no indexer slot, so its value lives in a compiler-generated field.
        /// </summary>
        public virtual int FolderID { get; set; }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Latitude
        {
            get
            {
                return base.Latitude;
            }
            set
            {
                base.Latitude = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Longitude
        {
            get
            {
                return base.Longitude;
            }
            set
            {
                base.Longitude = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override bool MarkForDeletion
        {
            get
            {
                return base.MarkForDeletion;
            }
            set
            {
                base.MarkForDeletion = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override int PartitionID
        {
            get
            {
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }

        /// <summary>
        /// Overriden to make a redundant setter/getter available to the subclasses.
        /// </summary>
        public override string Zoom
        {
            get
            {
                return base.Zoom;
            }
            set
            {
                base.Zoom = value;
            }
        }

        /// <summary>
        /// The declared default of false matches the getter's fallback, so a new record and a
        /// stored default read back the same.
        /// </summary>
        [PersistentProperty("Template", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool Template
        {
            get
            {
                object value = this["Template"];
                if (value == null)
                    return false;
                // As with the integer slots, a stored value that is not a boxed bool makes this
                // cast throw.
                return ((bool)value);
            }
            set
            {
                this["Template"] = value;
            }
        }

        [PersistentProperty("UserIndex", DbType.Int32, Nullable = false, IsIndex = false)]
        public virtual int UserIndex
        {
            get
            {
                object value = this["UserIndex"];
                // Uses the same Int32.MinValue sentinel as DeviceID to mark an index that was
                // never assigned.
                if (value == null)
                    return Int32.MinValue;
                return ((int)value);
            }
            set
            {
                this["UserIndex"] = value;
            }
        }

        /// <summary>
        /// Stores the encrypted value of the User's PIN.
        /// </summary>
        [PersistentProperty("UserPin", DbType.String, Nullable = false, IsIndex = false)]
        public virtual string UserPin
        {
            get
            {
                // The slot holds ciphertext. An unset slot returns "", while a stored value that
                // fails to decrypt returns null, so callers must treat the two cases differently.
                object value = this["UserPin"];
                if (value == null)
                    return "";

                // Any exception from Decrypt, such as one raised by a slot value that did not come
                // from Encrypt, is swallowed here and turned into a null result.
                try
                {
                    return (EncryptDecryptEngine.Decrypt((string)value, true));
                }
                catch (Exception)
                {
                    return (null);
                }
            }
            set
            {
                // Encryption happens on assignment, so reading the property back after `UserPin =
                // "1234"` runs Decrypt on the stored ciphertext and should yield "1234" again.
                this["UserPin"] = EncryptDecryptEngine.Encrypt(value, true);
            }
        }

        #endregion CoreEdgeDevice overridden Properties

        #region Itv2IntrusionUsers Properties

        /// <summary>
        /// This flag and each one down to IsOneTimeUse, plus SystemContact, follow one pattern: a
        /// non-nullable Boolean column defaulting to false, with a getter that also returns false
        /// when the slot is unset.
        /// </summary>
        [PersistentProperty("IsSupervisor", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsSupervisor
        {
            get
            {
                object value = this["IsSupervisor"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsSupervisor"] = value;
            }
        }

        /// <summary>
        /// Same slot-backed Boolean pattern as IsSupervisor, stored under the "IsZoneBypass" name.
        /// </summary>
        [PersistentProperty("IsZoneBypass", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsZoneBypass
        {
            get
            {
                object value = this["IsZoneBypass"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsZoneBypass"] = value;
            }
        }

        [PersistentProperty("IsBellSquack", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsBellSquack
        {
            get
            {
                object value = this["IsBellSquack"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsBellSquack"] = value;
            }
        }

        /// <summary>
        /// Same pattern again, stored under "IsDuressCode"; an unset slot reads as false.
        /// </summary>
        [PersistentProperty("IsDuressCode", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsDuressCode
        {
            get
            {
                object value = this["IsDuressCode"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsDuressCode"] = value;
            }
        }

        [PersistentProperty("IsRemoteAccess", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsRemoteAccess
        {
            get
            {
                object value = this["IsRemoteAccess"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsRemoteAccess"] = value;
            }
        }

        /// <summary>
        /// The last flag in the group; the attribute and the getter fallback both give false.
        /// </summary>
        [PersistentProperty("IsOneTimeUse", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool IsOneTimeUse
        {
            get
            {
                object value = this["IsOneTimeUse"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["IsOneTimeUse"] = value;
            }
        }

        /// <summary>
        /// The column is nullable, but the getter never returns null: a missing value comes back as
        /// Guid.Empty.
        /// </summary>
        [PersistentProperty("PersonnelGUID", DbType.Guid, Nullable = true, IsIndex = false)]
        public virtual Guid PersonnelGUID
        {
            get
            {
                object value = this["PersonnelGUID"];
                if (value == null)
                    return Guid.Empty;
                return ((Guid)value);
            }
            set
            {
                this["PersonnelGUID"] = value;
            }
        }

        /// <summary>
        /// Follows the same non-nullable Boolean pattern as the flags above, with false as both the
        /// column default and the unset fallback.
        /// </summary>
        [PersistentProperty("SystemContact", DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        public virtual bool SystemContact
        {
            get
            {
                object value = this["SystemContact"];
                if (value == null)
                    return false;
                return ((bool)value);
            }
            set
            {
                this["SystemContact"] = value;
            }
        }

        #endregion Itv2IntrusionUsers Properties
    }
}
