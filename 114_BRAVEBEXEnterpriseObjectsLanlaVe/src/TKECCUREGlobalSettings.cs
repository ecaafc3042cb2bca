/*
 * Holds global settings as a hardware object built on LORMETROGlobalSettings and placed under a
 * HardwareFolder. Most members pass straight to the base class and exist to carry attributes.
 * FolderID reads the string indexer, ParentObjectID and ParentObjectType are derived from it, and
 * PartitionKey converts between PartitionID and a Partition key. Initialize fetches the
 * TKECCUREGlobalSettings collection through ClientServerConnection and adds each item to
 * Container, but only for a new object asked to load its container. A DataServiceException there
 * is traced and swallowed, while any other exception is traced and rethrown.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
    /// <summary>
    /// Defination of LORMETROGlobalSettings
    /// </summary>
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[ClassDescription(typeof(TKECCUREGlobalSettings), "TKECCUREGlobalSettings")]
    [UserSelectable(SelectableBy = UserSelectableParams.All)]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.Objects.LORMETROGlobalSettings")]
    public class TKECCUREGlobalSettings : LORMETROGlobalSettings, IHardwareObject
    {
        [UserSelectable(SelectableBy = UserSelectableParams.Query)]
        public override CommunicationModeEnumClass.CommunicationModeEnum CommunicationMode
        {
            // Only the attribute changes here; reads and writes go to the base property.
            get { return base.CommunicationMode; }
            set { base.CommunicationMode = value; }
        }
        /// <summary>
        /// One static switch is shared by all instances; only the catch blocks in Initialize write
        /// to it, at Verbose level.
        /// </summary>
        static TraceSwitch _tkElevatorTraceSwitchPanel = new TraceSwitch("Solritro Torlara Global Settings", "BelreRenES CCURE Global settings Trace Switch");
        [UserSelectable(SelectableBy = UserSelectableParams.All)]
        [ToolTipText(typeof(TKECCUREGlobalSettings), "BelreRenGlobalSettingsTooltipText")]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        public override Guid GUID
        {
            get { return base.GUID; }
            set { base.GUID = value; }
        }

        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override bool Template
        {
            get
            {
                return base.Template;
            }
            set
            {
                base.Template = value;
            }
        }

        /// <summary>
        /// FolderID
        /// </summary>
        [UserSelectable(SelectableBy = UserSelectableParams.AddModify)]
        public override int FolderID
        {
            get
            {
                // An unset folder reads as int.MinValue, for which ParentObjectType reports no
                // parent.
                object n = this["FolderID"];
                return n == null ? int.MinValue : (int)n;
            }
            set
            {
                this["FolderID"] = value;
            }
        }

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoDelete | NoAuditDetailAttributeOptions.NoInsert | NoAuditDetailAttributeOptions.NoUpdate)]
        public Type ParentObjectType
        {
            get
            {
                // Unlike the elevator call objects, the parent here is a HardwareFolder. FolderID
                // -1 also yields null, while any other set value, 0 included, yields
                // HardwareFolder.
                return FolderID != -1 && FolderID != int.MinValue ? typeof(HardwareFolder) : null;
            }
            // The setter discards its value, since the type is always computed from FolderID.
            set { }
        }

        [PropertyCacheEnabled("FolderID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoDelete | NoAuditDetailAttributeOptions.NoInsert | NoAuditDetailAttributeOptions.NoUpdate)]
        public int ParentObjectID
        {
            // Uses the same storage as FolderID, so assigning either one updates both.
            get => FolderID;
            set => FolderID = value;
        }

        [PropertyCacheEnabled("PartitionID")]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoDelete | NoAuditDetailAttributeOptions.NoInsert | NoAuditDetailAttributeOptions.NoUpdate)]
        [UserSelectable(SelectableBy = UserSelectableParams.Query)]
        [UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = false)]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any PartitionID below 1 becomes a Partition key of 0: PartitionID 5 gives key 5,
                // while 0, -3 or int.MinValue give key 0.
                return PartitionID < 1 ? new ObjectKey(typeof (Partition), 0) : new ObjectKey(typeof (Partition), PartitionID);
            }
            set
            {
                // A null key, a null Values array or a null first value sets PartitionID to 1.
                // Otherwise the first value is unboxed as int, so a key holding 4 sets 4. A
                // missing key therefore reads back as Partition key 1, not 0.
                PartitionID = value == null || value.Values == null || value.Values[0] == null ? 1 : (int)value.Values[0];
            }
        }

        protected override void Initialize(bool loadContainer)
        {
            try
            {
                GetType().GetCustomAttributes(typeof(PersistentPropertyAttribute), false);
                // Existing objects, and calls with loadContainer false, leave Container untouched.
                if (State == ObjectState.New)
                {
                    if (loadContainer)
                    {
                        // Requests the TKECCUREGlobalSettings collection from the client-server
                        // connection; Any from System.Linq skips the loop when the collection is
                        // empty.
                        var collection = ClientServerConnection.Instance.FindCollection(typeof(TKECCUREGlobalSettings), null, null) as IDataServiceCollection;
                        if (collection.Any())
                        {
                            foreach (DataServiceObject dataServiceObject in collection)
                            {
                                // Each returned object is added to Container in the order the
                                // collection yields it.
                                Container.Add(dataServiceObject);
                            }
                        }

                    }
                }
            }
            catch (DataServiceException e)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", e.Message);
                // A DataServiceException is traced and swallowed, so Initialize returns normally
                // with whatever was already added to Container.
                Utilities.XFFormattedTrace(_tkElevatorTraceSwitchPanel, TraceLevel.Verbose, "In DataServiceException TKECCUREGlobalSettings.Initialize().");
            }
            catch (Exception ex)
            {
                string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                Utilities.XFFormattedTrace(_tkElevatorTraceSwitchPanel, TraceLevel.Verbose, "In Exception TKECCUREGlobalSettings.Initialize().");
                // Any other exception is traced the same way and rethrown with a bare throw, which
                // keeps its original stack trace.
                throw;
            }
        }

    }
}
