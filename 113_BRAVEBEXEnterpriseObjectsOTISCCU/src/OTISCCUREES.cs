using System;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    /// <summary>
    /// The CCURE OTIS elevator system (dispatcher): the OTISES settings as the CCURE client shows
    /// them, under a hardware folder, plus the maintenance-mode flag the editor and its executors set.
    /// Named by 072 (editor, executors), 113 (DOP/floor lookups and tooltips) and 096 (type name).
    /// </summary>
    [UserSelectable(UserSelectableParams.Optional)]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISES")]
    [ClassDescription(typeof(OTISCCUREES), "OTISElevatorSystemDescription")]
    [ObjectKeyTagProperties(new string[] { "MaintenanceMode" })]
    public class OTISCCUREES : OTISES, IHardwareObject
    {
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Whether the elevator system is in maintenance mode; unset reads as false.
        /// </summary>
        [UserSelectable(UserSelectableParams.Default)]
        public virtual bool MaintenanceMode
        {
            get
            {
                object value = this["MaintenanceMode"];
                return value != null && Convert.ToBoolean(value);
            }
            set { this["MaintenanceMode"] = value; }
        }

        /// <summary>
        /// The system is online when its primary or backup dispatcher link is connected, offline when
        /// both are offline/disconnected, otherwise unknown.
        /// </summary>
        [PropertyCacheEnabled("Enabled,CommunicationStatus,BackupCommunicationStatus")]
        [MonitorState]
        public OTISESMonitorState MonitorState
        {
            get
            {
                if (CommunicationStatus == CommunicationStateEnum.Online || BackupCommunicationStatus == CommunicationStateEnum.Online)
                    return OTISESMonitorState.Online;
                if ((CommunicationStatus == CommunicationStateEnum.Offline || CommunicationStatus == CommunicationStateEnum.Disconnected)
                    && (BackupCommunicationStatus == CommunicationStateEnum.Offline || BackupCommunicationStatus == CommunicationStateEnum.Disconnected))
                    return OTISESMonitorState.Offline;
                return OTISESMonitorState.Unknown;
            }
        }

        [PropertyCacheEnabled("PartitionID")]
        public ObjectKey PartitionKey
        {
            get { return new ObjectKey(typeof(Partition), PartitionID < 1 ? 0 : PartitionID); }
            set
            {
                if (value == null || value.Values == null || ((object[])value.Values)[0] == null)
                    PartitionID = 1;
                else
                    PartitionID = (int)((object[])value.Values)[0];
            }
        }

        [PropertyCacheEnabled("FolderID")]
        public int ParentObjectID
        {
            get { return FolderID; }
            set { FolderID = value; }
        }

        [PropertyCacheEnabled("FolderID")]
        public Type ParentObjectType
        {
            get { return FolderID != -1 && FolderID != int.MinValue ? typeof(HardwareFolder) : null; }
            set { }
        }
    }
}
