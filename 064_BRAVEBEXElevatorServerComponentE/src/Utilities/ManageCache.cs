/*
 * Keeps in-memory lookup tables for the elevator server in public static ConcurrentDictionary
 * fields shared by every thread: clearance IDs per personnel ID, personnel by ID in two forms,
 * credentials by ID, and credential IDs keyed by decoded PIN. LoadAllCacheOnStart fills them from
 * one stored-procedure call whose three result sets are read in a fixed order, decoding stored
 * PINs through Helper.DecryptedPin. The AddorUpdate and Remove methods then keep single entries
 * current, and the Get methods return null when an ID is absent. Removal works per table, so
 * callers must clear related entries in the other tables themselves.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IxteRex.Objects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    public class ManageCache
    {
        /// <summary>
        /// Values are mutable lists shared by reference; writers here lock on the list itself, so
        /// code enumerating a list should take the same lock.
        /// </summary>
        public static ConcurrentDictionary<int, List<int>> PcpairMapping = new ConcurrentDictionary<int, List<int>>();
        public static ConcurrentDictionary<int, TkCredentialObject> CredentialCacheDictionary = new ConcurrentDictionary<int, TkCredentialObject>();
        public static ConcurrentDictionary<int, TkPersonnelObject> PersonnelCacheDictionary = new ConcurrentDictionary<int, TkPersonnelObject>();
        /// <summary>
        /// Maps a decoded PIN to a credential ObjectID; PIN 0 is never added, and when two
        /// credentials share a PIN the later write wins.
        /// </summary>
        public static ConcurrentDictionary<Int32, Int32> CredentialPinBasedCacheDictionary = new ConcurrentDictionary<Int32, Int32>();
        /// <summary>
        /// Filled only through AddorUpdatePersonnelDsoCache; LoadAllCacheOnStart does not populate
        /// it.
        /// </summary>
        public static ConcurrentDictionary<int, Personnel> PersonnelDsoCacheDictionary = new ConcurrentDictionary<int, Personnel>();

        /// <summary>
        /// Load all cache with single DB round trip using stored procedure.
        /// </summary>
        public static void LoadAllCacheOnStart()
        {
            try
            {
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Cache loading started ");

                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Called SP to fetch Data from DB");
                // One round trip returns several result sets; the code below expects set 0 to hold
                // personnel-clearance pairs, set 1 personnel rows and set 2 credential rows.
                ServerResult sr = ClientServerConnection.Instance.ServiceRequest(typeof(IDataServiceEngine).FullName, "ExecuteStoredProcedure", new FetchTkElevatorDataSp());
                // A null result leaves every cache as it was and still traces the finished
                // message.
                if (sr != null && sr.OperationResult != null)
                {
                    Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Data from SP ");
                    FetchTkElevatorDataSp resultSP = sr.OperationResult as FetchTkElevatorDataSp;
                    if (resultSP != null)
                    {
                        var oCol = resultSP.DataReturnMultipleResults;
                        // Any() only checks for at least one set; with fewer than three, a later
                        // index throws and the catch logs it after the earlier sets were already
                        // cached. Nothing is cleared first, so a second call adds on top of
                        // existing entries.
                        if (oCol.Any())
                        {
                            foreach (LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO pairOther in oCol[0])
                            {
                                // Duplicate pairs collapse, because AddorUpdatePcPairCache ignores
                                // a clearance that is already in the list.
                                AddorUpdatePcPairCache((int)pairOther["PersonnelID"], (int)pairOther["ClearanceID"]);
                            }

                            foreach (LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO pOther in oCol[1])
                            {
                                // Personnel rows with a null PIN are skipped entirely rather than
                                // cached with PIN 0.
                                if (pOther["PIN"] != null)
                                {
                                    int lDecryptedPIN = 0;
                                    // A stored PIN of 0 stays 0 without decoding, so it reads as
                                    // no PIN; other values are decoded with the person's ObjectID.
                                    lDecryptedPIN = (int)pOther["PIN"] == 0 ? 0 : Helper.DecryptedPin((int)pOther["PIN"], (int)pOther["ObjectID"]);
                                    ObjectKey pOtherIdentifier = new ObjectKey(typeof(Personnel), (int)pOther["ObjectID"]);
                                    AddorUpdatePersonnelCache(new TkPersonnelObject((int)pOther["ObjectID"], (string)pOther["Name"], (int)pOther["PIN"], lDecryptedPIN, (bool)pOther["Disabled"], (bool)pOther["Noticed"], (bool)pOther["AlternateShunt"], pOtherIdentifier));
                                }
                            }

                            foreach (LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO cOther in oCol[2])
                            {
                                // Credential PINs are decoded with the credential's own ObjectID,
                                // and AddorUpdateCredentialCache then indexes only nonzero
                                // results.
                                var lDecryptedPIN = (int)cOther["PIN"] == 0 ? 0 : Helper.DecryptedPin((int)cOther["PIN"], (int)cOther["ObjectID"]);
                                AddorUpdateCredentialCache(new TkCredentialObject(cOther["ObjectID"], cOther["PersonnelID"], cOther["GUID"], cOther["AccessType"], cOther["ChuidFormatID"], cOther["FacilityCode"], cOther["CardNumber"], cOther["IssueCode"], lDecryptedPIN, cOther["ActivationDateTime"], cOther["ExpirationDateTime"], cOther["Stolen"], cOther["Lost"], cOther["Disabled"], cOther["LastModifiedTime"], Convert.ToBoolean(cOther["Active"]), Convert.ToBoolean(cOther["Expired"]), Convert.ToBoolean(cOther["DisabledByInactivity"]), (string)cOther["CHUID"]));
                            }
                        }
                    }
                }
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Cache loading Finished on Driver Start");
            }
            catch (Exception ex)
            {
                // The stack trace goes into the event-log entry and nothing is rethrown, so
                // start-up continues with partly filled caches.
                string errMessage = string.Format(CultureInfo.InvariantCulture, "Exception: ManageCache.LoadAllCacheOnStart().  Exception Details: {0}\n Stack trace: {1}", ex.Message, ex.StackTrace);
                ElleTia._errorHandler.WriteLogEntry(errMessage, EventLogEntryType.Error);
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, errMessage);
            }


        }

        /// <summary>
        /// Method to add or update person-clearance mapping in our in-memory dictionary
        /// </summary>
        /// <param name="personnelid"></param>
        /// <param name="clearanceId"></param>
        public static void AddorUpdatePcPairCache(int personnelid, int clearanceId)
        {
            // A new person gets a one-element list; an existing list is changed in place under its
            // own lock, and a clearance already present is not added twice.
            if (!PcpairMapping.ContainsKey(personnelid))
            {
                List<int> lstClearanceIds = new List<int>();
                lstClearanceIds.Add(clearanceId);
                PcpairMapping.TryAdd(personnelid, lstClearanceIds);
            }
            else
            {
                List<int> existinglst = PcpairMapping[personnelid];
                lock (existinglst)
                {
                    if (!existinglst.Contains(clearanceId))
                    {
                        existinglst.Add(clearanceId);
                    }
                }

                // The list is already stored, so this stores the same reference again; it only
                // changes the dictionary if the key was removed in the meantime.
                PcpairMapping.AddOrUpdate(personnelid,
          existinglst,
          (key, oldval) =>
          {
              return existinglst;
          });

            }
        }


        public static void RemovePcpairCache(int personnelid, int clearanceId)
        {
            // The indexer throws KeyNotFoundException when the person has no entry. Removing the
            // last clearance leaves an empty list under the key rather than removing the key.
            var existinglst = PcpairMapping[personnelid];
            lock (existinglst)
            {

                if (existinglst.Contains(clearanceId))
                {
                    existinglst.Remove(clearanceId);
                }
            }
            PcpairMapping.AddOrUpdate(personnelid,
          existinglst,
          (key, oldval) =>
          {
              return existinglst;
          });

        }

        /// <summary>
        /// Method to add or update Personnel in our in-memory dictionary using TKPersonnelObject type objects
        /// </summary>
        /// <param name="otisPersonnelObject"></param>
        public static void AddorUpdatePersonnelCache(TkPersonnelObject otisPersonnelObject)
        {
            // Keyed by ObjectID; a later object for the same ID replaces the earlier one outright,
            // with no field merge.
            PersonnelCacheDictionary.AddOrUpdate(otisPersonnelObject.ObjectID,
              otisPersonnelObject,
              (key, val) =>
              {
                  return otisPersonnelObject;
              });
        }

        /// <summary>
        /// Method to add or update Personnel in our in-memory dictionary using Personnel objects
        /// </summary>
        /// <param name="otisPersonnelObject"></param>
        public static void AddorUpdatePersonnelDsoCache(Personnel otisPersonnelObject)
        {
            // Same replace-on-write rule, kept in a separate table for full Personnel objects.
            PersonnelDsoCacheDictionary.AddOrUpdate(otisPersonnelObject.ObjectID,
                      otisPersonnelObject,
                      (key, val) =>
                      {
                          return otisPersonnelObject;
                      });
        }

        /// <summary>
        /// Method to add or update Credential in our in-memory dictionary using 
        /// TkCredentialObject type objects. Also updates the PIN-ID cache
        /// dictionary
        /// </summary>
        /// <param name="credentialObject"></param>
        public static void AddorUpdateCredentialCache(TkCredentialObject credentialObject)
        {
            CredentialCacheDictionary.AddOrUpdate(credentialObject.ObjectID,
                      credentialObject,
                      (key, val) =>
                      {
                          return credentialObject;
                      });
            // Only nonzero decoded PINs are indexed. A changed PIN adds the new key but leaves the
            // old PIN pointing at this ObjectID until RemoveCredentialPinCache is called with it.
            if (credentialObject.DecodedPIN != 0)
            {
                CredentialPinBasedCacheDictionary.AddOrUpdate(credentialObject.DecodedPIN,
                          credentialObject.ObjectID,
                          (key, val) =>
                          {
                              return credentialObject.ObjectID;
                          });
            }

        }

        /// <summary>
        /// Method to remove personnel objects from cache
        /// </summary>
        /// <param name="personnelid"></param>
        public static void RemovePersonnelCache(int personnelid)
        {
            //LOOP TO MAKE SURE THIS SUCCEEDS
            TkPersonnelObject tpersonnel;
            bool remresult = false;

            // TryRemove fails only if another thread removed the key first, and then ContainsKey
            // turns false and the loop ends. Both personnel tables are cleared here, but clearance
            // lists in PcpairMapping are left as they are.
            while (!remresult && PersonnelCacheDictionary.ContainsKey(personnelid))
            {
                remresult = PersonnelCacheDictionary.TryRemove(personnelid, out tpersonnel);
            }

            Personnel tdsopersonnel;
            bool remdsoresult = false;

            while (!remdsoresult && PersonnelDsoCacheDictionary.ContainsKey(personnelid))
            {
                remdsoresult = PersonnelDsoCacheDictionary.TryRemove(personnelid, out tdsopersonnel);
            }
        }

        /// <summary>
        /// Method to remove credential objects from cache
        /// </summary>
        /// <param name="id"></param>
        /// <param name="chuid"></param>
        public static void RemoveCredentialCache(int id, string chuid)
        {
            //LOOP TO MAKE SURE THIS SUCCEEDS
            TkCredentialObject tcredential;
            bool remresult = false;

            // Only the credential table is cleared; the PIN index keeps any entry for this
            // credential until RemoveCredentialPinCache runs.
            while (!remresult && CredentialCacheDictionary.ContainsKey(id))
            {
                remresult = CredentialCacheDictionary.TryRemove(id, out tcredential);
            }
        }

        /// <summary>
        /// Method to remove credential objects from cache. Used only if CHUID-Based Cacheing is used.
        /// </summary>
        public static void RemoveCredentialChuidCache(string chuid)
        {
        }

        /// <summary>
        /// Method to remove credential objects from cache
        /// </summary>
        /// <param name="pin"></param>
        public static void RemoveCredentialPinCache(int pin)
        {
            //LOOP TO MAKE SURE THIS SUCCEEDS
            int tcredential;
            bool remresult = false;

            // Same retry-until-gone pattern, keyed by decoded PIN.
            while (!remresult && CredentialPinBasedCacheDictionary.ContainsKey(pin))
            {
                if (pin != 0)
                {
                    remresult = CredentialPinBasedCacheDictionary.TryRemove(pin, out tcredential);
                }
            }
        }

        /// <summary>
        /// Gets personnel from cache (based on id)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TkPersonnelObject GetTkPersonnelObject4MCache(int id)
        {
            TkPersonnelObject personnel = null;
            // If the entry disappears between ContainsKey and TryGetValue, TryGetValue leaves
            // null, so a missing ID always returns null.
            if (PersonnelCacheDictionary.ContainsKey(id))
                PersonnelCacheDictionary.TryGetValue(id, out personnel);

            return personnel;
        }

        /// <summary>
        /// Gets credential from cache (based on id)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static TkCredentialObject GetTkCredentialObject4MCache(int id)
        {
            TkCredentialObject credential = null;
            // Same null-when-missing lookup for credentials by ObjectID.
            if (CredentialCacheDictionary.ContainsKey(id))
                CredentialCacheDictionary.TryGetValue(id, out credential);

            return credential;
        }
    }
}
