/*
 * A WPF expander that edits a panel's virtual zone mapping, where each grid row pairs a virtual
 * index with a zone number. The Loaded handler takes the panel from DataObject and fills the grid
 * from the mapping objects in the panel's container. AddGridRow adds a row with the lowest free
 * index, AddVirtualZone fills the selected row with a chosen regular zone, and DeleteRow drops
 * rows while recording each vacated index and its zone number. SaveVirtualZoneMapping persists all
 * of this through the server connection: removed zones become regular again, assigned zones become
 * virtual with a mapping record, and one Notify lists the changed indices. panelLite and the
 * pending-removal dictionary are the state these handlers share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.DALROMEX.RENBELIXEventArgs;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace IntrusionPanelAddin
{
    /// <summary>
    /// Expander showing the virtual zone mapping of a panel
    /// </summary>
    public partial class VirtualZonesExpander : UserControlBase, INotifyPropertyChanged
    {
        #region Variables and Properties

        #region Depedency Properties

        /// <summary>
        /// Registered with a default of true, so the expander is shown unless a caller sets it
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty DisplayExpanderProperty = DependencyProperty.Register("DisplayExpander", typeof(bool),
                                                                                                    typeof(VirtualZonesExpander),
                                                                                                    new UIPropertyMetadata(true));

        /// <summary>
        /// The default header is looked up from resources once, when the type is first initialized;
        /// later resource changes do not alter this default.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty = DependencyProperty.Register("HeaderTitle", typeof(object),
                                                                                                    typeof(VirtualZonesExpander),
                                                                                                    new UIPropertyMetadata(
                                                                                                        ManagedResources.FindResourceString(
                                                                                                           "Itv2VirtualZoneText")));

        /// <summary>
        /// No default value; the Loaded handler reads it and expects an Itv2PanelLite, so it has to
        /// be set before the control loads.
        /// </summary>
        public static readonly DependencyProperty DataObjectProperty = DependencyProperty.Register("DataObject", typeof(object), typeof(VirtualZonesExpander));

        /// <summary>
        /// Defaults to false; the constructor overwrites it with its argument.
        /// </summary>
        public static readonly DependencyProperty InitiallyExpandedProperty = DependencyProperty.Register("InitiallyExpanded", typeof(bool),
                                                                                                    typeof(VirtualZonesExpander),
                                                                                                    new UIPropertyMetadata(false));
        #endregion

        /// <summary>
        /// Null until the Loaded handler runs; the handlers that reach the server go through its
        /// ObjectID.
        /// </summary>
        private Itv2PanelLite panelLite;
        /// <summary>
        /// Pending removals keyed by virtual index, with the zone number that index held as the
        /// value. RemoveVirtualZones sets the values to 0 but keeps the keys, and a completed save
        /// clears the dictionary.
        /// </summary>
        private Dictionary<int, int> virtualZonesTobeRemoved = new Dictionary<int, int>(); 

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public VirtualZonesExpander(bool expanded)
        {
            // The XAML tree is built first, so the grid and bindings exist before any handler can
            // run.
            InitializeComponent();
            // Panel lookup and grid filling wait for Loaded, because DataObject may still be unset
            // while the constructor runs.
            Loaded += VirtualZonesExpanderLoaded;
            InitiallyExpanded = expanded;
        }

        /// <summary>
        /// Binds the control to the panel and fills the grid. With a null or non-panel DataObject,
        /// panelLite stays null.
        /// </summary>
        private void VirtualZonesExpanderLoaded(object sender, RoutedEventArgs e)
        {
            panelLite = DataObject as Itv2PanelLite;
            DataContext = panelLite;

            // Unsubscribing keeps the grid from being rebuilt, and unsaved edits from being lost,
            // if WPF raises Loaded again when the control re-enters the visual tree.
            Loaded -= VirtualZonesExpanderLoaded;

            IntializePanelVirtualZoneGrid();
        }

        /// <summary>
        /// Adds an unassigned row with the smallest index not yet in the grid. The row only reaches
        /// the server after a zone is chosen and the mapping is saved.
        /// </summary>
        void AddGridRow(object sender, RoutedEventArgs e)
        {
            List<int> listOfIndices = new List<int>();

            // A panel allows up to MaxFob + 1 rows; reaching that count shows a warning and adds
            // nothing.
            if (VirtualZoneGridView.Items.Count >=  0 &&
                VirtualZoneGridView.Items.Count < panelLite.MaxFob + 1
                )
            {
                ItemCollection items = VirtualZoneGridView.Items;
                // Rows that are not VirtualZone objects are skipped when collecting the used
                // indices.
                listOfIndices.AddRange(items.OfType<VirtualZone>().Select(it => it.Index));
            }
            else
            {
                string message = ManagedResources.FindResourceString("DalroMexVirtualZoneMaxError");
                string caption = ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption");
                GuiStaticLibrary.DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            
            // Candidates run from 1 to MaxFob + 1. For example, with MaxFob 4 and rows indexed 1,
            // 2 and 4, the range 1..5 minus {1, 2, 4} gives 3.
            int freedId = Enumerable.Range(1, panelLite.MaxFob + 1).Except(listOfIndices).First();
            
            VirtualZone virtualZone = new VirtualZone()
            {
                Index = freedId
            };

            VirtualZoneGridView.Items.Add(virtualZone);
        }
        /// <summary>
        /// Removes the selected rows from the grid and records them as pending removals. Nothing is
        /// persisted until SaveVirtualZoneMapping runs.
        /// </summary>
        void DeleteRow(object sender, RoutedEventArgs e)
        {
            try
            {
                // An unloaded panel or an empty grid leaves nothing to delete.
                if ( panelLite == null || VirtualZoneGridView.Items.Count == 0)
                {
                    return;
                }

                // The selected rows are copied first because removing a row from Items also
                // removes it from SelectedItems, which would shift the indices this loop walks.
                List<VirtualZone> toBeRemoved = new List<VirtualZone>();
                toBeRemoved.Clear();
                for (int i = 0; i < VirtualZoneGridView.SelectedItems.Count; i++)
                {
                    var virtualZone = VirtualZoneGridView.SelectedItems[i] as VirtualZone;
                    if (virtualZone != null)
                    {
                        // The key is the virtual index and the value is the zone number. Deleting
                        // the same index again keeps an earlier assigned zone number.
                        if (!virtualZonesTobeRemoved.ContainsKey(virtualZone.Index))
                        {
                            virtualZonesTobeRemoved.Add(virtualZone.Index, virtualZone.ZoneNumber);
                        }
                        else if (virtualZonesTobeRemoved[virtualZone.Index] <= 0)
                        {
                            virtualZonesTobeRemoved[virtualZone.Index] = virtualZone.ZoneNumber;
                        }
                        toBeRemoved.Add(virtualZone);
                    }
                }
                // Removal happens after the loop, once every selected row has been recorded.
                foreach (var virtualZone in toBeRemoved)
                {
                    VirtualZoneGridView.Items.Remove(virtualZone);
                }
            }
            catch (Exception)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelVirtualZoneMappingError"), 
                                                    ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Error);
            }            
        }

        /// <summary>
        /// Undoes every pending removal on the server. For each recorded zone number, the panel's
        /// mapping record is deleted and the virtual zone is turned back into a regular zone.
        /// </summary>
        private void RemoveVirtualZones()
        {
            foreach (var removedVirtualZone in virtualZonesTobeRemoved)
            {
                object[] args = new object[]
                {
                    removedVirtualZone.Value,
                    panelLite.ObjectID 
                };
                // The mapping is found by zone number and panel. When none exists, for example for
                // a row deleted before a zone was assigned, only the conversion below is
                // attempted.
                var obj =
                    ClientServerConnection.Instance.FindObject(typeof (Itv2PanelZoneMapping), "ZoneNumber = ? and PanelId =?", args) as
                    Itv2PanelZoneMapping;
                if (obj != null)
                {
                    ClientServerConnection.Instance.DeleteObject((obj).ObjectKey);
                }
                // This runs even when no mapping was found; it does nothing if no virtual zone
                // with that number exists on the panel.
                ChangeZoneFromVirtualToRegular(removedVirtualZone.Value);
            }
            // Enumerating a copy of the keys keeps the dictionary from changing while it is being
            // enumerated. Zeroing the values keeps the indices, so the save still reports them as
            // emptied with zone number 0.
            var keys = new List<int>(virtualZonesTobeRemoved.Keys);
            foreach (var key in keys)
            {
                virtualZonesTobeRemoved[key] = 0;
            }
        }
        /// <summary>
        /// Nothing is saved while the panel is offline or synchronizing. Otherwise removals,
        /// conversions and mapping records are persisted first. The server is then notified once
        /// with every changed index.
        /// </summary>
        void SaveVirtualZoneMapping(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty grid or an unloaded panel ends the save before anything is persisted,
                // and pending removals stay recorded.
                if (VirtualZoneGridView.Items.Count == 0 | panelLite == null)
                {
                    return;
                }

                // The online check and the synchronization check come before anything is
                // persisted, as the panel could not be told. The pending removals are kept, so a
                // later send still reports their indices as emptied.
                if (panelLite.OnlineStatus != OnlineStatusLiteEnum.Online)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelVirtualZoneMappingError"),
                                                      (string)ManagedResources.FindResource("DalroMexPanelMessageBoxCaption"), 
                                                       MessageBoxButton.OK, 
                                                       MessageBoxImage.Warning);
                    return;
                }
                if (DoNotProceed())
                {
                    return;
                }

                // The virtual zone of a vacated index, found before it turns regular below, is the
                // source object of the Notify call when no row stays assigned.
                CoreDSO removedVirtualZoneDSO = null;
                // Stops assigning once one virtual zone is found; entries whose zone number
                // matches no virtual zone on the panel are skipped.
                foreach (var removedVirtualZone in virtualZonesTobeRemoved)
                {
                    if (removedVirtualZoneDSO == null)
                    {
                        removedVirtualZoneDSO = ClientServerConnection.Instance.FindCoreDSO(new Itv2VirtualZoneLite().DsoType,
                                                                               "ZoneNumber = ? and DeviceID = ?",
                                                                               new object[]{removedVirtualZone.Value,
                                                                                   panelLite.ObjectID}, false) as CoreDSO;
                    }
                }

                // Removals run before assignments, so a zone moved from a deleted row to another
                // index is first made regular and can then be converted again below.
                RemoveVirtualZones();

                Dictionary<int, int> tempDictionary = new Dictionary<int, int>();
                CoreDSO virtualZoneConfigDSO = null;

                // Rows with zone number 0 or -1 count as unassigned and are neither persisted nor
                // reported.
                for (int i = 0; i < VirtualZoneGridView.Items.Count; i++)
                {
                    VirtualZone virtualItem = VirtualZoneGridView.Items[i] as VirtualZone;
                    if (virtualItem != null && (virtualItem.ZoneNumber != 0 && virtualItem.ZoneNumber != -1))
                    {
                        // A row saved earlier already has a virtual zone, so no regular zone is
                        // found and nothing is changed for it, but its index is still reported
                        // below.
                        ChangeZoneFromRegularToVirtual(virtualItem.ZoneNumber, virtualItem.Index);
                        if (virtualZoneConfigDSO == null)
                        {
                            // This is looked up once, for the first assigned row, after that row's
                            // zone has been converted, so the virtual zone just persisted can be
                            // found. It becomes the source object of the Notify call. If no row is
                            // assigned it stays null and a vacated index's virtual zone is sent
                            // instead.
                            virtualZoneConfigDSO = ClientServerConnection.Instance.FindCoreDSO(new Itv2VirtualZoneLite().DsoType,
                                                                                   "ZoneNumber = ? and DeviceID = ?",
                                                                                   new object[]{virtualItem.ZoneNumber,
                                                                                       panelLite.ObjectID}, false) as CoreDSO;
                        }
                        // If two rows share an index, the later row's zone number wins.
                        if (!tempDictionary.ContainsKey(virtualItem.Index))
                        {
                            tempDictionary.Add(virtualItem.Index, virtualItem.ZoneNumber);
                        }
                        else
                        {
                            tempDictionary[virtualItem.Index] = virtualItem.ZoneNumber;
                        }
                    }
                }
                // Pending removals go in first with their zeroed values, so each vacated index is
                // reported as 0 unless a row now assigns it. For example, with index 3 (was zone
                // 12) and index 5 removed and a row giving index 3 zone 15, the result is {3: 15,
                // 5: 0}.
                var modifiedVirtualZones = new Dictionary<int, int>();
                foreach ( var modifiedZone in virtualZonesTobeRemoved)
                {
                    modifiedVirtualZones.Add(modifiedZone.Key, modifiedZone.Value);
                }
                
                // Assignments override the zero entries of the same index.
                foreach (var zone in tempDictionary)
                {
                    if (!modifiedVirtualZones.ContainsKey(zone.Key))
                    {
                        modifiedVirtualZones.Add(zone.Key, zone.Value);
                    }
                    else
                    {
                        modifiedVirtualZones[zone.Key] = zone.Value;
                    }
                }

                // With no assigned row, the virtual zone found for a vacated index is the source
                // object of the notification.
                if (virtualZoneConfigDSO == null)
                {
                    virtualZoneConfigDSO = removedVirtualZoneDSO;
                }
                // The notification is skipped when no source object was found or when there is
                // nothing to report; what was already persisted stays.
                if (virtualZoneConfigDSO != null && modifiedVirtualZones != null && modifiedVirtualZones.Count > 0)
                {
                    var createEventArgs = new CreateVirtualZoneEventArgs(modifiedVirtualZones);
                    ClientServerConnection.Instance.ServiceRequest(typeof(IClientInterfaceEngine).FullName, "Notify",
                                                              new object[] { virtualZoneConfigDSO, createEventArgs, true });
                }
                // Clearing happens whether or not Notify was sent, so the same removals are not
                // repeated on the next save.
                if (virtualZonesTobeRemoved != null && virtualZonesTobeRemoved.Count > 0)
                {
                    virtualZonesTobeRemoved.Clear();
                }
            }
            catch (Exception)
            {
                // Any failure during the save lands here. Steps already persisted are not undone,
                // and the pending removals are kept.
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelZoneMappingError"), 
                                                    ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Returns true, after showing an error, while the panel is starting or running a
        /// synchronization. The status is read from a fresh panel lookup instead of panelLite, so
        /// it reflects the server's current value.
        /// </summary>
        private bool DoNotProceed()
        {
            // When the panel cannot be found, the save is allowed to go on.
            var coreDSO = ClientServerConnection.Instance.FindCoreDSO(new Itv2PanelLite().DsoType, "ObjectID = ?", new object[] {panelLite.ObjectID}, false) as CoreDSO;
            if (coreDSO != null)
            {
                SynchronizationStatusLiteEnum syncStatus = (SynchronizationStatusLiteEnum)coreDSO["SynchronizationStatus"];
                // Any other synchronization status allows the save.
                if ( syncStatus == SynchronizationStatusLiteEnum.StartSynchronization ||
                     syncStatus == SynchronizationStatusLiteEnum.Synchronizing)
                {
                    GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelSynchronizationInProgressError"),
                                                   ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"),
                                                   MessageBoxButton.OK,
                                                   MessageBoxImage.Error);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns the panel's regular zone with this number into a virtual zone at the given index.
        /// With no matching regular zone, nothing is written.
        /// </summary>
        private void ChangeZoneFromRegularToVirtual(int zoneNumber, int zoneIndex)
        {
            object[] args =
                {
                    zoneNumber,
                    panelLite.ObjectID
                };
            var zoneCoreDSo = ClientServerConnection.Instance.FindCoreDSO(new Itv2ZoneLite().DsoType, "ZoneNumber = ? and DeviceID = ?", args, false) as CoreDSO;
            if (zoneCoreDSo != null)
            {
                // The mapping is written first; this may turn the zone that held the index before
                // back into a regular zone.
                AddEntryToZoneMap(zoneIndex, (int) zoneCoreDSo["ZoneNumber"]);
                // The copy is built before the delete because it reads every field from the
                // regular zone's data object.
                var virtualZone = CreateVirtualZoneFromZone(zoneCoreDSo);
                // The regular zone is deleted before the virtual copy is persisted, and the copy
                // keeps its GUID and zone number.
                ClientServerConnection.Instance.DeleteObject(zoneCoreDSo.ToDataServiceObject().ObjectKey);
                ClientServerConnection.Instance.PersistObject(virtualZone);
            }
        }

        /// <summary>
        /// Creates the mapping of index to zone number for this panel. Any existing mapping for the
        /// same index is replaced, and its zone is turned back into a regular zone first.
        /// </summary>
        private void AddEntryToZoneMap(int index, int zoneNumber)
        {
            object[] args =
            {
                index,
                panelLite.ObjectID
            };
            var duplicateObject = ClientServerConnection.Instance.FindObject(typeof (Itv2PanelZoneMapping), "VirtualZoneIndex = ? and PanelID = ?",
                                                      args) as Itv2PanelZoneMapping;
            // An index holds only one mapping per panel, so the old occupant loses both its
            // mapping and its virtual status.
            if (duplicateObject != null)
            {
                ChangeZoneFromVirtualToRegular(duplicateObject.ZoneNumber);
                ClientServerConnection.Instance.DeleteObject(duplicateObject.ObjectKey);
            }
            // The new mapping object is filled and persisted in one step.
            var zoneMap = ClientServerConnection.Instance.CreateObject(typeof (Itv2PanelZoneMapping)) as
                          Itv2PanelZoneMapping;
            zoneMap.ZoneNumber = zoneNumber;
            zoneMap.VirtualZoneIndex = index;
            zoneMap.PanelID = panelLite.ObjectID;
            ClientServerConnection.Instance.PersistObject(zoneMap);
        }

        /// <summary>
        /// Builds an unsaved virtual zone carrying the regular zone's fields. Device, ExternalID,
        /// MarkForDeletion and ZoneType fall back to defaults when null, while every other field is
        /// cast directly and throws if null or of another type.
        /// </summary>
        private Itv2VirtualZone CreateVirtualZoneFromZone(CoreDSO zone)
        {
            var virtualZone = ClientServerConnection.Instance.CreateObject(typeof(Itv2VirtualZone)) as Itv2VirtualZone;
            virtualZone.AlarmStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneAlarmStatus)zone["AlarmStatus"];
            virtualZone.BypassStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum)zone["BypassStatus"];
            virtualZone.CommunicationStatus = (LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum)zone["CommunicationStatus"];
            virtualZone.Description = zone["Description"].ToString();
            // A null device becomes an empty string.
            virtualZone.Device = zone["Device"] != null ? zone["Device"].ToString() : string.Empty;
            virtualZone.DeviceGUID = (Guid)zone["DeviceGUID"];
            virtualZone.DeviceID = (int)zone["DeviceID"];
            virtualZone.Enabled = (bool)zone["Enabled"];
            virtualZone.ExternalID = zone["ExternalID"] != null ? zone["ExternalID"].ToString() : string.Empty;
            virtualZone.FaultStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneFaultStatusEnum)zone["FaultStatus"];
            virtualZone.GUID = (Guid)zone["GUID"];
            virtualZone.IsAudible = (bool)zone["IsAudible"];
            virtualZone.IsBurglaryVerified = (bool)zone["IsBurglaryVerified"];
            virtualZone.IsBypassable = (bool)zone["IsBypassable"];
            virtualZone.IsCrossZone = (bool)zone["IsCrossZone"];
            virtualZone.IsDoorChime = (bool)zone["IsDoorChime"];
            virtualZone.IsDoubleEOLResistor = (bool)zone["IsDoubleEOLResistor"];
            virtualZone.IsFastLoopResponse = (bool)zone["IsFastLoopResponse"];
            virtualZone.IsForceArmable = (bool)zone["IsForceArmable"];
            virtualZone.IsHoldupVerified = (bool)zone["IsHoldupVerified"];
            virtualZone.IsNormallyClosedLoop = (bool)zone["IsNormallyClosedLoop"];
            virtualZone.IsSingleEOLResistor = (bool)zone["IsSingleEOLResistor"];
            virtualZone.IsSwingerShutdown = (bool)zone["IsSwingerShutdown"];
            virtualZone.IsTransmissionDelay = (bool)zone["IsTransmissionDelay"];
            virtualZone.IsTwoWayAudio = (bool)zone["IsTwoWayAudio"];
            virtualZone.IsWireless = (bool)zone["IsWireless"];
            virtualZone.Itv2ZoneDefinition = (ZoneDefinitionEnum)zone["Itv2ZoneDefinition"];
            virtualZone.LastModifiedTime = (DateTime)zone["LastModifiedTime"];
            virtualZone.MarkForDeletion = zone["MarkForDeletion"] != null ? (bool)zone["MarkForDeletion"] : false;
            virtualZone.Name = zone["Name"].ToString();
            virtualZone.OpenCloseStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus)zone["OpenCloseStatus"];
            virtualZone.PulsedOrSteady = (PulsedOrSteady)zone["PulsedOrSteady"];
            virtualZone.TamperStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneTamperStatusEnum)zone["TamperStatus"];
            virtualZone.ZoneDefinition = (int)zone["ZoneDefinition"];
            virtualZone.ZoneNumber = (int)zone["ZoneNumber"];
            virtualZone.ZoneStatus = (int)zone["ZoneStatus"];
            virtualZone.ZoneType = zone["ZoneType"] != null ? (int)zone["ZoneType"] : 0;
            return virtualZone;
        }

        /// <summary>
        /// Turns the panel's virtual zone with this number back into a regular zone. With no
        /// matching virtual zone, nothing is changed.
        /// </summary>
        private void ChangeZoneFromVirtualToRegular(int zoneNumber)
        {
            object[] args =
                {
                    zoneNumber,
                    panelLite.ObjectID
                };
            var virtualZoneDSO =
                ClientServerConnection.Instance.FindCoreDSO(new Itv2VirtualZoneLite().DsoType, "ZoneNumber = ? and DeviceID = ?",
                                                            args, false) as CoreDSO;
            if (virtualZoneDSO != null)
            {
                // The regular copy is built before the virtual zone is deleted, since it reads
                // every field from it.
                var zoneCoreDSO = CreateNormalZoneFromVirtualZone(virtualZoneDSO);
                ClientServerConnection.Instance.DeleteObject(virtualZoneDSO.ToDataServiceObject().ObjectKey);
                ClientServerConnection.Instance.PersistObject(zoneCoreDSO);
            }
        }

        /// <summary>
        /// Builds an unsaved regular zone from a virtual zone's fields. Only Device and ZoneType
        /// get null fallbacks, and ExternalID and MarkForDeletion are not copied.
        /// </summary>
        private Itv2IntrusionZone CreateNormalZoneFromVirtualZone(CoreDSO virtualZone)
        {
            var zone = ClientServerConnection.Instance.CreateObject(typeof(Itv2IntrusionZone)) as Itv2IntrusionZone;
            zone.AlarmStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneAlarmStatus)virtualZone["AlarmStatus"];
            zone.BypassStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneBypassStatusEnum)virtualZone["BypassStatus"];
            zone.CommunicationStatus = (LanneDex.CrossFire.Common.DataServiceLayer.CommunicationStateEnum)virtualZone["CommunicationStatus"];
            zone.Description = virtualZone["Description"].ToString();
            zone.Device = virtualZone["Device"] != null ? virtualZone["Device"].ToString() : string.Empty;
            zone.DeviceGUID = (Guid)virtualZone["DeviceGUID"];
            zone.DeviceID = (int)virtualZone["DeviceID"];
            zone.Enabled = (bool)virtualZone["Enabled"];
            zone.FaultStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneFaultStatusEnum)virtualZone["FaultStatus"];
            zone.GUID = (Guid)virtualZone["GUID"];
            zone.IsAudible = (bool)virtualZone["IsAudible"];
            zone.IsBurglaryVerified = (bool)virtualZone["IsBurglaryVerified"];
            zone.IsBypassable = (bool)virtualZone["IsBypassable"];
            zone.IsCrossZone = (bool)virtualZone["IsCrossZone"];
            zone.IsDoorChime = (bool)virtualZone["IsDoorChime"];
            zone.IsDoubleEOLResistor = (bool)virtualZone["IsDoubleEOLResistor"];
            zone.IsFastLoopResponse = (bool)virtualZone["IsFastLoopResponse"];
            zone.IsForceArmable = (bool)virtualZone["IsForceArmable"];
            zone.IsHoldupVerified = (bool)virtualZone["IsHoldupVerified"];
            zone.IsNormallyClosedLoop = (bool)virtualZone["IsNormallyClosedLoop"];
            zone.IsSingleEOLResistor = (bool)virtualZone["IsSingleEOLResistor"];
            zone.IsSwingerShutdown = (bool)virtualZone["IsSwingerShutdown"];
            zone.IsTransmissionDelay = (bool)virtualZone["IsTransmissionDelay"];
            zone.IsTwoWayAudio = (bool)virtualZone["IsTwoWayAudio"];
            zone.IsWireless = (bool)virtualZone["IsWireless"];
            zone.Itv2ZoneDefinition = (ZoneDefinitionEnum) virtualZone["Itv2ZoneDefinition"];
            zone.LastModifiedTime = (DateTime)virtualZone["LastModifiedTime"];
            zone.Name = virtualZone["Name"].ToString();
            zone.OpenCloseStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneOpenCloseStatus)virtualZone["OpenCloseStatus"];
            zone.PulsedOrSteady = (PulsedOrSteady)virtualZone["PulsedOrSteady"];
            zone.TamperStatus = (BRAVEBEX.Enterprise.Common.IntrusionObjects.ZoneTamperStatusEnum)virtualZone["TamperStatus"];
            // Template is read from the virtual zone, although CreateVirtualZoneFromZone never
            // sets it.
            zone.Template = (bool)virtualZone["Template"];
            zone.ZoneDefinition = (int)virtualZone["ZoneDefinition"];
            zone.ZoneNumber = (int)virtualZone["ZoneNumber"];
            zone.ZoneStatus = (int)virtualZone["ZoneStatus"];
            zone.ZoneType = virtualZone["ZoneType"] != null ? (int)virtualZone["ZoneType"] : 0;
            return zone;
        }

        /// <summary>
        /// Returns the panel's mapping for a virtual index, or null when none exists, using the
        /// same query as AddEntryToZoneMap.
        /// </summary>
        private Itv2PanelZoneMapping CheckDuplicateMapObject(int virtualZoneIndex, int panelId)
        {
            object[] args = { virtualZoneIndex, panelId };
            var itv2PanelZoneMappingDso = ClientServerConnection.Instance.FindObject(typeof(Itv2PanelZoneMapping), "VirtualZoneIndex = ? and PanelID = ?", args) as Itv2PanelZoneMapping;
            if (itv2PanelZoneMappingDso != null)
            {
                return itv2PanelZoneMappingDso;
            }
            return null;
        }
        /// <summary>
        /// Rows that are not VirtualZone objects, and cancelled edits, are ignored.
        /// </summary>
        private void VirtualZoneGridViewRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var virtualZoneObj = e.Row.Item as VirtualZone;
            if (virtualZoneObj == null)
            {
                return;
            }
            if (e.EditAction == DataGridEditAction.Commit)
            {
                // The callback is queued at Background priority, so it runs after the grid has
                // finished committing the edit. It receives the edited row, casts it and returns
                // null.
                Dispatcher.BeginInvoke(DispatcherPriority.Background,
                                                     new DispatcherOperationCallback(delegate(object param)
                                                     {
                                                         var item = (VirtualZone)param;
                                                         
                                                         return null;
                                                     }), virtualZoneObj);
            }
        }

        /// <summary>
        /// Opens a single-selection picker of the panel's regular zones and writes the chosen
        /// zone's name and number into the selected grid row. Nothing is persisted until the
        /// mapping is saved.
        /// </summary>
        void AddVirtualZone(object sender, RoutedEventArgs e)
        {
            try
            {
                // The filter starts with the panel and gains one exclusion per assigned row. For
                // example, rows with zones 4 and 7 give "DeviceID = ? AND ZoneNumber!= ? AND
                // ZoneNumber!= ?" with arguments (panel ID, 4, 7).
                string filter = "DeviceID = ?";
                List<object> argsNew = new List<object>() {panelLite.ObjectID};
                

                // Rows with a zone number of 0 or below add no exclusion.
                for (int i = 0; i < VirtualZoneGridView.Items.Count; i++)
                {
                    var item = VirtualZoneGridView.Items[i] as VirtualZone;
                    try
                    {
                        if (item != null)
                        {
                            var zoneNumber = item.ZoneNumber;
                            if (zoneNumber > 0)
                            {
                                filter = filter + " AND ZoneNumber!= ?";
                                argsNew.Add(zoneNumber);
                            }
                        }
                    }
                    catch
                    {
                    }
                }
                // The picker lists Itv2ZoneLite objects, so zones that are already virtual are not
                // offered.
                var objectSelectorWindow = new JALBERIO.Unified.Client.Core.Misc.ObjectSelectorWindow(typeof(Itv2ZoneLite), filter, argsNew.ToArray(), true);
                objectSelectorWindow.ObjectSelectionMode = System.Windows.Controls.SelectionMode.Single;
                if (objectSelectorWindow.ShowDialog().GetValueOrDefault())
                {
                    if (objectSelectorWindow.SelectedObjectList.Count != 0)
                    {
                        var coreDSO = objectSelectorWindow.SelectedObjectList[0] as CoreDSO;
                        if (coreDSO != null)
                        {
                            // With no grid row selected, the chosen zone is dropped.
                            var virtualZone = VirtualZoneGridView.SelectedItem as VirtualZone;
                            if (virtualZone != null)
                            {
                                virtualZone.Name = coreDSO["Name"].ToString();
                                virtualZone.ZoneNumber = (int)coreDSO["ZoneNumber"];
                            }
                        }
                    }
                }
                // The refresh redraws the rows so that values set directly on the item are shown.
                VirtualZoneGridView.Items.Refresh();
            }
            catch (Exception)
            {
                GuiStaticLibrary.DisplayMessageBox(ManagedResources.FindResourceString("Itv2PanelVirtualZoneMappingError"),
                                    ManagedResources.FindResourceString("DalroMexPanelMessageBoxCaption"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rebuilds the grid from the panel's container. A row is added only when a mapping's zone
        /// number matches a virtual zone found on the server, so mappings whose zone is not virtual
        /// do not appear.
        /// </summary>
        void IntializePanelVirtualZoneGrid()
        {
            VirtualZoneGridView.Items.Clear();
            
            // Other object types in the container are skipped.
            foreach (var config in panelLite.Container.ToCollection())
            {
                if (config is Itv2PanelZoneMappingLite)
                {
                    var virtualZoneMapping = config as Itv2PanelZoneMappingLite;
                    var virtualZone = new VirtualZone();
                    virtualZone.Index = virtualZoneMapping.VirtualZoneIndex;

                    object[] args = {
                                   virtualZoneMapping.ZoneNumber, 
                                   panelLite.ObjectID
                               };
                    // The virtual zone is looked up by the mapping's zone number and this panel.
                    var liteObject = ClientServerConnection.Instance.FindCoreDSO(new Itv2VirtualZoneLite().DsoType, "ZoneNumber = ? and DeviceID = ?", args, false) 
                        as CoreDSO;
                                  
                    if (liteObject != null)
                    {
                        virtualZone.Index = virtualZoneMapping.VirtualZoneIndex;
                        virtualZone.Name = liteObject["Name"].ToString();
                        virtualZone.ZoneNumber = (int)liteObject["ZoneNumber"];

                        VirtualZoneGridView.Items.Add(virtualZone);
                    }
                    
                }
            }
        }
        
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Method to publish events and services the plugin supports
        /// </summary>
        public override void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// Shutdown method - Will be called whenever the user tries to
        /// close the UC that's showing that particular plugin
        /// </summary>
        public override void Shutdown()
        {
            base.Shutdown();
        }

        /// <summary>
        /// First method to be called when the plug is initialized
        /// </summary>
        /// <param name="appServices">contains the IAppServices object reference</param>
        /// <param name="uniqueInstance">unique Instance Name to identify the request source opening plug</param>
        /// <param name="optionalArgs">could be used to pass the parameters which need to be passed while opening a
        /// plug in</param>
        public override void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            base.Initialize(appServices, uniqueInstance, optionalArgs);

        }


        #endregion

        #region CLR Properties

        /// <summary>
        /// bool value set and fetch to toggle the visibilty of Expander
        /// </summary>
        public bool DisplayExpander
        {
            get
            {
                return (bool)GetValue(DisplayExpanderProperty);
            }
            set
            {
                SetValue(DisplayExpanderProperty, value);
            }
        }


        public object HeaderTitle
        {
            get { return GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// object value to set and fetch the object to be passed
        /// </summary>
        public object DataObject
        {
            get
            {
                return GetValue(DataObjectProperty);
            }
            set
            {
                SetValue(DataObjectProperty, value);
                // WPF bindings call SetValue directly, so this notification fires only when code
                // assigns the property through this setter.
                this.OnPropertyChanged("DataObject");
            }
        }

        /// <summary>
        /// bool value set and fetch to decide if the Expander will be Expanded or
        /// Collapsed on first view
        /// </summary>
        public bool InitiallyExpanded
        {
            get
            {
                return (bool)GetValue(InitiallyExpandedProperty);
            }
            set
            {
                SetValue(InitiallyExpandedProperty, value);
            }
        }

        #endregion

        #region PropertyChangedEventHandling

        /// <summary>
        /// Prooperty change notification
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Property change notifier
        /// </summary>
        /// <param name="property">the property to be notified</param>
        public void OnPropertyChanged(string property)
        {
            // Raised synchronously on the calling thread; with no subscribers, nothing happens.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));

        }

        #endregion
    }
}
