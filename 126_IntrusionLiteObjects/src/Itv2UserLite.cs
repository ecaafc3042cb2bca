/*
 * Represents an intrusion panel user on the client as a `CoreEdgeDeviceLite` whose properties read
 * and write named keys of the shared `_dataObject`. Most setters raise `NotifyPropertyChanged`
 * with the property name; those of `ObjectID`, `Template`, `UserIndex`, `GUID`, `DeviceGUID` and
 * `PersonnelGUID` do not. The PIN passes through `EncryptDecryptEngine` on each read and write, so
 * the data object holds only the encrypted form. `PersonnelName` is computed on read by looking up
 * the linked personnel record through `ClientServerConnection`. `InternalSave` reports success
 * without writing anything here.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.NextGen.Common.SecurityObjects;

namespace IntrusionLiteObjects
{
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true,
        ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true)]
    public class Itv2UserLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Resave should not be called in InternalSave. SAVE RESPONSIBILITY OBJECT,
        /// DO NOT IMPLEMENT ANTYING HERE!!!!
        /// </summary>
        /// <remarks>The objects are saved in a different way by the responsibility object</remarks>
        /// <param name="errMessage">Will contain savedifference errists if save fails</param>
        /// <returns>True if save succeeded</returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Returning true tells the caller the save succeeded, even though nothing is written
            // and `errMessage` is left unchanged.
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            // Only delegates to the base, so swapping the data object runs no user-specific step
            // here.
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Constructs an empty user.
        /// </summary>
        public Itv2UserLite()
            : base(LiteObjectTypes.Itv2UserTypeFullName)
        {
            // Only the parameterless constructor sets `Enabled` to true. The constructors taking a
            // `CoreDSO` or a type name do not touch `Enabled`.
            _dataObject["Enabled"] = true;
        }

        /// <summary>
        /// Constructs a user from a core dso
        /// </summary>
        /// <param name="dataObject">Core dso holding a type that can be used for an Itv2User</param>
        public Itv2UserLite(CoreDSO dataObject)
            : base(dataObject, LiteObjectTypes.Itv2UserTypeFullName)
        {
        }

        /// <summary>
        /// Used when constructing a user of e.g. the Itv2UserMCDSO type.
        /// </summary>
        /// <param name="type">Medium configuration objects constructors require to susbstitute the type</param>
        public Itv2UserLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Used when constructing a user of e.g. the Itv2UserMCDSO type.
        /// </summary>
        /// <param name="dataObject">Core dso holding a type that can be used for an Itv2User</param>
        /// <param name="type">Medium configuration objects constructors require to susbstitute the type</param>
        public Itv2UserLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
        {
        }

        /// <summary>
        /// Unimplemented attribute (see base class)
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                // Only the getter is overridden and it returns the base value unchanged. The
                // attribute hides the column from both dynamic views.
                return base.Device;
            }
        }

        /// <summary>
        /// Unimplemented attribute (see base class)
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                // Both accessors forward to the base, so this override only changes the display
                // attribute.
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }

        /// <summary>
        /// User name. Can be overwritten by the personnel object
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object o = _dataObject["Name"];
                // A missing name reads as an empty string. The setter stores the value as given
                // and then raises the `Name` notification.
                if (o == null) return "";
                return (string)o;
            }
            set
            {
                _dataObject["Name"] = value;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// User description
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                // `Description` follows the same pattern as `Name`: an empty string when absent,
                // and a notification on set.
                if (o == null) return "";
                return (string)o;
            }
            set
            {
                _dataObject["Description"] = value;
                NotifyPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Unique identifier
        /// </summary>
        public virtual Int32 ObjectID
        {
            get
            {
                object o = _dataObject["ObjectID"];
                // `int.MinValue` marks an absent `ObjectID`, the same sentinel that `DeviceID`
                // uses.
                if (o == null) return int.MinValue;
                return (Int32)o;
            }
            set
            {
                _dataObject["ObjectID"] = value;
            }

        }

        /// <summary>
        /// Must be false - not a template
        /// </summary>
        public virtual bool Template
        {
            get
            {
                object o = _dataObject["Template"];
                // A missing flag reads as false, the non-template state the summary asks for.
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["Template"] = value;
            }

        }

        /// <summary>
        /// Concentrator panel ObjectID
        /// </summary>
        public int ParentObjectID
        {
            get
            {
                // `ParentObjectID` is an alias of `DeviceID`: both read and write the `DeviceID`
                // key. Setting it raises the `DeviceID` notification, not one named
                // `ParentObjectID`.
                return DeviceID;
            }
            set
            {
                DeviceID = value;
            }
        }

        /// <summary>
        /// User index on concentrator panel
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 4, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual int UserIndex
        {
            get
            {
                object o = _dataObject["UserIndex"];
                // An absent index reads as 0, so an unset user and a user stored at index 0 look
                // the same to callers.
                if (o == null) return 0;
                return (int)o;
            }
            set
            {
                _dataObject["UserIndex"] = value;
            }
        }

        /// <summary>
        /// User pin (always encrypted)
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual string UserPin
        {
            get
            {
                object o = _dataObject["UserPin"];
                // A missing PIN returns an empty string without calling `Decrypt`. Otherwise the
                // stored string is decrypted on every read, with the same true argument that the
                // setter passes to `Encrypt`.
                if (o == null) return "";
                return EncryptDecryptEngine.Decrypt((string)o, true);
            }
            set
            {
                // Only the encrypted form reaches the data object, so code reading the `UserPin`
                // key directly gets the encrypted string, not the PIN.
                _dataObject["UserPin"] = EncryptDecryptEngine.Encrypt(value, true);
                NotifyPropertyChanged("UserPin");
            }
        }

        /// <summary>
        /// Whether this user is a supervisor
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsSupervisor
        {
            get
            {
                object o = _dataObject["IsSupervisor"];
                // The flag properties `IsSupervisor` through `IsOneTimeUse`, and later
                // `SystemContact`, share one pattern. An absent key reads as false, a stored
                // object is cast to bool, and the setter raises a notification named after the
                // property.
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsSupervisor"] = value;
                NotifyPropertyChanged("IsSupervisor");
            }
        }

        /// <summary>
        /// Whether this user can bypass zones
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsZoneBypass
        {
            get
            {
                object o = _dataObject["IsZoneBypass"];
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsZoneBypass"] = value;
                NotifyPropertyChanged("IsZoneBypass");
            }
        }

        /// <summary>
        /// Whether the bell squawks for this user
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 8, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsBellSquack
        {
            get
            {
                // The stored key and the notification both use the literal `IsBellSquack`.
                // Renaming the property leaves that key string as it is.
                object o = _dataObject["IsBellSquack"];
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsBellSquack"] = value;
                NotifyPropertyChanged("IsBellSquack");
            }
        }

        /// <summary>
        /// Code used in case of duress
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 9, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsDuressCode
        {
            get
            {
                object o = _dataObject["IsDuressCode"];
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsDuressCode"] = value;
                NotifyPropertyChanged("IsDuressCode");
            }
        }

        /// <summary>
        /// Whether this user has remote access
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 10, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsRemoteAccess
        {
            get
            {
                object o = _dataObject["IsRemoteAccess"];
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsRemoteAccess"] = value;
                NotifyPropertyChanged("IsRemoteAccess");
            }
        }

        /// <summary>
        /// Whether this user code is for one-time use
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 11, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool IsOneTimeUse
        {
            get
            {
                object o = _dataObject["IsOneTimeUse"];
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["IsOneTimeUse"] = value;
                NotifyPropertyChanged("IsOneTimeUse");
            }
        }

        #region ITV2 Specific properties

        /// <summary>
        /// GUID of the object
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 12, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual Guid GUID
        {
            get
            {
                object o = _dataObject["GUID"];
                // Unlike the GUID fallbacks in the link class, an absent GUID here yields
                // `Guid.NewGuid()`, which is not stored. Each read therefore returns a different
                // value until the setter writes one.
                if (o == null)
                    return Guid.NewGuid();
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        /// <summary>
        /// ObjectID of the device
        /// </summary>
        public Int32 DeviceID
        {
            get
            {
                object o = _dataObject["DeviceID"];
                // `Int32.MinValue` means no parent device is set; `ParentObjectID` returns this
                // same value.
                if (o == null) return Int32.MinValue;
                return (Int32)o;
            }
            set
            {
                _dataObject["DeviceID"] = value;
                NotifyPropertyChanged("DeviceID");
            }
        }

        /// <summary>
        /// Device GUID
        /// </summary>
        [ClientDisplay(DisplayInDynamicView = false)]
        public virtual Guid DeviceGUID
        {
            get
            {
                object o = _dataObject["DeviceGUID"];
                // Like `GUID`, a missing device GUID produces a new random value on each read, and
                // that value is not stored back.
                if (o == null) return Guid.NewGuid();
                return (Guid)o;
            }
            set
            {
                _dataObject["DeviceGUID"] = value;
            }
        }

        public virtual Guid PersonnelGUID
        {
            get
            {
                object o = _dataObject["PersonnelGUID"];
                // `Guid.Empty` is returned when no personnel link exists. `PersonnelName` tests
                // the raw key for null instead, so a stored `Guid.Empty` still triggers a lookup.
                if (o == null) return Guid.Empty;
                return (Guid)o;
            }
            set
            {
                // Changing the link alters what `PersonnelName` returns on its next read, but
                // raises no notification for either property.
                _dataObject["PersonnelGUID"] = value;
            }
        }

        public virtual string PanelName
        {
            get
            {
                object o = _dataObject["PanelName"];
                // A missing panel name reads as an empty string. The setter raises the `PanelName`
                // notification.
                if (o == null) return "";
                return (string)o;
            }
            set
            {
                _dataObject["PanelName"] = value;
                NotifyPropertyChanged("PanelName");
            }
        }

        /// <summary>
        /// Whether this user is a system contact.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 13, ColumnSortOrder = ColumnSortOrder.Descending, ColumnSortOrderIndex = 0)]
        public virtual bool SystemContact
        {
            get
            {
                object o = _dataObject["SystemContact"];
                // `SystemContact` follows the same flag pattern as the user flags above.
                if (o == null) return false;
                return (bool)o;
            }
            set
            {
                _dataObject["SystemContact"] = value;
                NotifyPropertyChanged("SystemContact");
            }
        }

        /// <summary>
        /// Name of linked personnel object
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 14)]
        public virtual string PersonnelName
        {
            get
            {
                // The stored `PersonnelName` is only a fallback. Whenever a `PersonnelGUID` key
                // exists, the name is rebuilt from the personnel record on each read.
                object o = _dataObject["PersonnelName"];
                if (_dataObject["PersonnelGUID"] != null)
                {
                    // The filter has one placeholder, bound to the stored `PersonnelGUID`. The
                    // searched type comes from the `DsoType` of a freshly built `PersonnelLite`.
                    string where = "GUID = ? ";
                    Object[] whereObjects = new object[] { _dataObject["PersonnelGUID"] };
                    // `FindCoreDSO` runs on every read of this property. The `as` cast gives null
                    // if the result is not a `CoreDSO`, and the code then keeps the stored
                    // fallback.
                    var personnelCdso = ClientServerConnection.Instance.FindCoreDSO(new PersonnelLite().DsoType, where, whereObjects, false) as CoreDSO;
                    if (personnelCdso != null)
                    {
                        // For example, `LastName` "L" and `FirstName` "F" give "L_F". The stored
                        // `PersonnelName` is ignored whenever a record is found.
                        o = personnelCdso["LastName"].ToString() + "_" + personnelCdso["FirstName"].ToString();
                    }
                }
                // If no record is found, the stored `PersonnelName` is returned, or an empty
                // string when that key is also missing.
                if (o == null) return "";
                return (string)o;
            }
            set
            {
                // The setter writes only the fallback key. While a matching personnel record is
                // found, reads keep returning the record's name instead of this value.
                _dataObject["PersonnelName"] = value;
                NotifyPropertyChanged("PersonnelName");
            }
        }

        #endregion
    }
}
