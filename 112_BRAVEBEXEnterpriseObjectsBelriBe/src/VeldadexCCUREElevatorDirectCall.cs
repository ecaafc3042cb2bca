/*
 * Holds an elevator direct-call record whose properties either forward to the base type or read
 * and write named fields through the object's indexer, where a missing field reads as an empty
 * string or int.MinValue. The personal group is exposed both as a raw integer ID and as an object
 * key built over that same value. The folder ID also serves as the parent link, and the parent
 * type is reported as the elevator system whenever a folder is set. Validation of a new record
 * fills an unset folder from the elevator object ID. Change audits pass through
 * LookupNameWithID.ConvertIdsToNames before the base builds them, and partition moves rewrite the
 * partition of each contained object.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.LogMessageFormats;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(VeldadexCCUREES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
	[LookUpID(typeof(Group), "PersonalGroupName", "PersonalGroupID", "ObjectID", "Name")]
	[ForceUpcastFromBaseTypeAttribute(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectCall")]
	[UserSelectable(UserSelectableParams.Unselectable), ClassDescription(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexElevatorSystemEDCDescription")]
	public class VeldadexCCUREElevatorDirectCall : BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESElevatorDirectCall, LanneDex.CrossFire.Common.Core.IHardwareObject, LanneDex.CrossFire.Common.ObjectDefinitions.IImportableEntity, LanneDex.CrossFire.Common.ObjectDefinitions.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportable, LanneDex.CrossFire.Common.DataServiceLayer.Import.IImportableEntity
	{
        /// <summary>
        /// Overrides that only forward to the base add UI, tooltip and audit attributes; the value
        /// itself is still stored by the base class.
        /// </summary>
        [UserSelectable(UserSelectableParams.Secondary), ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexFloorElevatorSystemIDToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public override System.Guid ElevatorGUID
        {
            get => base.ElevatorGUID;
            set => base.ElevatorGUID = value;
        }

        [UserSelectable(UserSelectableParams.Secondary), ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexPersonalNameToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false), NoAuditDetail(NoAuditDetailAttributeOptions.DoNotCreateMemberEntries)]
        public override int PersonalGroupID
        {
            get => base.PersonalGroupID;
            set => base.PersonalGroupID = value;
        }

        [UserSelectable(UserSelectableParams.Primary), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl", QuickSearch = false), PropertyCacheEnabled("PersonalGroupID"), ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexPersonalNameToolTipText")]
		public LanneDex.CrossFire.Common.Core.ObjectKey PersonalGroupName
		{
			get
			{
				// An unset ID (int.MinValue) becomes 0 in the key, so a record with no group
				// yields a key for group 0 rather than one for int.MinValue.
				return new LanneDex.CrossFire.Common.Core.ObjectKey(typeof(LanneDex.CrossFire.Common.Objects.Group), new object[] { ((Int32.MinValue == this.PersonalGroupID) ? 0 : this.PersonalGroupID) });
			}
			set
			{
				// Takes the first key value as the group ID; the casts throw if Values is not an
				// object array whose first element is a boxed Int32.
				this.PersonalGroupID = (Int32)((object[])value.Values)[0];
			}
		}

        [UserSelectable(UserSelectableParams.Secondary)]
        public override System.Guid GUID
        {
            get => base.GUID;
            set => base.GUID = value;
        }

        [UserSelectable(UserSelectableParams.Unselectable), ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexEDCNameToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get
			{
                // A missing field reads as an empty string, so this getter never returns null.
                object obj = this["Name"];
                if (obj == null)
				{
                    return "";
                }
                return (string)obj;
            }
            set => this["Name"] = value;
        }

        [UserSelectable(UserSelectableParams.Unselectable), ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "VeldadexEDCDescriptionToolTipText"), UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Description
        {
            get
			{
                // Same null-to-empty mapping as Name.
                object obj = this["Description"];
                if (obj == null)
				{
                    return "";
                }
                return (string)obj;
            }
            set => this["Description"] = value;
        }

        [ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "FolderIDToolTipText"), Configurable(ConfigurableParams.SiteSpecific), UserSelectable(UserSelectableParams.Secondary)]
        public override int FolderID
        {
            get
			{
                // int.MinValue marks an unset folder; Validate's <= 0 check treats it as unset,
                // and ParentObjectType reports no parent for it.
                object obj = this["FolderID"];
                if (obj == null)
				{
                    return int.MinValue;
                }
                return (int)obj;
            }
            set => this["FolderID"] = value;
        }

        /// <summary>
        /// Loads the object with Initialize(true), then assigns newPartitionID to every object in
        /// Container whose PartitionID field is already non-null; objects without that field are
        /// left unchanged.
        /// </summary>
        public void ValidateAndChangePartition(IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID)
		{
			Initialize(true);
			foreach (DataServiceObject dso in Container)
			{
				if (dso["PartitionID"] != null)
				{
					dso["PartitionID"] = newPartitionID;
				}
			}
		}

		protected override void Validate(IDataServiceObject currentOperator)
		{
			// A DataServiceException propagates to the caller, while any other exception is only
			// traced at Verbose level on the class trace switch.
			try
			{
				// Only new records without a folder (0, negative or the int.MinValue unset value)
				// get a default. For example, FolderID int.MinValue with ElevatorObjectID 42
				// becomes FolderID 42, after which ParentObjectType reports the elevator system
				// type.
				if (this.State == ObjectState.New && this.FolderID <= 0)
				{
					this.FolderID = this.ElevatorObjectID;
				}
			}
			catch (DataServiceException ex)
			{
				string messageLog = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
				throw ex;
			}
			catch (Exception ex)
			{
				string messageLog = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
				Utilities.XFFormattedTrace(_veldadexEDCTraceSwitchPanel, TraceLevel.Verbose, "In VeldadexCcureElevatorDirectCall.Validate().");
			}
		}

		protected override object[] ObjectAuditInfo(string messageType, LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
		{
			// Name conversion runs only for field-level audits of ObjectChanged messages where
			// both args and auditProperties are present. Because args is passed by ref, the base
			// receives the converted array.
			if (enableFieldAudit && messageType.Equals("ObjectChanged") && args != null && auditProperties != null)
			{
				LookupNameWithID.ConvertIdsToNames(this, ref args, enableFieldAudit, auditProperties);
			}
			return base.ObjectAuditInfo(messageType, args, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
		}

		/// <summary>
		/// The parent link is the folder ID itself, so setting ParentObjectID changes FolderID
		/// directly.
		/// </summary>
		[PropertyCacheEnabled("FolderID")]
		public int ParentObjectID
		{
			get
			{
				return this.FolderID;
			}
			set
			{
				this.FolderID = value;
			}
		}

		[PropertyCacheEnabled("FolderID")]
		public Type ParentObjectType
		{
			get
			{
				// The parent is the elevator system whenever a folder value other than -1 is set;
				// the int.MinValue unset value reports no parent.
				if (this.FolderID != -1 && this.FolderID != int.MinValue)
				{
					return typeof(VeldadexCCUREES);
				}
				return null;
			}
			set
			{
			}
		}

		[ToolTipText(typeof(VeldadexCCUREElevatorDirectCall), "PartitionIDToolTipText"), Configurable(ConfigurableParams.SiteSpecific), UserSelectable(UserSelectableParams.Secondary)]
        public override int PartitionID
        {
            get => base.PartitionID;
            set => base.PartitionID = value;
        }
        public VeldadexCCUREElevatorDirectCall()
		{
		}


        /// <summary>
        /// The switch is static, so every instance shares it; Validate writes its verbose trace
        /// through it.
        /// </summary>
        private static TraceSwitch _veldadexEDCTraceSwitchPanel = new TraceSwitch("VeldadexESElevatorDirectCall", "VeldadexESElevatorDirectCall Trace Switch");
	}
}
