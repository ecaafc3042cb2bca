/*
 * Turns panel zones into virtual zones and back when the zone-mapping grid is saved, keeping the
 * database and the panel in step. The save handler reads each grid row's index and zone into the
 * zoneMapping field and converts each mapped regular zone into a virtual zone, reverting whatever
 * zone held that index before. It then re-tags the grid rows with the new virtual zone keys and
 * sends one Notify request carrying the merged index-to-zone map. Each conversion copies a zone's
 * properties onto a newly created object of the other type, deletes the old object and persists
 * the new one. The pending-removal collections virtualZonesTobeRemoved and mappingTobeRemoved feed
 * the save and are emptied only when it reaches its end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using LanneDex.CrossFire.Common.Actions;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        /// <summary>
        /// Any exception from the steps below, such as a FormatException from a non-numeric index
        /// cell, is written to the event log and not rethrown. Database changes made before it stay
        /// in place, and the pending removals are not cleared.
        /// </summary>
        private void toolStripButtonSaveZone_Click(object sender, EventArgs e)
        {
            try
            {
                if ((dataGridView2.Rows.Count == 0) || (itv2PanelObject == null))
                {
                    return;
                }

                // Nothing is persisted before these checks, as the panel could not be told. The
                // pending removals are kept, so a later save still vacates their slots.
                if(itv2PanelObject.OnlineStatus != OnlineStatusEnum.Online)
                {
                    System.Windows.Forms.MessageBox.Show(BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.MessagePanelNotOnlineVZ,
                                        BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources.MessageBoxCaption,
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning);
                     return;
                }
                // DoNotProceed decides on its own whether to stop; a true result ends the save
                // here with no further message from this method, and the pending removals are kept
                // as in the online check.
                if (DoNotProceed())
                {
                    return;
                }

                // collect all the panel zoneMapping in the Grid
                GetAllPanelZoneMap();

                // The virtual zone of a vacated slot, found before it turns regular below, carries
                // the notice to the server when no slot stays mapped.
                Itv2CCureVirtualZone removedVirtualZone = null;
                // The loop runs over the whole list but queries only until one zone is found; a
                // number with no virtual zone on this panel leaves the variable null for the next
                // entry.
                foreach (VirtualZoneMapping vzMap in mappingTobeRemoved)
                {
                    if (removedVirtualZone == null)
                    {
                        removedVirtualZone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ? and DeviceID =?", vzMap.ZoneNumber, itv2PanelObject.ObjectID) as Itv2CCureVirtualZone;
                    }
                }

                // Delete all virtual zones which were replaced with regular zones

                RemoveVirtualZones();

                Itv2CCureVirtualZone ccureVirtualZone = null;

                // Each mapped row's regular zone becomes virtual here. A number that is already
                // virtual finds no regular zone, so saving the same mapping again changes nothing.
                // The conversion runs before the lookup in the same iteration, so the lookup can
                // find the virtual zone just persisted.
                foreach (KeyValuePair<int, int> entry in zoneMapping)
                {
                    if (entry.Value != 0)
                    {
                        // as the virtual zone was replaced with regular zone
                        // change the Database as well
                        ChangeZoneFromRegularToVirtual(entry.Value, entry.Key);
                    }
                    // Only the first lookup's result is kept and later rows are not queried again.
                    // If no lookup finds anything, the vacated slot's virtual zone carries the
                    // server notify below.
                    if (ccureVirtualZone == null)
                    {
                        ccureVirtualZone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ? and DeviceID =?", entry.Value, itv2PanelObject.ObjectID) as Itv2CCureVirtualZone;
                    }
                }

                // Each row whose index is mapped gets the key of the virtual zone now holding its
                // number in Cells[1].Tag. GetAllPanelZoneMap reads that tag before the row Tag, so
                // the next save resolves the row through the new virtual zone. The last row is
                // skipped here as well.
                for (int rowIndex = 0; rowIndex < (dataGridView2.RowCount - 1); rowIndex++)
                {
                    if ((dataGridView2.Rows[rowIndex] != null) &&
                        (dataGridView2.Rows[rowIndex].Cells[0] != null) &&
                        (dataGridView2.Rows[rowIndex].Cells[0].Value != null))
                    {
                        int index = Convert.ToInt32(dataGridView2.Rows[rowIndex].Cells[0].Value.ToString());
                        int zoneNumber = 0;
                        // TryGetValue leaves zoneNumber at 0 for an index with no mapping, and
                        // such rows keep their existing tags.
                        zoneMapping.TryGetValue(index, out zoneNumber);
                        if (zoneNumber != 0)
                        {
                            object[] parameters =
                                 {
                                    zoneNumber,
                                   ((CoreDevice)itv2PanelObject).ObjectID

                                  };

                            Itv2CCureVirtualZone virtualZone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ? and DeviceID = ?", parameters) as Itv2CCureVirtualZone;
                            if (virtualZone != null)
                            {
                                dataGridView2.Rows[rowIndex].Cells[1].Tag = virtualZone.ObjectKey;
                            }
                        }
                    }
                }
                //Write virtual Zone Properties to panel and CCure Database
                Dictionary<int, int> zoneMap = new Dictionary<int, int>();
                // Pending removals go in first, and the current grid mapping overwrites them on a
                // shared index; for example, removals {2→15, 4→17} and mapping {2→21} give {2→21,
                // 4→17}.
                foreach (KeyValuePair<int, int> entry in virtualZonesTobeRemoved)
                {
                    zoneMap.Add(entry.Key, entry.Value);
                }
                foreach (KeyValuePair<int, int> entry in zoneMapping)
                {
                    if (zoneMap.ContainsKey(entry.Key))
                    {
                        zoneMap[entry.Key] = entry.Value;
                    }
                    else
                    {
                        zoneMap.Add(entry.Key, entry.Value);
                    }
                }
                // When no mapped row resolved to a virtual zone, the one found for a vacated slot
                // is used, so removals alone still reach the server. With neither, no request is
                // sent, yet the pending lists are still cleared below.
                if (ccureVirtualZone == null)
                {
                    ccureVirtualZone = removedVirtualZone;
                }
                if ((ccureVirtualZone != null) && (zoneMap != null) && (zoneMap.Count > 0))
                {
                    CreateVirtualZoneEventArgs args = new CreateVirtualZoneEventArgs(zoneMap);
                    // One request carries the whole merged map in its event args, and the chosen
                    // virtual zone is passed as the object it is sent for.
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", ccureVirtualZone, args, true);

                }
                ClearRemovedVirtualZones();
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("ITV2 Client: DalroMexPanelEditor.toolStripButtonSaveZone_Click() ", ex.Message);
            }
        }

        /// <summary>
        /// Empties both pending-removal collections. The save handler calls this only after passing
        /// every check, so an early return keeps them for the next save.
        /// </summary>
        private void ClearRemovedVirtualZones()
        {
            virtualZonesTobeRemoved.Clear();
            mappingTobeRemoved.Clear();
        }

        /// <summary>
        /// Rebuilds the zoneMapping field from the grid. For each row except the last, Cells[0]
        /// gives the index, and the row's key, taken from Cells[1].Tag or else from the row Tag,
        /// gives the zone number. Rows with no index, no resolvable key or a zone number of 0 are
        /// left out, and when two rows share an index the later one wins.
        /// </summary>
        private void GetAllPanelZoneMap()
        {
            zoneMapping.Clear();

            for (int rowIndex = 0; rowIndex < (dataGridView2.RowCount - 1); rowIndex++)
            {
                if ((dataGridView2.Rows[rowIndex] != null) &&
                    (dataGridView2.Rows[rowIndex].Cells[0] != null) &&
                    (dataGridView2.Rows[rowIndex].Cells[0].Value != null))
                {
                    // Convert.ToInt32 of the text throws on a non-numeric index, which ends the
                    // whole save in the caller's catch.
                    int index = Convert.ToInt32(dataGridView2.Rows[rowIndex].Cells[0].Value.ToString());
                    ObjectKey objectKey = dataGridView2.Rows[rowIndex].Cells[1].Tag as ObjectKey;
                    // When Zone description has been copied to virtual zone, tag will have the objectkey
                    if (objectKey == null)
                    {
                        objectKey = dataGridView2.Rows[rowIndex].Tag as ObjectKey;
                    }

                    bool isVirtualZone;
                    int zoneNumber = this.GetZoneNumber(objectKey, out isVirtualZone);

                    if (zoneNumber != 0)
                    {
                        if (zoneMapping.ContainsKey(index))
                        {
                            zoneMapping[index] = zoneNumber;
                        }
                        else
                        {
                            zoneMapping.Add(index, zoneNumber);
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Sends the same Notify request as the save handler, but only for a non-empty map and an
        /// existing virtual zone; otherwise it does nothing.
        /// </summary>
        private void WriteVirtualZoneToPanel(Itv2CCureVirtualZone ccureVirtualZone, Dictionary<int, int> zoneMapping)
        {
            if ((zoneMapping != null) && (zoneMapping.Count > 0) && (ccureVirtualZone != null))
            {
                CreateVirtualZoneEventArgs args = new CreateVirtualZoneEventArgs(zoneMapping);
                ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify", ccureVirtualZone, args, true);
            }


        }
    
        /// <summary>
        /// Resolves a key to a zone number, trying a regular zone first and then a virtual one;
        /// isVirtualZone is true only in the second case. A null key, or one that matches neither
        /// type, returns 0, which callers treat as no zone.
        /// </summary>
        private int GetZoneNumber(ObjectKey objectKey, out bool isVirtualZone)
        {
            int zoneNumber = 0;
            isVirtualZone = false;
            if (objectKey != null)
            {
                Itv2CCureZone zone = ClientServerConnection.Instance.FindObject(objectKey) as Itv2CCureZone;
                if (zone == null)
                {
                     Itv2CCureVirtualZone virzone = ClientServerConnection.Instance.FindObject( objectKey ) as Itv2CCureVirtualZone;
                     if (virzone != null)
                     {
                        isVirtualZone = true;    
                        zoneNumber = virzone.ZoneNumber; 
                     }
                                
                }
                else
                {
                    zoneNumber = zone.ZoneNumber;        
                }
            }
            return zoneNumber;
        }

        /// <summary>
        /// Turns the virtual zone with this number on the current panel back into a regular zone;
        /// with no such virtual zone nothing happens. The copy keeps the GUID and zone number, and
        /// the old object is deleted before the new one is persisted, so the two are not stored
        /// side by side.
        /// </summary>
        private void ChangeZoneFromVirtualToRegular(int zoneNumber)
        {
            Itv2CCureVirtualZone ccureVirtualZone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureVirtualZone), "ZoneNumber = ? and DeviceID =?", zoneNumber, itv2PanelObject.ObjectID) as Itv2CCureVirtualZone;
            if (ccureVirtualZone != null)
            {
                Itv2CCureZone ccureZone = CreateCCureZoneFromVirtualZone(ccureVirtualZone);

                // remove virtual zone object
                ClientServerConnection.Instance.DeleteObject(ccureVirtualZone.ObjectKey);
                // persist zone object in database
                ClientServerConnection.Instance.PersistObject(ccureZone);
            }
        }
    
        /// <summary>
        /// Converts the regular zone with this number into a virtual zone at the given index, first
        /// undoing that index's old mapping. For example, if index 2 was mapped to zone 15 and now
        /// shows zone 21, zone 15 turns regular again, the 2→15 record is replaced by 2→21, and
        /// zone 21 becomes virtual. A number with no regular zone on this panel changes nothing,
        /// not even the mapping record.
        /// </summary>
        private void ChangeZoneFromRegularToVirtual(int zoneNumber, int zoneIndex)
        {            
                Itv2CCureZone ccureZone = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureZone), "ZoneNumber = ? and DeviceID =?", zoneNumber, itv2PanelObject.ObjectID) as Itv2CCureZone;
                if (ccureZone != null)
                {
                    RevertPanelZoneMappingIfExists(zoneIndex, ccureZone.ZoneNumber);
                    Itv2CCureVirtualZone Itv2VirZone = CreateVirtualZoneFromZone(ccureZone);

                    // remove zone object
                    ClientServerConnection.Instance.DeleteObject(ccureZone.ObjectKey);
                    // persist virtual zone object in database
                    ClientServerConnection.Instance.PersistObject(Itv2VirZone);
                }
            
        }

        private void RevertPanelZoneMappingIfExists(int index, int zoneNumber)
        {
            // The local named zoneMapping hides the field of the same name; the field is neither
            // read nor changed here.
            Itv2PanelZoneMapping  zoneMapping = ClientServerConnection.Instance.FindObject(typeof(Itv2PanelZoneMapping), "VirtualZoneIndex = ? and PanelID =?",  index, itv2PanelObject.ObjectID) as Itv2PanelZoneMapping;
            if (zoneMapping != null)
            {
                // The zone that held this index turns back into a regular zone first, and only
                // then is its mapping record deleted.
                ChangeZoneFromVirtualToRegular(zoneMapping.ZoneNumber);
                ClientServerConnection.Instance.DeleteObject(zoneMapping.ObjectKey);                      

            }
            // A new record is created whether or not an old one existed, replacing the old one for
            // this index and panel when there was one.
            Itv2PanelZoneMapping newZoneMapping = ClientServerConnection.Instance.CreateObject(typeof(Itv2PanelZoneMapping)) as Itv2PanelZoneMapping;
            if (newZoneMapping != null)
            {
                newZoneMapping.ZoneNumber = zoneNumber;
                newZoneMapping.VirtualZoneIndex = index;
                newZoneMapping.PanelID = itv2PanelObject.ObjectID;
                ClientServerConnection.Instance.PersistObject(newZoneMapping);  
            }

        }

        /// <summary>
        /// Builds an unsaved regular zone that takes each listed value of the virtual zone,
        /// including GUID, DeviceID and ZoneNumber. ObjectKey is not among them, and persisting the
        /// result is left to the caller.
        /// </summary>
        private Itv2CCureZone CreateCCureZoneFromVirtualZone(Itv2CCureVirtualZone virtualZone)
        {
            Itv2CCureZone ccureZone = ClientServerConnection.Instance.CreateObject(typeof(Itv2CCureZone)) as Itv2CCureZone;
            
            
            ccureZone.AlarmStatus = virtualZone.AlarmStatus;
            ccureZone.Altitude = virtualZone.Altitude;
            ccureZone.ApplicationServer = virtualZone.ApplicationServer;
            ccureZone.BoardID = virtualZone.BoardID;
            ccureZone.BypassStatus = virtualZone.BypassStatus;
            ccureZone.cacheID = virtualZone.cacheID;
            ccureZone.CommunicationStatus = virtualZone.CommunicationStatus;
            ccureZone.ContextId = virtualZone.ContextId;
            ccureZone.CurrentHealth = virtualZone.CurrentHealth;
            ccureZone.Description = virtualZone.Description;
            ccureZone.Device = virtualZone.Device;
            ccureZone.DeviceGUID = virtualZone.DeviceGUID;
            ccureZone.DeviceID = virtualZone.DeviceID;
            ccureZone.Enabled = virtualZone.Enabled;
            ccureZone.ExtendedType = virtualZone.ExtendedType;
            ccureZone.ExternalID = virtualZone.ExternalID;
            ccureZone.FaultStatus = virtualZone.FaultStatus;
            ccureZone.FolderID = virtualZone.FolderID;
            ccureZone.GUID = virtualZone.GUID;
            ccureZone.IsAudible = virtualZone.IsAudible;
            ccureZone.IsBurglaryVerified = virtualZone.IsBurglaryVerified;
            ccureZone.IsBypassable = virtualZone.IsBypassable;
            ccureZone.IsCrossZone = virtualZone.IsCrossZone;
            ccureZone.IsDoorChime = virtualZone.IsDoorChime;
            ccureZone.IsDoubleEOLResistor = virtualZone.IsDoubleEOLResistor;
            ccureZone.IsFastLoopResponse = virtualZone.IsFastLoopResponse;
            ccureZone.IsForceArmable = virtualZone.IsForceArmable;
            ccureZone.IsHoldupVerified = virtualZone.IsHoldupVerified;
            ccureZone.IsNormallyClosedLoop = virtualZone.IsNormallyClosedLoop;
            ccureZone.IsSingleEOLResistor = virtualZone.IsSingleEOLResistor;
            ccureZone.IsSwingerShutdown = virtualZone.IsSwingerShutdown;
            ccureZone.IsTransmissionDelay = virtualZone.IsTransmissionDelay;
            ccureZone.IsTwoWayAudio = virtualZone.IsTwoWayAudio;
            ccureZone.IsWireless = virtualZone.IsWireless;
            ccureZone.Itv2ZoneDefinition = virtualZone.Itv2ZoneDefinition;
            ccureZone.LastModifiedTime = virtualZone.LastModifiedTime;
            ccureZone.Latitude = virtualZone.Latitude;
            ccureZone.Longitude = virtualZone.Longitude;
            ccureZone.MarkForDeletion = virtualZone.MarkForDeletion;
            ccureZone.Name = virtualZone.Name;
            ccureZone.OpenCloseStatus = virtualZone.OpenCloseStatus;
            ccureZone.ParentObjectID = virtualZone.ParentObjectID;
            ccureZone.ParentObjectType = virtualZone.ParentObjectType;
            ccureZone.PartitionID = virtualZone.PartitionID;
            ccureZone.PulsedOrSteady = virtualZone.PulsedOrSteady;
            ccureZone.RoutingInfo = virtualZone.RoutingInfo;
            ccureZone.Tag = virtualZone.Tag;
            ccureZone.TamperStatus = virtualZone.TamperStatus;
            ccureZone.Template = virtualZone.Template;
            ccureZone.ZoneDefinition = virtualZone.ZoneDefinition;
            ccureZone.ZoneNumber = virtualZone.ZoneNumber;
            ccureZone.ZoneStatus = virtualZone.ZoneStatus;
            ccureZone.ZoneType = virtualZone.ZoneType;
            ccureZone.Zoom = virtualZone.Zoom;

            return ccureZone;
        }


        
    }
}
