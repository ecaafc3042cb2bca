/*
 * Keeps static in-memory lookups of personnel, credentials and personnel-to-clearance pairs,
 * shared by every thread in the process. LoadAllCacheOnStart fills them from one stored-procedure
 * call and decrypts PINs along the way. The AddorUpdate and Remove methods keep them current
 * afterwards. Each credential is indexed by ObjectID and by CHUID, and also by decoded PIN when
 * that PIN is non-zero. The Get methods look up by ObjectID and return null on a miss.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using OtisCredentialObject = BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects.OtisCredentialObject;
using OtisPersonnelObject = BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects.OtisPersonnelObject;
using Personnel = LanneDex.NextGen.Common.SecurityObjects.Personnel;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities
{
	public class ManageCache
	{
		/// <summary>
		/// Maps a personnel ObjectID to its clearance IDs. The methods below change each list in
		/// place under a lock on that list, so readers share the same list instance.
		/// </summary>
		public static ConcurrentDictionary<int, List<int>> PcpairMapping =
			new ConcurrentDictionary<int, List<int>>();

		public static ConcurrentDictionary<int, OtisCredentialObject> CredentialCacheDictionary =
			new ConcurrentDictionary<int, OtisCredentialObject>();

		public static ConcurrentDictionary<int, OtisPersonnelObject> PersonnelCacheDictionary =
			new ConcurrentDictionary<int, OtisPersonnelObject>();

		/// <summary>
		/// Holds the same credential objects as CredentialCacheDictionary, keyed by CHUID string.
		/// </summary>
		public static ConcurrentDictionary<string, OtisCredentialObject> CredentialChuidBasedCacheDictionary =
			new ConcurrentDictionary<string, OtisCredentialObject>();

		/// <summary>
		/// Maps a decoded PIN to a credential ObjectID. AddorUpdateCredentialCache never stores PIN
		/// 0, so zero never resolves to a credential here.
		/// </summary>
		public static ConcurrentDictionary<int, int> CredentialPinBasedCacheDictionary =
			new ConcurrentDictionary<int, int>();

		/// <summary>
		/// Holds full Personnel objects by ObjectID and is filled by AddorUpdatePersonnelDsoCache;
		/// the start-up load does not touch this map.
		/// </summary>
		public static ConcurrentDictionary<int, Personnel> PersonnelDsoCacheDictionary =
			new ConcurrentDictionary<int, Personnel>();

		/// <summary>
		/// Result sets are read by position: 0 personnel-clearance pairs, 1 personnel, 2
		/// credentials. Any exception leaves the caches partly filled and is logged.
		/// </summary>
		public static void LoadAllCacheOnStart()
		{
			try
			{
				Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Cache loading started ");

				Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Called SP to fetch Data from DB");
				// When the reply or its OperationResult is null, every set is skipped, yet the
				// "finished" trace line is still written.
				var result = ClientServerConnection.Instance.ServiceRequest(typeof(IDataServiceEngine).FullName,
					"ExecuteStoredProcedure", new object[] { new FetchElevatorDataSp() });

				if (result != null && result.OperationResult != null)
				{
					Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Received Data from SP ");
					if (result.OperationResult is FetchElevatorDataSp dataReceived)
					{
						var entireCollection = dataReceived.DataReturnMultipleResults;
						if (entireCollection.Any())
						{
							//Pc pair
							var pcPairCollection = entireCollection[0];
							if (pcPairCollection != null)
							{
								Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Fetching Pcpair Data ");
								foreach (CoreDSO otisPcpairInfo in pcPairCollection)
								{
									// Each row adds one clearance to that personnel's list;
									// repeated rows for the same pair add nothing.
									AddorUpdatePcPairCache((int)otisPcpairInfo["PersonnelID"],
										(int)otisPcpairInfo["ClearanceID"]);
								}
							}

							var personnelcollection = entireCollection[1];
							if (personnelcollection != null)
							{
								Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Fetching Personnel Data ");
								foreach (CoreDSO otisPersonnelInfo in personnelcollection)
								{
									var decryptedPin = 0;
									// Personnel rows with a null PIN are cached with PIN 0.
									if (otisPersonnelInfo["PIN"] != null)
									{
										// A stored PIN of 0 skips decryption. Otherwise the PIN is
										// decrypted together with the personnel ObjectID, and both
										// the raw and the decrypted values are cached.
										decryptedPin = (int)otisPersonnelInfo["PIN"] == 0
											? 0
											: OtisHelper.DecryptedPin((int)otisPersonnelInfo["PIN"],
												(int)otisPersonnelInfo["ObjectID"]);
									}
									var cfServerObject = new ObjectKey(typeof(Personnel),
										(int)otisPersonnelInfo["ObjectID"]);
									AddorUpdatePersonnelCache(new OtisPersonnelObject(
										(int)otisPersonnelInfo["ObjectID"],
										(string)otisPersonnelInfo["Name"],
										otisPersonnelInfo["PIN"] == null ? 0 : (int)otisPersonnelInfo["PIN"],
										decryptedPin, (bool)otisPersonnelInfo["Disabled"],
										(bool)otisPersonnelInfo["Noticed"],
										(bool)otisPersonnelInfo["AlternateShunt"],cfServerObject));
								}
							}

							var credentialcollection = entireCollection[2];
							if (credentialcollection != null)
							{
								Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Fetching Credential Data ");
								foreach (CoreDSO otisCredentialInfo in credentialcollection)
								{
#pragma warning disable 612, 618
									// A null credential PIN is treated as zero, meaning no PIN.
									var decryptedPin = otisCredentialInfo["PIN"] == null || (int)otisCredentialInfo["PIN"] == 0
										? 0
										: OtisHelper.DecryptedPin((int)otisCredentialInfo["PIN"],
											(int) otisCredentialInfo["ObjectID"]);
#pragma warning restore 612, 618

									// Most columns go to the constructor as raw row values. Only
									// the PIN (decrypted), Active, Expired and
									// DisabledByInactivity (converted to bool) and CHUID (cast to
									// string) are converted first.
									AddorUpdateCredentialCache(new OtisCredentialObject(
										otisCredentialInfo["ObjectID"], otisCredentialInfo["PersonnelID"],
										otisCredentialInfo["GUID"], otisCredentialInfo["AccessType"],
										otisCredentialInfo["ChuidFormatID"], otisCredentialInfo["FacilityCode"],
										otisCredentialInfo["CardNumber"], otisCredentialInfo["IssueCode"],
										decryptedPin, otisCredentialInfo["ActivationDateTime"],
										otisCredentialInfo["ExpirationDateTime"], otisCredentialInfo["Stolen"],
										otisCredentialInfo["Lost"], otisCredentialInfo["Disabled"],
										otisCredentialInfo["LastModifiedTime"], Convert.ToBoolean(otisCredentialInfo["Active"]),
										Convert.ToBoolean(otisCredentialInfo["Expired"]),
										Convert.ToBoolean(otisCredentialInfo["DisabledByInactivity"]),
										(string)otisCredentialInfo["CHUID"]));
								}
							}

						}
					}

				}
				Trace.WriteLineIf(Utilities.Diagnostics.Traceverbose, "Cache loading Finished on Driver Start");
            }
			catch (Exception ex)
			{
				Trace.TraceError("Cache loading failed on Driver Start: " + ex);
			}
		}

		/// <summary>
		/// Creates the list on first use, otherwise appends only clearances not already present.
		/// For example, with 5 → [3], adding 3 leaves [3] and adding 7 gives [3, 7].
		/// </summary>
		public static void AddorUpdatePcPairCache(int personnelid, int clearanceId)
		{
			if (!PcpairMapping.ContainsKey(personnelid))
			{
				List<int> clearances = new List<int>();
				clearances.Add(clearanceId);
				PcpairMapping.TryAdd(personnelid, clearances);
			}
			else
			{
				var lst = PcpairMapping[personnelid];
				lock (lst)
				{
					if (!lst.Contains(clearanceId))
						lst.Add(clearanceId);
				}

				// Writes the same list instance back, so the key points at the list just changed
				// even if another thread replaced the entry in the meantime.
				PcpairMapping.AddOrUpdate(personnelid, lst, (key, oldval) => lst);
			}
		}

		/// <summary>
		/// The personnel must already be cached, because the indexer throws KeyNotFoundException
		/// otherwise. Removing the last clearance leaves an empty list under the key; the key
		/// itself stays.
		/// </summary>
		public static void RemovePcpairCache(int personnelid, int clearanceId)
		{
			var lst = PcpairMapping[personnelid];
			lock (lst)
			{
				if (lst.Contains(clearanceId))
					lst.Remove(clearanceId);
			}

			PcpairMapping.AddOrUpdate(personnelid, lst, (key, oldval) => lst);
		}

		public static void AddorUpdatePersonnelCache(OtisPersonnelObject otisPersonnelObject)
		{
			// The last write for an ObjectID wins, replacing any earlier object.
			PersonnelCacheDictionary.AddOrUpdate(otisPersonnelObject.ObjectID, otisPersonnelObject,
				(key, val) => otisPersonnelObject);
		}

		public static void AddorUpdatePersonnelDsoCache(Personnel otisPersonnelObject)
		{
			PersonnelDsoCacheDictionary.AddOrUpdate(otisPersonnelObject.ObjectID, otisPersonnelObject, (key, val) => otisPersonnelObject);
		}

		/// <summary>
		/// A null CHUID makes ConcurrentDictionary throw ArgumentNullException after the ObjectID
		/// entry is already written. An earlier credential with the same CHUID or decoded PIN is
		/// overwritten.
		/// </summary>
		public static void AddorUpdateCredentialCache(OtisCredentialObject credentialObject)
		{
			CredentialCacheDictionary.AddOrUpdate(credentialObject.ObjectID, credentialObject,
				(key, val) => credentialObject);
			CredentialChuidBasedCacheDictionary.AddOrUpdate(credentialObject.CHUID, credentialObject,
				(key, val) => credentialObject);
			if (credentialObject.DecodedPIN != 0)
			{
				CredentialPinBasedCacheDictionary.AddOrUpdate(credentialObject.DecodedPIN, credentialObject.ObjectID,
					(key, val) => credentialObject.ObjectID);
			}
		}

		/// <summary>
		/// Retries TryRemove while the key is present, so the loop ends once this call or another
		/// thread has removed the entry. Both the wrapper map and the Personnel map are cleared.
		/// </summary>
		public static void RemovePersonnelCache(int personnelid)
		{
			OtisPersonnelObject otisPersonnelObject;
			var result = false;
			while (!result && PersonnelCacheDictionary.ContainsKey(personnelid))
			{
				result = PersonnelCacheDictionary.TryRemove(personnelid, out otisPersonnelObject);
			}

			Personnel otisPersonnelObject1;
			var result1 = false;
			while (!result1 && PersonnelDsoCacheDictionary.ContainsKey(personnelid))
			{
				result1 = PersonnelDsoCacheDictionary.TryRemove(personnelid, out otisPersonnelObject1);
			}
		}
		
		/// <summary>
		/// Clears the ObjectID and CHUID entries only; the PIN entry stays until
		/// RemoveCredentialPinCache is called with the decoded PIN.
		/// </summary>
		public static void RemoveCredentialCache(int id, string chuid)
		{
			OtisCredentialObject otisCredentialObject;
			var result = false;
			while (!result && CredentialCacheDictionary.ContainsKey(id))
			{
				result = CredentialCacheDictionary.TryRemove(id, out otisCredentialObject);
			}

			var result1 = false;
			while (!result1 && CredentialChuidBasedCacheDictionary.ContainsKey(chuid))
			{
				result1 = CredentialChuidBasedCacheDictionary.TryRemove(chuid, out otisCredentialObject);
			}
		}

		/// <summary>
		/// Removes only the CHUID key and leaves the ObjectID entry in place.
		/// </summary>
		public static void RemoveCredentialChuidCache(string chuid)
		{
			OtisCredentialObject otisCredentialObject;
			var result = false;
			while (!result && CredentialChuidBasedCacheDictionary.ContainsKey(chuid))
			{
				result = CredentialChuidBasedCacheDictionary.TryRemove(chuid, out otisCredentialObject);
			}
		}

		/// <summary>
		/// Removes the decoded-PIN entry and discards the credential ObjectID stored under it.
		/// </summary>
		public static void RemoveCredentialPinCache(int pin)
		{
			int personnelId;
			var result = false;
			while (!result && CredentialPinBasedCacheDictionary.ContainsKey(pin))
			{
				if (pin !=0)
				{
					result = CredentialPinBasedCacheDictionary.TryRemove(pin, out personnelId);
				}
			}
		}

		/// <summary>
		/// Returns null when the ID is absent, including when another thread removes it between
		/// ContainsKey and TryGetValue, since TryGetValue then leaves obj null.
		/// </summary>
		public static OtisPersonnelObject GetOtisPersonnelObject4MCache(int id)
		{
			OtisPersonnelObject obj = null;
			if (PersonnelCacheDictionary.ContainsKey(id))
			{
				PersonnelCacheDictionary.TryGetValue(id, out obj);
			}

			return obj;
		}

		/// <summary>
		/// Works the same way as GetOtisPersonnelObject4MCache: a missing credential ID yields
		/// null, not an exception.
		/// </summary>
		public static OtisCredentialObject GetOtisCredentialObject4MCache(int id)
		{
			OtisCredentialObject obj = null;
			if (CredentialCacheDictionary.ContainsKey(id))
			{
				CredentialCacheDictionary.TryGetValue(id, out obj);
			}

			return obj;
		}
	}
}
