/*
 * Keeps a live cache of VeldadexESDOPClearanceLandingMatrix objects whose Template flag is false,
 * and answers lookups against it by object ID, clearance index, elevator object ID and elevator
 * GUID. Initialize registers the cache filter and UnInitialize drops the cache by type, and the
 * lookups read whatever that cache holds. The created, changed and deleted callbacks handed to the
 * filter only convert the sender and trace or log; they change no state here. The personnel lookup
 * reads a person's clearance IDs from the shared mapping in Utilities.ManageCache under SlimLock,
 * fills that mapping from the database on a miss, and then joins those IDs with the matrix rows
 * for one elevator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Globalization;

// TORLEVO namespaces
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.NextGen.Common.SecurityObjects;

// Veldadex and related namespaces
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Server.ConcurrentTaskLibrary;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// Handles all the operations associated with VeldadexESDOPClearanceLandingMatrix.
    /// </summary>
    public class DopClearanceLandingMatrix
    {
        /// <summary>
        /// These delegates are passed in the cache filter so the cache layer can call back on
        /// matching objects. Because they are static fields, each call to Initialize passes the
        /// same delegate instances.
        /// </summary>
        private static EventHandler customCreatedCallback = new EventHandler(VeldadexCopCLMObjectCreated);
        private static EventHandler customChangedCallback = new EventHandler(VeldadexCopCLMObjectChanged);
        private static EventHandler customDeletedCallback = new EventHandler(VeldadexCopCLMObjectDeleted);
        /// <summary>
        /// Guards the reads of Utilities.ManageCache.PcpairMapping in
        /// FindAllClearanceLandingMatrixForPersonnel. Being private and static, it is shared by
        /// every call of this class and taken only by code in this class.
        /// </summary>
        private static readonly System.Threading.ReaderWriterLockSlim SlimLock = new System.Threading.ReaderWriterLockSlim();

        #region Initialize - Un-Initialize

        /// <summary>
        /// Initializes the ClearanceLandingMatrix.
        /// </summary>
        public static void Initialize()
        {
            // The filter selects every non-template matrix object in one page: page 1 with size
            // int.MaxValue, so paging never splits the set. KeepLive and the three callbacks tie
            // later creates, changes and deletes to this class.
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.Initialize()"));

                // Creates the cache filters.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter cacheFilter = new BRAVEBEX.Enterprise.Common.BaseServerComponent.CacheFilter()
                {
                    TypeFullName = typeof(VeldadexESDOPClearanceLandingMatrix).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customCreatedCallback = customCreatedCallback,
                    customChangedCallback = customChangedCallback,
                    customDeletedCallback = customDeletedCallback,

                };

                // Loads the cache of objects.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                // A failure while building the filter or loading is only logged. Initialize still
                // returns normally, so the caller gets no signal that the cache did not load.
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Un-Initialize ClearanceLandingMatrix.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                // UnInitialize follows the same pattern as Initialize: it unloads by type and logs
                // any exception instead of throwing it.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.UnInitialize()"));

                // Unload the cache.
                BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.UnLoadCache(typeof(VeldadexESDOPClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
            }
        }
        #endregion

        #region  Cache Event Handlers
        private static void VeldadexCopCLMObjectCreated(object sender, EventArgs e)
        {
            try
            {
                // The converted object is assigned but not used, so tracing and logging are the
                // only visible effects. Only DataServiceException is caught. A sender that is not
                // a CoreDSO raises InvalidCastException, which passes back to the caller.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.VeldadexCopCLMObjectCreated()"));

                if (sender != null)
                {
                    VeldadexESDOPClearanceLandingMatrix ESDOPClearanceLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix;
                }
            }
            catch (DataServiceException ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.VeldadexCopCLMObjectCreated().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
            }
        }

        private static void VeldadexCopCLMObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // Unlike the created and deleted handlers, this one also returns early when
                // eventArgs is null, before any conversion runs.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.VeldadexCopCLMObjectChanged()"));

                // Check for invalid objects
                if ((null == sender) || (null == eventArgs))
                {
                    return;
                }
                VeldadexESDOPClearanceLandingMatrix ESDOPClearanceLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix;
            }
            catch (DataServiceException ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.VeldadexCopCLMObjectChanged().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
            }
        }

        private static void VeldadexCopCLMObjectDeleted(object sender, EventArgs e)
        {
            try
            {
                // This handler has the same shape as the created handler: it converts the sender
                // when it is not null, and it catches and logs only DataServiceException.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.VeldadexCopCLMObjectDeleted()"));

                if (sender != null)
                {
                    VeldadexESDOPClearanceLandingMatrix ESDOPClearanceLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix;
                }
            }
            catch (DataServiceException ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.VeldadexCopCLMObjectDeleted().  Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
            }
        }
        #endregion

        #region Methods

        public static VeldadexESDOPClearanceLandingMatrix FindClearanceLandingMatrixObject(int objectID)
        {
            // Returns the first cached match for the ID. It returns null when nothing matches, and
            // also when the first match does not convert to VeldadexESDOPClearanceLandingMatrix,
            // because of the "as" cast.
            CoreDSO[] cacheObjects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOPClearanceLandingMatrix), new string[] { "ObjectID" }, new object[] { objectID });
            return ((cacheObjects != null) && (cacheObjects.Length > 0)) ? cacheObjects[0].ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix : null;
        }

        public static bool FindClearanceInCache(int clearanceIndex)
        {
            // Returns true as soon as at least one cached matrix row carries this clearance index.
            // Any number of matches gives the same result.
            CoreDSO[] cacheObjects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOPClearanceLandingMatrix), new string[] { "ClearanceIndex" }, new object[] { clearanceIndex });
            if (cacheObjects != null && cacheObjects.Any())
            {
                return true;
            }
            return false;
        }

        public static CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectID)
        {
            try
            {
                // Returns the whole cached set for the type, whatever esObjectID is passed. It
                // returns null after logging any exception.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.FindAllClearanceLandingMatrixObjects()"));

                return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESDOPClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.FindAllClearanceLandingMatrixObjects().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        public static CoreDSO[] FindClearanceLandingMatrixObjectsBasedOnESObjectID(int esObjectID)
        {
            try
            {
                // Filters the cache on ElevatorObjectID. It returns null after logging any
                // exception, so a null result can mean either a failure or whatever the cache call
                // returns for no match.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "Enter:  DopClearanceLandingMatrix.FindAllClearanceLandingMatrixObjects()"));

                return BRAVEBEX.Enterprise.Common.BaseServerComponent.BaseServerComponent.GetObjectFromCache(typeof(VeldadexESDOPClearanceLandingMatrix), new string[] { "ElevatorObjectID" }, new object[] { esObjectID });
            }
            catch (Exception ex)
            {
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.FindAllClearanceLandingMatrixObjects().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
                return null;
            }
        }
        /// <summary>
        /// Function to search for stored Clearance object for personnel.
        /// </summary>
        public static CoreDSO[] FindAllClearanceLandingMatrixForPersonnel(uint personID, int esObjectID)
        {
            // Resolves the person's clearance IDs first, trying the cache and then the database.
            // It then inner-joins those IDs with the elevator's matrix rows on ClearanceIndex. A
            // null result can mean no pairs for the person, no rows for the elevator, or a logged
            // exception.
            try
            {
                // fetch all the person clearance mapping from the system cache.
                List<int> personnelClearancePairing = new List<int>();

                // When the shared mapping is null, the cache read is skipped. The list then stays
                // empty, which sends the call down the database path below.
                if (Utilities.ManageCache.PcpairMapping != null)
                {
                    try
                    {
                        // The lock covers only the key check and the fetch, so the list reference
                        // is taken under one consistent read. The list is used after the lock is
                        // released.
                        SlimLock.EnterReadLock();

                        // fetch the mapping from the cache.
                        if (Utilities.ManageCache.PcpairMapping.ContainsKey((int)personID))
                        {
                            personnelClearancePairing = Utilities.ManageCache.PcpairMapping[(int)personID];
                        }
                    }
                    finally
                    {
                        SlimLock.ExitReadLock();
                    }
                }

                // if no mapping was found, look up the db
                if (personnelClearancePairing == null ||
                    !personnelClearancePairing.Any())
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "personnelClearance Pair not found in cache for personID = " + personID.ToString()));

                    // clearance pairing not found in the cache.
                    // load it from the DB.
                    PersonnelClearancePairBase[] pairingArray = PersonnelClearanceMap.FindAllClearanceForPersonnel(personID);
                    // When the database also has no pairs for the person, the method returns null
                    // before any elevator rows are read.
                    if (pairingArray == null ||
                        !pairingArray.Any())
                    {
                        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(CultureInfo.InvariantCulture, "personnelClearance Pair not found in DB for personID = " + personID.ToString()));

                        // no mapping found
                        return null;
                    }

                    // set the mapping.
                    foreach (var pair in pairingArray)
                    {
                        // set the mapping in the cache.
                        Utilities.ManageCache.AddorUpdatePcPairCache(pair.PersonnelID, pair.ClearanceID);
                        // Each database pair is written into the shared mapping one at a time. The
                        // result list is then reread from the mapping rather than built from
                        // pairingArray, so it holds whatever the mapping stores for this person.
                        if (VeldadexServerComponent.Traceverbose)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "'{0}' PersonnelClearancePair object added to the Cache", pair.PersonnelID));
                        }
                    }

                    // retry the FETCH the entire mapping again.
                    if (Utilities.ManageCache.PcpairMapping != null)
                    {
                        try
                        {
                            // If the mapping is null or still lacks the person after the writes,
                            // the list stays empty. The join below then yields an empty array
                            // rather than null, provided the elevator has rows.
                            SlimLock.EnterReadLock();

                            // fetch the mapping from the cache.
                            if (Utilities.ManageCache.PcpairMapping.ContainsKey((int)personID))
                            {
                                personnelClearancePairing = Utilities.ManageCache.PcpairMapping[(int)personID];
                            }
                        }
                        finally
                        {
                            SlimLock.ExitReadLock();
                        }
                    }
                }

                //fetch all the clearanceLandingMatrix objects for the ES device.
                CoreDSO[] clearanceLandingMatrixObjects = FindClearanceLandingMatrixObjectsBasedOnESObjectID(esObjectID);
                // An elevator with no matrix rows gives null even when the person has clearances.
                // In the join, each clearance ID is matched in list order against every row whose
                // ClearanceIndex equals it. For example, IDs [3, 7] against rows A(3), B(5), C(7)
                // and D(7) give A, C, D. If 3 appeared twice in the list, A would be returned
                // twice.
                if (clearanceLandingMatrixObjects == null ||
                    clearanceLandingMatrixObjects.Count() == 0)
                {
                    return null;
                }

                // inner Join the two arrays to fetch the matching objects
                var listOfObjects = personnelClearancePairing.Join(clearanceLandingMatrixObjects,
                                                                            q => q,
                                                                            c => c["ClearanceIndex"],
                                                                            (q, c) => c);

                // convert to arry of CoreDSO
                return (listOfObjects == null) ? null : listOfObjects.ToArray();
            }
            catch (Exception ex)
            {
                // Any exception in the lookup, the database fetch or the join is logged and turned
                // into null, the same value used for "nothing found".
                string ErrorMessage = String.Format(CultureInfo.InvariantCulture, "Exception: DopClearanceLandingMatrix.FindAllClearanceLandingMatrixForPersonnel().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(ErrorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        public static CoreDSO[] FindClearanceLandingMatrixForGuid(Guid elevatorGUID)
        {
            // Matches cached rows on ElevatorGUID and returns null instead of an empty array when
            // nothing matches, so callers must check for null before indexing.
            CoreDSO[] cacheObjects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOPClearanceLandingMatrix), new string[] { "ElevatorGUID" }, new object[] { elevatorGUID });
            return ((cacheObjects != null) && (cacheObjects.Length > 0)) ? cacheObjects : null;
        }
        #endregion

    }
}
