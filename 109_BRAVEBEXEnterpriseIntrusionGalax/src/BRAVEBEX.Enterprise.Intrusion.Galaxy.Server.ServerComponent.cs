/*
 * Keeps the stored partition records of an intrusion panel, and the links between partitions and
 * zones, in line with area data reported by the panel. Area numbers and names create or rename
 * Partition objects, and area status codes are mapped to GalaxyModeStatus values that are written
 * to each partition's ArmedState. Statuses are also cached in the panel's controller, so a
 * partition created later starts in the last reported state. Zone assignments are reconciled in
 * three steps: GetExistingZoneAssignments builds a map of zone GUIDs set to false,
 * SavePartitionToZoneAssignment sets reported zones to true and creates missing pairs, and
 * RemoveUnassignedZones deletes whatever is still false. All reads and writes go through
 * ClientServerConnection.Instance, the persistence-layer provider or the BaseServerComponent
 * object cache.
 */
using Common.Logging;
using Quartz;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ProtocolLibrary;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
	/// <summary>
	/// Class to hold GalaxyArea specific from the BaseServerComponent class so that implementation is less specific and therefore can be reused
	/// </summary>
	public class GalaxyArea
	{
		/// <summary>
		/// Constant for defult Name column string length
		/// </summary>
		private const int DefaultLengthNameColumn = 100;

		private readonly object _objectLock = new object();

		/// <summary>
		/// Creates or renames the partition for a panel from parallel lists of area numbers and
		/// names. Any exception, such as a non-numeric number, an empty list or a missing panel
		/// record, is caught and logged rather than passed to the caller.
		/// </summary>
		internal void CreateGalaxyIntrusionAreaObjects(Panel panel, string[] areaNumberList, string[] areaNameList)
		{
			try
			{
                
					// Only the first entry of each list is read, so this call handles exactly one
					// area; any further entries have no effect here.
					int partitionNumber = Convert.ToInt32(areaNumberList[0]);
					CreatePartition(partitionNumber, areaNameList[0], panel);

			}
			catch (Exception Ex)
			{
				// The message names the panel so the failure can be traced to it. It always goes
				// to the error log, and to the trace output only when the switch is at verbose
				// level.
				string Message = string.Format(CultureInfo.InvariantCulture, "Exception: CreateGalaxyIntrusionAreaObjects(). ObjectName: '{0}' Exception Details: '{1}' ", panel.Name, Ex.Message);

				Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, Message);
				GalaxyServerComponent.ErrorHandler.WriteLogEntry(Message, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Trims a name to fit the Name column. For example, a 130-character name comes back as its
		/// first 100 characters, and a name of 100 characters or fewer is returned unchanged. A
		/// null name throws because its Length is read.
		/// </summary>
		internal  string RenameNamesForObjects(string oldName)
		{
			if (oldName.Length <= DefaultLengthNameColumn)
			{
				return oldName;
			}
			return oldName.Substring(0, DefaultLengthNameColumn);
		}
		/// <summary>
		/// Creates a PartitionZonePair for each zone that the data map flags true, and marks that
		/// zone as seen in existingZoneAssignments. The dictionary is changed in place, so the
		/// caller must pass the same instance to RemoveUnassignedZones afterwards. Exceptions are
		/// logged and stop processing of the remaining entries.
		/// </summary>
		internal  void SavePartitionToZoneAssignment(Guid panelGuid, Dictionary<int, bool> data, Partition partition,ref Dictionary<string, bool> existingZoneAssignments)
		{
			try
			{
				foreach (KeyValuePair<int, bool> entry in data)
				{
					// A false flag means the zone is not assigned to this partition, so no pair is
					// created and the zone stays unmarked. That leaves it as a candidate for
					// removal later.
					if (entry.Value)
					{
                        int zoneNumber = Convert.ToInt32(entry.Key);

						// Zone numbers are matched within this panel only. A number with no zone
						// record is skipped, because this method never creates zones.
						Zone zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByZoneNumberAndPanelGuid(zoneNumber, panelGuid);
						if (zone != null)
						{
                            // Only keys that are already in the map are set to true. A newly
                            // linked zone is not added, since RemoveUnassignedZones only acts on
                            // false entries.
                            if (existingZoneAssignments != null)
                            {
                                if (existingZoneAssignments.ContainsKey(zone.GUID.ToString()))
                                {
                                    existingZoneAssignments[zone.GUID.ToString()] = true;
                                }
                            }

                            // Checks whether this partition and zone are already paired, so that
                            // running the same data again adds no duplicate. The query asks for
                            // one page of Int32.MaxValue rows, which puts every match on the first
                            // page.
                            var filter = new CollectionCriteria()
							{
								TypeFullName = typeof(PartitionZonePair).FullName,
								WhereClause = "PartitionGUID = ? and ZoneGUID = ?",
								Arguments = new object[] {partition.GUID, zone.GUID },
								PageSize = Int32.MaxValue,
								PageNumber = 1,
								RemoteProxyOption = RemoteProxyOption.HybridOnly
							};
                            var collection = ClientServerConnection.Instance.FindObservableCollection(filter, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                            if (collection == null || collection.Count <= 0)
                            {
								var newPartitionZonepair = ClientServerConnection.Instance.CreateObject(typeof(PartitionZonePair)) as PartitionZonePair;

								if (newPartitionZonepair != null)
								{
									newPartitionZonepair.PartitionGUID = partition.GUID;
									// The type names come from new Partition and Zone instances,
									// so they always match whatever ClassType those classes
									// report.
									newPartitionZonepair.PartitionObjectType = new Partition().ClassType.ToString();
									newPartitionZonepair.ZoneGUID = zone.GUID;
									newPartitionZonepair.ZoneObjectType = new Zone().ClassType.ToString();
									newPartitionZonepair.DeviceID = partition.DeviceID;

									// Unlike PartitionToZoneAssignment, this path sets no Name on
									// the new pair before persisting it.
									ClientServerConnection.Instance.PersistObject(newPartitionZonepair, null);
								}
							}
						}
					}
				}
			}
			catch (Exception Ex)
			{
				GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Partition.SavePartitionToZoneAssignment().  Exception Details: {0}", Ex.Message));
			}
		}
		/// <summary>
		/// Reassigns one zone to a partition. It first removes every PartitionZoneLink for the zone
		/// on the device given by PanelObjectId, whatever partition it pointed to, and then creates
		/// a PartitionZonePair if none exists. A null zone does nothing.
		/// </summary>
		internal  void PartitionToZoneAssignment(int PanelObjectId, string zoneAssignmentNo, Partition partition, Zone zone)
		{
			try
			{
				if (zone != null)
				{
					// The device is matched on DeviceID, so PanelObjectId must be the panel's
					// ObjectID and not its GUID.
					object[] param = { zone.GUID, PanelObjectId };
					var pzpairs = ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), "ZoneGUID = ? and DeviceID = ?", param) as DataServiceCollection;
					if (pzpairs != null && pzpairs.Count > 0)
					{
						foreach (var item in pzpairs)
						{
							var pzpair = item as PartitionZoneLink;
							if (pzpair != null)
							{
								ClientServerConnection.Instance.DeleteObject(pzpair.ObjectKey);
							}
						}
					}

					// Same existence check as in SavePartitionToZoneAssignment, so calling this
					// again for an existing partition and zone creates nothing new.
					var filter = new CollectionCriteria()
					{
						TypeFullName = typeof(PartitionZonePair).FullName,
						WhereClause = "PartitionGUID = ? and ZoneGUID = ?",
						Arguments = new object[] { partition.GUID, zone.GUID },
						PageSize = Int32.MaxValue,
						PageNumber = 1,
						RemoteProxyOption = RemoteProxyOption.HybridOnly
					};

					var collection = ClientServerConnection.Instance.FindObservableCollection(filter, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
					if (collection == null || collection.Count <= 0)
					{
						var newPartitionZonepair = ClientServerConnection.Instance.CreateObject(typeof(PartitionZonePair)) as PartitionZonePair;

						if (newPartitionZonepair != null)
						{
							// Example: for a partition named "Main_Partition_1" and a
							// zoneAssignmentNo of "5", the pair is named "Main_Partition_1_5".
							newPartitionZonepair.Name = partition.Name + "_" + zoneAssignmentNo;
							newPartitionZonepair.PartitionGUID = partition.GUID;
							newPartitionZonepair.PartitionObjectType = new Partition().ClassType.ToString();
							newPartitionZonepair.ZoneGUID = zone.GUID;
							newPartitionZonepair.ZoneObjectType = new Zone().ClassType.ToString();
							newPartitionZonepair.DeviceID = partition.DeviceID;

							ClientServerConnection.Instance.PersistObject(newPartitionZonepair, null);
						}
					}
				}
			}
			catch (Exception Ex)
			{
				// The stack trace is written as a second log entry, after the message.
				GalaxyServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception: Partition.PartitionToZoneAssignment().  Exception Details: {0}", Ex.Message));
				GalaxyServerHelper.WriteErrorLog(Ex.StackTrace);
			}
		}
		/// <summary>
		/// Creates the partition for an area number on a panel, or renames it if it already exists.
		/// A partition is looked up by its GroupNumber and the panel GUID. An existing one only has
		/// its name rewritten; none of its other fields change.
		/// </summary>
		internal void CreatePartition(int partitionNumber, string partitionName, Panel panel)
		{
			
			Partition partitionExists = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(partitionNumber, panel.GUID);
			GalaxyPanelController controller;
                    GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);
			// Names follow panel name, then partition name, then number. For example, panel "Main"
			// with area 2 gives "Main_Partition_2" when no name is given, and "Main_Office_2" when
			// the name is "Office". A blank or whitespace-only name counts as no name.
			if (partitionExists != null)
			{
				String name = null;
				if(string.IsNullOrWhiteSpace(partitionName))
				{
					name = panel.Name + "_Partition_" + partitionNumber.ToString();

				}
				else
				{
					name = panel.Name + "_" + partitionName + "_" + partitionNumber.ToString();

				}
				UpdateObject(partitionExists.ObjectKey, new string[] { "Name" }, new object[] { name });

				return;
			}
			// The stored panel record supplies the account number. If it is not found, reading
			// PanelAccountNumber below throws, and this method has no catch of its own.
			var panelObject = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Panel.FindPanelByObjectId(panel.ObjectID);
            
			Partition newPartition = ClientServerConnection.Instance.CreateObject(typeof(Partition)) as Partition;


			if (newPartition != null)
			{

				newPartition.Enabled = true;
				newPartition.Description = "Partition Description_" + panel.Name + "_" + partitionNumber.ToString();
				newPartition.GroupNumber = partitionNumber;
				newPartition.DeviceGUID = panel.GUID;
				newPartition.DeviceID = panel.ObjectID;
				newPartition.PartitionID = panel.PartitionID;
                // The initial ArmedState comes from the status that
                // SetGalaxyIntrusionAreaObjectsStatus cached for this area number, or Unset if
                // none is cached. With no controller registered for the panel, ArmedState is left
                // at whatever value CreateObject gave it.
                if (controller != null)
                {
                    if (controller.areaStatus.AreaStatusCache.ContainsKey(partitionNumber))
                    {
                        var status = controller.areaStatus.AreaStatusCache[partitionNumber];
                        newPartition.ArmedState = (int)status;
                    }
                    else
                    {
                        newPartition.ArmedState = (int)GalaxyModeStatus.Unset;
                    }
                }
                // Convert.ToInt32 throws on a non-numeric account number, which stops the
                // partition from being created.
                newPartition.AccountNumber = Convert.ToInt32(panelObject.PanelAccountNumber);
				if (string.IsNullOrWhiteSpace(partitionName))
				{
					// GroupNumber was just set to partitionNumber, so this produces the same
					// number as the rename path.
					newPartition.Name = panel.Name + "_Partition_" + newPartition.GroupNumber.ToString();

				}
				else
				{
					newPartition.Name = panel.Name + "_" + partitionName + "_" + partitionNumber.ToString();

				}
				ClientServerConnection.Instance.PersistObject(newPartition, null);
			}
		}
		/// <summary>
		/// Gets zone assignments from partition to zone pairs
		/// </summary>
		/// <param name="panelGuid"></param>
		/// <param name="partitionNumber"></param>
		/// <returns>dictionary list or zone guids and boolean bool value is set to true once processed</returns>
		internal  Dictionary<string, bool> GetExistingZoneAssignments(Guid panelGuid, int partitionNumber)
		{
             // Builds a map from the GUID string of each zone paired with the partition to false,
             // so that later steps can tell which zones the panel still reports. If the partition
             // does not exist, or the query returns null, the map comes back empty.
             Dictionary<string, bool> existingZoneAssignments=new Dictionary<string, bool>();
			Partition partitionExists = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(partitionNumber, panelGuid);
			if (partitionExists != null)
			{
				var filter = new CollectionCriteria()
				{
					TypeFullName = typeof(PartitionZonePair).FullName,
					WhereClause = "PartitionGUID = ?",
					Arguments = new object[] { partitionExists.GUID },
					PageSize = Int32.MaxValue,
					PageNumber = 1,
					RemoteProxyOption = RemoteProxyOption.HybridOnly
				};
                var collection = ClientServerConnection.Instance.FindObservableCollection(filter, false, CultureInfo.CurrentCulture) as ObservableDSOCollection;
                if (collection != null)
                {
                    foreach (CoreDSO dso in collection)
                    {
                        // A zone that appears in more than one pair is added once, because Add
                        // would throw on a duplicate key.
                        if (!existingZoneAssignments.ContainsKey(dso["ZoneGUID"].ToString()))
                        {
                            existingZoneAssignments.Add(dso["ZoneGUID"].ToString(), false);
                        }
                    }
                }
			}
              
			return existingZoneAssignments;
		}
		/// <summary>
		/// Searches the object cache for a Partition whose GroupNumber and DeviceGUID both match.
		/// It returns the first match, or null when the cache has none.
		/// </summary>
		internal  Partition FindPartitionByPartitionNumberAndPanelGuid(int areaNumber, Guid panelGuid)
		{
			var dsos = BaseServerComponent.GetObjectFromCache(typeof(Partition), new string[]{ "GroupNumber", "DeviceGUID" }, new object[] { areaNumber, panelGuid });
			if (dsos != null && dsos.Any())
			{
				return dsos[0].ToDataServiceObject() as Partition;
			}
			return null;
		}
		/// <summary>
		/// Returns the raw cached objects for every partition on the panel, without converting them
		/// to Partition.
		/// </summary>
		internal  CoreDSO[] FindPartitionsByPanelGuid(Guid panelGuid)
		{
			return BaseServerComponent.GetObjectFromCache(typeof(Partition), new string[] {  "DeviceGUID" }, new object[] { panelGuid });
		}
		/// <summary>
		/// Returns the cached partition with this GUID, or null when none is cached.
		/// </summary>
		internal  Partition FindPartitionByGuid(Guid partitionGuid)
		{
			var dsos = BaseServerComponent.GetObjectFromCache(typeof(Partition), new string[] { "GUID" }, new object[] { partitionGuid });
			if (dsos != null && dsos.Any())
			{
				return dsos[0].ToDataServiceObject() as Partition;
			}
			return null;
		}
		/// <summary>
		/// There is no null or empty check before [0], so the caller must be sure a cached
		/// partition with this ObjectID exists.
		/// </summary>
		internal  Partition FindPartitionByObjectId(int objectId)
		{
			return (BaseServerComponent.GetObjectFromCache(typeof(Partition), new string[] { "ObjectID" }, new object[] { objectId })[0].ToDataServiceObject()) as Partition;
		}
		/// <summary>
		/// Deletes the links for zones that were known before a sync but not confirmed during it,
		/// meaning their map entry is still false. A zone is deleted as well once it has no
		/// PartitionZoneLink left on the panel. A null map does nothing.
		/// </summary>
		public  void RemoveUnassignedZones(Partition partition,Dictionary<string,bool> existingZoneAssignments,int panelObjectId)
		{
			
			if (existingZoneAssignments != null)
			{
				foreach (KeyValuePair<string, bool> entry in existingZoneAssignments)
				{
					if (entry.Value == false)
                    {
                         // Keys must be GUID strings, as GetExistingZoneAssignments produces; any
                         // other key makes Guid.Parse throw, and nothing here catches it.
                         var zone = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Zone.FindZoneByGuid(Guid.Parse(entry.Key));
                         if (zone!=null)
                         {
                             object[] param = { partition.GUID, zone.GUID };
                             // Only the link between this partition and the zone is removed here;
                             // links from other partitions on the same zone are kept.
                             var pzpair = ClientServerConnection.Instance.FindObject(typeof(PartitionZoneLink), "PartitionGUID = ? and ZoneGUID = ?", param, false) as PartitionZoneLink;
                             if (pzpair != null)
                             {
                                 ClientServerConnection.Instance.DeleteObject(pzpair.ObjectKey);
                             }

                             // Example: a zone linked to partitions 1 and 2 that drops out of
                             // partition 1 keeps its record, because the link to partition 2
                             // remains. Once no link for the zone is left on this device, the zone
                             // record is deleted too.
                             object[] param1 = { zone.GUID, panelObjectId };
                             var pzpairData = ClientServerConnection.Instance.FindCollection(typeof(PartitionZoneLink), "ZoneGUID = ? and DeviceID = ?", param1) as DataServiceCollection;
                             if (pzpairData==null || pzpairData.Count<=0)
                             {
                                   ClientServerConnection.Instance.DeleteObject(zone.ObjectKey);
                             }
                        }
					}
				}

			}

		}

		/// <summary>
		/// Applies a status report to the panel's partitions. values must hold "AreaNumberList" and
		/// may hold "AreaStatusList", both as string arrays whose entries match by position. For
		/// each area, the status code becomes a GalaxyModeStatus that is stored on the partition
		/// and cached in the controller.
		/// </summary>
		internal void SetGalaxyIntrusionAreaObjectsStatus(Panel panel, Dictionary<String, object> values)
		{
			try
			{
				object areaNumberListValue;
				// Missing keys leave the out value null, so an absent area list skips all
				// processing without an exception.
				values.TryGetValue("AreaNumberList", out areaNumberListValue);
               GalaxyPanelController controller;
                    GalaxyServerComponent.PanelControllersCollection.TryGetValue(panel.ObjectKey, out controller);
                if (areaNumberListValue != null)
				{


					string[] areaNumberList = areaNumberListValue as string[];
					if (areaNumberList != null)
					{
					
						for (int areaIndex = 0; areaIndex < areaNumberList.Length; areaIndex++)											
						{
							// The number list may be longer than the data it holds. The first null
							// entry marks the end, and no later entries are read.
							if (areaNumberList[areaIndex]==null)
							{
								break;
							}
							//Retrieve the partition for the area number
							var GalaxyIntrusionArea = ServerComponentKnownObjects.Instance.GalaxyPersistenceLayerProvider.Area.FindPartitionByPartitionNumberAndPanelGuid(int.Parse(areaNumberList[areaIndex].Trim()), panel.GUID);

							//Retrieve status list
							object areaStatusListValue;
							// The status list is read by the same index as the number list. If it
							// is shorter, the index is out of range and the remaining areas go
							// unprocessed.
							values.TryGetValue("AreaStatusList", out areaStatusListValue);
							
							string[] areaStatusList = areaStatusListValue as string[];
							GalaxyModeStatus galaxyStatus = GalaxyModeStatus.None;
							if (areaStatusList != null)
							{

								// Maps the panel's two-character status codes to GalaxyModeStatus
								// values. Matching is exact and case-sensitive, so any code not
								// listed becomes None. If the status list is absent, the status
								// also stays None and is still applied below.
								switch (areaStatusList[areaIndex])
								{
									case "00": galaxyStatus = GalaxyModeStatus.Unset; break; //Unset
									case "01": galaxyStatus = GalaxyModeStatus.Part_Set_A; break; //Part Set A
									case "02": galaxyStatus = GalaxyModeStatus.Part_Set_B; break; //Part Set B
									case "03": galaxyStatus = GalaxyModeStatus.Sleep; break; //Armed Set
									case "04": galaxyStatus = GalaxyModeStatus.Set; break; //Full Set
									case "08": galaxyStatus = GalaxyModeStatus.Alarm; break; //Alarm
									case "10": galaxyStatus = GalaxyModeStatus.Fire; break; //Fire
									case "20": galaxyStatus = GalaxyModeStatus.Exit; break; //Exit
									case "40": galaxyStatus = GalaxyModeStatus.Secure; break; //Secure
									case "80": galaxyStatus = GalaxyModeStatus.Omit_Opens; break; //Omit Opens 
									case "09": galaxyStatus = GalaxyModeStatus.Part_Set_A_Alarm; break; //Part Set A Alarm
									case "11": galaxyStatus = GalaxyModeStatus.Part_Set_A_Fire; break; //Part Set A Fire
									case "21": galaxyStatus = GalaxyModeStatus.Part_Set_A_Exit; break; //Part Set A Exit
									case "41": galaxyStatus = GalaxyModeStatus.Part_Set_A_Secure; break; //Part Set A Secure
									case "81": galaxyStatus = GalaxyModeStatus.Part_Set_A_Omit_Opens; break; //Part Set A Omit Opens
									case "0A": galaxyStatus = GalaxyModeStatus.Part_Set_B_Alarm; break; //Part Set B Alarm
									case "12": galaxyStatus = GalaxyModeStatus.Part_Set_B_Fire; break; //Part Set B Fire
									case "22": galaxyStatus = GalaxyModeStatus.Part_Set_B_Exit; break; //Part Set B Exit
									case "42": galaxyStatus = GalaxyModeStatus.Part_Set_B_Secure; break; //Part Set B Secure
									case "82": galaxyStatus = GalaxyModeStatus.Part_Set_B_Omit_Opens; break; //Part Set B Omit Opens
									case "0B": galaxyStatus = GalaxyModeStatus.Armed_Set_Alarm; break; //Armed Set Alarm
									case "13": galaxyStatus = GalaxyModeStatus.Armed_Set_Fire; break; //Armed Set Fire
									case "23": galaxyStatus = GalaxyModeStatus.Armed_Set_Exit; break; //Armed Set Exit
									case "43": galaxyStatus = GalaxyModeStatus.Armed_Set_Secure; break; //Armed Set Secure
									case "83": galaxyStatus = GalaxyModeStatus.Armed_Set_Omit_Opens; break; //Armed Set Omit Opens
									case "0C": galaxyStatus = GalaxyModeStatus.Full_Set_Alarm_; break; //Full Set Alarm 
									case "14": galaxyStatus = GalaxyModeStatus.Full_Set_Fire; break; //Full Set Fire
									case "24": galaxyStatus = GalaxyModeStatus.Full_Set_Exit; break; //Full Set Exit
									case "44": galaxyStatus = GalaxyModeStatus.Full_Set_Secure; break; //Full Set Secure
									case "84": galaxyStatus = GalaxyModeStatus.Full_Set_Omit_Opens; break; //Full Set Omit Opens
									case "18": galaxyStatus = GalaxyModeStatus.Test_Alarm; break; //Test  Alarm
									case "28": galaxyStatus = GalaxyModeStatus.Test_Fire; break; //Test Fire
									case "48": galaxyStatus = GalaxyModeStatus.Test_Exit; break; //Test Exit
									case "88": galaxyStatus = GalaxyModeStatus.Test_Secure; break; //Test Omit Closes
									case "19": galaxyStatus = GalaxyModeStatus.Test_Part_Set_A_Alarm; break; //Test Part Set A Alarm
									case "29": galaxyStatus = GalaxyModeStatus.Test_Part_Set_A_Fire; break; //Test Part Set A Fire
									case "49": galaxyStatus = GalaxyModeStatus.Test_Part_Set_A_Exit; break; //Test Part Set A Exit
									case "89": galaxyStatus = GalaxyModeStatus.Test_Part_Set_A_Secure; break; //Test Part Set A Secure
									case "1A": galaxyStatus = GalaxyModeStatus.AA_Test_Part_Set_B_Alarm; break; //A-A Test Part Set B Alarm   -no data
									case "2A": galaxyStatus = GalaxyModeStatus.Test_Part_Set_B_Fire; break; //Test Part Set B Fire
									case "4A": galaxyStatus = GalaxyModeStatus.Test_Part_Set_B_Exit; break; //Test Part Set B Exit
									case "8A": galaxyStatus = GalaxyModeStatus.Test_Part_Set_B_Secure; break; //Test Part Set B Secure
									case "1B": galaxyStatus = GalaxyModeStatus.Test_Armed_Set_Alarm; break; //Test Armed Set Alarm
									case "2B": galaxyStatus = GalaxyModeStatus.Test_Armed_Set_Fire; break; //Test Armed Set Fire
									case "4B": galaxyStatus = GalaxyModeStatus.Test_Armed_Set_Exit; break; //Test Armed Set Exit
									case "8B": galaxyStatus = GalaxyModeStatus.Test_Armed_Set_Secure; break; //Test Armed Set Secure
									case "1C": galaxyStatus = GalaxyModeStatus.Test_Full_Set_Alarm; break; //Test Full Set Alarm
									case "2C": galaxyStatus = GalaxyModeStatus.Test_Full_Set_Fire; break; //Test Full Set Fire
									case "4C": galaxyStatus = GalaxyModeStatus.Test_Full_Set_Exit; break; //Test Full Set Exit
									case "8C": galaxyStatus = GalaxyModeStatus.Test_Full_Set_Secure; break; //Test Full Set Omit Closes
									case "30": galaxyStatus = GalaxyModeStatus.Duress; break; //Duress
									case "50": galaxyStatus = GalaxyModeStatus.Verify_FS; break; //Verify
									case "90": galaxyStatus = GalaxyModeStatus.Verify_FS_OO; break; //Verify O/o
									case "31": galaxyStatus = GalaxyModeStatus.Inactive; break; //Inactive
									case "51": galaxyStatus = GalaxyModeStatus.Inactive_FS; break; //Inactive
									case "91": galaxyStatus = GalaxyModeStatus.Inactive_FS_OO; break; //Inactive
									case "32": galaxyStatus = GalaxyModeStatus.Part_Set_A_2; break; //Part Set A
									case "52": galaxyStatus = GalaxyModeStatus.Part_Set_A_FS; break; //Part Set A
									case "92": galaxyStatus = GalaxyModeStatus.Part_Set_A_FS_OO; break; //Part Set A
									case "33": galaxyStatus = GalaxyModeStatus.Part_Set_B_3; break; //Part Set B
									case "53": galaxyStatus = GalaxyModeStatus.Part_Set_B_FS; break; //Part Set B
									case "93": galaxyStatus = GalaxyModeStatus.Part_Set_B_FS_OO; break; //Part Set B
									case "34": galaxyStatus = GalaxyModeStatus.Armed_4; break; //Armed
									case "54": galaxyStatus = GalaxyModeStatus.Full_Set_FS; break; //Full Set
									case "94": galaxyStatus = GalaxyModeStatus.Full_Set_FS_OO; break; //Full Set
									case "60": galaxyStatus = GalaxyModeStatus.Verify; break; //Verify (AF)
									case "A0": galaxyStatus = GalaxyModeStatus.Verify_OO; break; //Verify O/o (AF)
									case "61": galaxyStatus = GalaxyModeStatus.AF_Inactive; break; //Inactive (AF)
									case "A1": galaxyStatus = GalaxyModeStatus.AF_Inactive_OO; break; //Inactive  O/o (AF)
									case "62": galaxyStatus = GalaxyModeStatus.AF_Part_Set_A; break; //Part Set A (AF)
									case "A2": galaxyStatus = GalaxyModeStatus.AF_Part_Set_A_OO; break; //Part Set A O/o (AF)
									case "63": galaxyStatus = GalaxyModeStatus.AF_Part_Set_B; break; //Part Set B  (AF)
									case "A3": galaxyStatus = GalaxyModeStatus.AF_Part_Set_B_OO; break; //Part Set B O/o (AF)
									case "64": galaxyStatus = GalaxyModeStatus.AF_Full_Set; break; //Full Set (AF)
									case "A4": galaxyStatus = GalaxyModeStatus.AF_Full_Set_OO; break; //Full Set O/o (AF)
									case "38": galaxyStatus = GalaxyModeStatus.Full_Set_DT; break; //Full Set (DT)
									case "58": galaxyStatus = GalaxyModeStatus.Full_Set_FS_DT; break; //Full Set f/s (DT)
									case "98": galaxyStatus = GalaxyModeStatus.Full_Set_OO_DT; break; //Full Set o/o(DT)
									case "39": galaxyStatus = GalaxyModeStatus.Part_Set_A_38; break; //Part Set A
									case "59": galaxyStatus = GalaxyModeStatus.Part_Set_A_FS_39; break; //Part Set A
									case "99": galaxyStatus = GalaxyModeStatus.Part_Set_A_OO_39; break; //Part Set A
									case "3A": galaxyStatus = GalaxyModeStatus.Part_Set_B_39; break; //Part Set B
									case "5A": galaxyStatus = GalaxyModeStatus.Part_Set_B_FS_3A; break; //Part Set B
									case "9A": galaxyStatus = GalaxyModeStatus.Part_Set_B_OO_3A; break; //Part Set B
									case "3B": galaxyStatus = GalaxyModeStatus.Armed; break; //Armed
									case "5B": galaxyStatus = GalaxyModeStatus.Full_Set_FS_3B; break; //Full Set f/s				
									case "9B": galaxyStatus = GalaxyModeStatus.Full_Set_OO_3B; break; //Full Set o/o
									case "3C": galaxyStatus = GalaxyModeStatus.Full_Set_DT_3C; break; //Full Set (DT)
									case "5C": galaxyStatus = GalaxyModeStatus.Full_Set_FS_DT_3C; break; //Full Set f/s (DT)
									case "9C": galaxyStatus = GalaxyModeStatus.Full_Set_OO_DT_3C; break; //Full Set o/o(DT)
									case "FA": galaxyStatus = GalaxyModeStatus.Prt_S_A_Part_On; break; //01-Part Set Armed
									case "FB": galaxyStatus = GalaxyModeStatus.Prt_S_B_Part_On; break; //02-Part Set Armed
									case "FC": galaxyStatus = GalaxyModeStatus.Part_Set_C_Part_On; break; //03-Part Set Armed
									case "F8": galaxyStatus = GalaxyModeStatus.Entry_FS; break; //Entry
									case "78": galaxyStatus = GalaxyModeStatus.Entry_OO; break; //Entry
									case "F9": galaxyStatus = GalaxyModeStatus.Prt_S_A_Entry_FS; break; //Prt S/A Entry
									case "7A": galaxyStatus = GalaxyModeStatus.Prt_S_A_Entry_OO; break; //Prt S/A Entry
									case "7B": galaxyStatus = GalaxyModeStatus.Prt_S_B_Entry_FS; break; //Prt S/B Entry
									case "7C": galaxyStatus = GalaxyModeStatus.Prt_S_B_Entry_OO; break; //Prt S/B Entry
									case "F0": galaxyStatus = GalaxyModeStatus.L__No_Entry; break; //L-> No Entry
									case "F1": galaxyStatus = GalaxyModeStatus.Prt_S_A_3_No_Entry; break; //Prt S/A -> No Entry
									case "F2": galaxyStatus = GalaxyModeStatus.Prt_S_B_4_No_Entry; break; //Prt S/B -> No Entry
									case "F3": galaxyStatus = GalaxyModeStatus.Prt_S_C_5_No_Entry; break; //Prt S/C -> No Entry
									case "F4": galaxyStatus = GalaxyModeStatus.Open_No_Entry; break; //Open  -> No Entry
									case "70": galaxyStatus = GalaxyModeStatus.In_Test; break; //In Test
									case "71": galaxyStatus = GalaxyModeStatus.Prt_S_A_In_Test; break; //Prt S/A In Test
									case "72": galaxyStatus = GalaxyModeStatus.Prt_S_B_In_Test; break; //Prt S/B In Test
									case "73": galaxyStatus = GalaxyModeStatus.Prt_S_A_B_In_Test; break; //Prt S/A&B In Test
									case "74": galaxyStatus = GalaxyModeStatus.Armed_In_Test; break; //Armed In Test
									case "68": galaxyStatus = GalaxyModeStatus.In_Test_U; break; //In Test
									case "69": galaxyStatus = GalaxyModeStatus.Prt_S_A_In_Test_U; break; //Prt S/A In Test
									case "6A": galaxyStatus = GalaxyModeStatus.Prt_S_B_In_Test_U; break; //Prt S/B In Test
									case "6B": galaxyStatus = GalaxyModeStatus.Prt_S_A_B_In_Test_U; break; //Prt S/A&B In Test
									case "6C": galaxyStatus = GalaxyModeStatus.Armed_In_Test_U; break; //Armed In Test
									case "C0": galaxyStatus = GalaxyModeStatus.Cust_Fri; break; //Cust 3 Fri
									case "C1": galaxyStatus = GalaxyModeStatus.Cust_Sat_5; break; //Cust 5 Sat
									case "C2": galaxyStatus = GalaxyModeStatus.Cust_Sun_6; break; //Cust 6 Sun
									case "C3": galaxyStatus = GalaxyModeStatus.Cust_Mon_7; break; //Cust 7 Mon
									case "C4": galaxyStatus = GalaxyModeStatus.Cust_Hol_8; break; //Cust 8 Hol
									case "E0": galaxyStatus = GalaxyModeStatus.Cust_Fri_L; break; //Cust 3 Fri L
									case "E1": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_L; break; //Cust 5 Sat L
									case "E2": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_L; break; //Cust 6 Sun L
									case "E3": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_L; break; //Cust 7 Mon L
									case "E4": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_L; break; //Cust 8 Hol L
									case "D0": galaxyStatus = GalaxyModeStatus.Cust_Fri_T; break; //Cust 3 Fri T
									case "D1": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_T; break; //Cust 5 Sat T
									case "D2": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_T; break; //Cust 6 Sun T
									case "D3": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_T; break; //Cust 7 Mon T
									case "D4": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_T; break; //Cust 8 Hol T
									case "B0": galaxyStatus = GalaxyModeStatus.Cust_Fri_N; break; //Cust 3 Fri N
									case "B1": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_N; break; //Cust 5 Sat N
									case "B2": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_N; break; //Cust 6 Sun N
									case "B3": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_N; break; //Cust 7 Mon N
									case "B4": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_N; break; //Cust 8 Hol N
									case "C8": galaxyStatus = GalaxyModeStatus.Cust_Fri_W; break; //Cust 3 Fri W
									case "C9": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_W; break; //Cust 5 Sat W
									case "CA": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_W; break; //Cust 6 Sun W
									case "CB": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_W; break; //Cust 7 Mon W
									case "CC": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_W; break; //Cust 8 Hol W
									case "A8": galaxyStatus = GalaxyModeStatus.Cust_Fri_P; break; //Cust 3 Fri P
									case "A9": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_P; break; //Cust 5 Sat P
									case "AA": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_P; break; //Cust 6 Sun P
									case "AB": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_P; break; //Cust 7 Mon P
									case "AC": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_P; break; //Cust 8 Hol P
									case "E8": galaxyStatus = GalaxyModeStatus.Cust_Fri_Q; break; //Cust 3 Fri Q
									case "E9": galaxyStatus = GalaxyModeStatus.Cust_Sat_5_Q; break; //Cust 5 Sat Q
									case "EA": galaxyStatus = GalaxyModeStatus.Cust_Sun_6_Q; break; //Cust 6 Sun Q
									case "EB": galaxyStatus = GalaxyModeStatus.Cust_Mon_7_Q; break; //Cust 7 Mon Q
									case "EC": galaxyStatus = GalaxyModeStatus.Cust_Hol_8_Q; break; //Cust 8 Hol Q
									case "B8": galaxyStatus = GalaxyModeStatus.Set_A_24H; break; //01-Set 24 Hour
									case "B9": galaxyStatus = GalaxyModeStatus.Set_B_24H; break; //02-Set 24 Hour
									case "BA": galaxyStatus = GalaxyModeStatus.Prt_S_A_Part_On; break; //03-Set 24 Hour
									case "BB": galaxyStatus = GalaxyModeStatus.Prt_S_B_Part_On; break; //04-Set 24 Hour
									case "BC": galaxyStatus = GalaxyModeStatus.Part_Set_C_Part_On; break; //05-Set 24 Hour
									case "D8": galaxyStatus = GalaxyModeStatus.Set_A_P_24H; break; //01-Set 24 Hour Part On
									case "D9": galaxyStatus = GalaxyModeStatus.Set_B_P_24H; break; //02-Set 24 Hour Part On
									case "DA": galaxyStatus = GalaxyModeStatus.Set_C_P_24H; break; //03-Set 24 Hour Part On
									case "DB": galaxyStatus = GalaxyModeStatus.Set_D_P_24H; break; //04-Set 24 Hour Part On
									case "DC": galaxyStatus = GalaxyModeStatus.Set_E_P_24H; break; //05-Set 24 Hour Part On
									default:
										galaxyStatus = GalaxyModeStatus.None;
										break;
								}
							}

							if (GalaxyIntrusionArea != null)
							{
								var _galaxyIntrusionArea = GalaxyIntrusionArea;
								Dictionary<string, object> areaData = new Dictionary<string, object>();
								areaData.Add("ArmedState", (int)galaxyStatus);
								// Writes only when the stored ArmedState differs, so a repeated
								// report of the same status causes no update.
								if (_galaxyIntrusionArea.ArmedState!=(int)galaxyStatus)
								{
									UpdateObject(_galaxyIntrusionArea.ObjectKey, areaData.Keys.ToArray(), areaData.Values.ToArray());
								}
							}

							// The cache is updated even when no partition record exists yet.
							// CreatePartition reads this cache, so a partition created later
							// starts with this status.
							if (controller != null)
                            {
                                controller.areaStatus.AreaStatusCache[int.Parse(areaNumberList[areaIndex].Trim())] = galaxyStatus;
                            }
						}
					}
				}
			}
			catch (Exception Ex)
			{
				// Any exception ends processing of the remaining areas; areas already handled keep
				// their updates.
				string Message = string.Format(CultureInfo.InvariantCulture, "Exception: TCPClientCommunicationManager.Protocol.SetGalaxyIntrusionAreaObjectsStatus(). Exception Details: '{0}' ", Ex.Message);

				Trace.WriteLineIf(GalaxyServerComponent.GalaxyTraceSwitch.TraceVerbose, Message);
				GalaxyServerComponent.ErrorHandler.WriteLogEntry(Message, EventLogEntryType.Error);
			}
		}

		/// <summary>
		/// Thin pass-through to ClientServerConnection, so prop and args must be parallel arrays
		/// with one value per property name.
		/// </summary>
		internal void UpdateObject(ObjectKey objectKey, string[] prop, object[] args)
		{
			ClientServerConnection.Instance.UpdateObject(objectKey, prop, args);
		}

		/// <summary>
		/// Thin pass-through that deletes the object with this key through ClientServerConnection.
		/// </summary>
		internal void DeleteObject(ObjectKey objectKey)
		{
			ClientServerConnection.Instance.DeleteObject(objectKey);
		}
		/// <summary>
		/// Sets ArmedState to Unset on every partition of the panel in one bulk call. It does
		/// nothing when the cache holds no partitions for the panel.
		/// </summary>
		internal void UpdateAllPartitionStatusToDefault(Guid panelGuid)
        {

            var dsos = FindPartitionsByPanelGuid(panelGuid);
            if (dsos==null || !dsos.Any())
            {
                return;
            }
            // Each row holds three items: the partition's ObjectKey, the property names and the
            // new values. For example, a panel with three partitions produces three rows.
            object[][] param = new object[dsos.Count()][];
            for (var index = 0; index < dsos.Count(); index++)
            {
                // A cached object that does not convert to a Partition gets no row, and its slot
                // in param stays null.
                var area = dsos[index].ToDataServiceObject() as Partition;
					if (area!=null)
					{
                           param[index]= new object[]{new ObjectKey(typeof(Partition), area.ObjectID), new[] { "ArmedState" }, new object[] {GalaxyModeStatus.Unset}};
					}
            }
          // All rows go to the server in a single BulkUpdateObject call rather than one update per
          // partition.
          ClientServerConnection.Instance.BulkUpdateObject(param, true);

        }
	}
}
