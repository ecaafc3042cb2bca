/*
 * Stores a CCure alarm filter in the hardware tree, keeping each property in the base object's
 * name-keyed indexer and substituting a default when a value is unset. ParentObjectID and
 * ParentObjectType expose FolderID as the tree parent. Validate gives a newly added filter a
 * folder when it has none, and Delete removes the filter's AlarmFilterMapping and AlarmType
 * records before deleting the filter itself.
 */
using System;
using BRAVEBEX.Enterprise.Common.AlarmFWObjects;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects
{
    /// <summary>
    /// The base type is named by a string literal, so renaming or moving AlarmFilter leaves this
    /// value unchanged.
    /// </summary>
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.AlarmFWObjects.AlarmFilter")]
    [ClassDescription(typeof(CCureAlarmFilter), "CCureAlarmFilterDescription")]
    [UserSelectable(UserSelectableParams.None)]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.AlarmFWCCureObjects")]
    public class CCureAlarmFilter : Common.AlarmFWObjects.AlarmFilter, IHardwareObject
    {
        #region Inserted
        /// <summary>
        /// ParentObjectID is a straight alias for FolderID in both directions, so an unset folder
        /// reads here as int.MinValue.
        /// </summary>
        [NoAuditDetail(NoAuditDetailAttributeOptions.Both)]
        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            get
            {
                return FolderID;
            }
            set
            {
                FolderID = value;
            }
        }

        [NoAuditDetail(NoAuditDetailAttributeOptions.Both)]
        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get
            {
                // A FolderID of -1 or the unset int.MinValue reports no parent type; zero and other
                // values still report HardwareFolder.
                return (FolderID == -1 || FolderID == int.MinValue) ? null : typeof(HardwareFolder);
            }
            // Assignments are discarded; the parent type is only ever derived from FolderID.
            set
            {
            }
        }
        #endregion

        #region CCureAlarmFilter Properties
        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterNameDescription")]
        [UserSelectable(UserSelectableParams.None)]
        public override string Name
        {
            get
            {
                // Unset names read as string.Empty rather than null; a stored value that is not a
                // string makes the cast throw InvalidCastException.
                object value = this["Name"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["Name"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.None)]
        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterDescription")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override string Description
        {
            get
            {
                // Unset descriptions read as string.Empty, the same way as Name.
                object value = this["Description"];
                return value == null ? string.Empty : (string)value;
            }
            set
            {
                this["Description"] = value;
            }
        }

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox", QuickSearch = true)]
        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterEnabledDescription")]
        [UserSelectable(UserSelectableParams.None)]
        public override bool Enabled
        {
            get
            {
                // An unset flag reads as false; any stored value must be a boxed bool or the cast
                // throws.
                object value = this["Enabled"];
                return value == null ? false : (bool)value;
            }
            set
            {
                this["Enabled"] = value;
            }
        }

        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterFolderIDDescription")]
        [UserSelectable(UserSelectableParams.Creation)]
        public override int FolderID
        {
            get
            {
                // Unset reads as int.MinValue, which ParentObjectType reports as no parent and
                // Validate treats as missing. For example, a new filter whose folder was never set
                // reads int.MinValue, fails the check below and is given the first hardware
                // folder.
                object value = this["FolderID"];
                return value == null ? int.MinValue : (int)value;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        [UserSelectable(UserSelectableParams.Pinnable)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterSendToDBDescription")]
        public override bool SendToDB
        {
            get
            {
                // An unset flag reads as false, the same way as Enabled.
                object value = this["SendToDB"];
                return value == null ? false : (bool)value;
            }
            set
            {
                this["SendToDB"] = value;
            }
        }

        [ToolTipText(typeof(CCureAlarmFilter), "CCureAlarmFilterSendToJournalDescription")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        [UserSelectable(UserSelectableParams.Pinnable)]
        public override bool SendToJournal
        {
            get
            {
                // An unset flag reads as false, the same way as Enabled.
                object value = this["SendToJournal"];
                return value == null ? false : (bool)value;
            }
            set
            {
                this["SendToJournal"] = value;
            }
        }
        #endregion

        #region Override methods
        protected override void Validate(IDataServiceObject currentOperator)
        {
            // Any exception from the folder lookup is caught and ignored, so validation carries on
            // with FolderID left at its earlier value.
            try
            {
                //This will make sure that an alarm filter (an element) always has a parent in the tree view
                if (State == ObjectState.Added)
                {
                    // The test for values of zero or below catches the unset int.MinValue, the -1
                    // "no parent" value and 0 alike.
                    if (FolderID <= 0)
                    {   //set parent to first hardware folder in tree
                        // The query uses no filter, so it takes every hardware folder; the first
                        // entry is whichever one the collection returns at index 0.
                        IDataServiceCollection folders = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;
                        if (folders != null && folders.Count > 0)
                        {
                            HardwareFolder firstFolder = folders[0] as HardwareFolder;
                            if (firstFolder != null)
                            {
                                // If no folder exists, or the first entry is not a HardwareFolder,
                                // FolderID keeps its old value.
                                FolderID = firstFolder.ObjectID;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void Delete()
        {
            {
                // The ObjectID is bound to the "?" placeholder in both queries below.
                object[] values = { this.ObjectID };

                // If the result is not a DataServiceCollection, the "as" cast gives null and the
                // mapping deletions are skipped.
                DataServiceCollection mappings = ClientServerConnection.Instance.FindCollection(typeof(AlarmFilterMapping), "AlarmFilterID = ?", values) as DataServiceCollection;

                if (mappings != null)
                {
                    foreach (DataServiceObject mapping in mappings)
                    {
                        // Each mapping is deleted separately by its key before the filter itself
                        // is removed.
                        ClientServerConnection.Instance.DeleteObject(mapping.ObjectKey);
                    }
                }

                // Alarm types linked by AlarmFilterID are removed the same way as the mappings.
                DataServiceCollection types = ClientServerConnection.Instance.FindCollection(typeof(AlarmType), "AlarmFilterID = ?", values) as DataServiceCollection;

                if (types != null)
                {
                    foreach (DataServiceObject type in types)
                    {
                        ClientServerConnection.Instance.DeleteObject(type.ObjectKey);
                    }
                }
                // The filter is deleted last, after the records that refer to it.
                base.Delete();
            }
        }

        #endregion

    }
}
