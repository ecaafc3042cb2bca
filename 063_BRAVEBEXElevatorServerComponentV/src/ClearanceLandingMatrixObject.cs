/*
 * Loads every non-template VeldadexESClearanceLandingMatrix into the server cache with live
 * updates, and offers cache lookups by clearance index, object ID, elevator object ID and elevator
 * GUID. FindAllClearanceLandingMatrixForPersonnel links these to a person. It reads the person's
 * clearance IDs from ManageCache.PcpairMapping, fills that mapping from PersonnelClearanceMap on a
 * miss, then keeps the matrices whose ClearanceIndex is among those IDs. Reads of the mapping here
 * go through one static ReaderWriterLockSlim shared by all callers. Initialize must run before the
 * cache lookups find anything, and the registered created, changed and deleted handlers only
 * convert the sender.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    #region ClearanceLandingMatrixObject Class
    /// <summary>
    /// Every functional member is static, and an instance holds only the disposed flag, so
    /// disposing it releases nothing else.
    /// </summary>
    public class ClearanceLandingMatrixObject : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose, so later calls, including the finalizer's, return at once.
        /// </summary>
        private bool _isDisposed;
        private static readonly EventHandler customCreatedCallback = VeldadexCLMObjectCreated;
        private static readonly EventHandler customChangedCallback = VeldadexCLMObjectChanged;
        private static readonly EventHandler customDeletedCallback = VeldadexCLMObjectDeleted;
        /// <summary>
        /// Static, so one lock serves every thread and call. This file only ever takes it in read
        /// mode.
        /// </summary>
        private static readonly ReaderWriterLockSlim SlimLock = new ReaderWriterLockSlim();

        public static void Initialize()
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  ClearanceLandingMatrixObject.Initialize()"));
                }

                // Binding Template to false keeps template matrices out of the cache. Unlike the
                // COP cache, this filter also registers a deleted callback.
                var cacheFilter = new CacheFilter
                {
                    TypeFullName = typeof(VeldadexESClearanceLandingMatrix).FullName,
                    WhereClause = "Template=?",
                    Arguments = new object[] { false },
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true, // Always keep live this dao so that we will be updated if other machine is editing
                    customCreatedCallback = customCreatedCallback,
                    customChangedCallback = customChangedCallback,
                    customDeletedCallback = customDeletedCallback
                };

                BaseServerComponent.LoadCache(cacheFilter);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.Initialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture, "Enter:  ClearanceLandingMatrixObject.UnInitialize()"));
                }

                BaseServerComponent.UnLoadCache(typeof(VeldadexESClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Converts the sender and discards the result. Only DataServiceException is caught, so any
        /// other exception, such as a failed CoreDSO cast, goes to whatever raised the callback.
        /// </summary>
        private static void VeldadexCLMObjectCreated(object sender, EventArgs e)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture,
                            "Enter:  ClearanceLandingMatrixObject.VeldadexCLMObjectCreated()"));
                }

                if (sender != null)
                {
                    var cmo = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESClearanceLandingMatrix;
                }
            }
            catch (DataServiceException dx)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.VeldadexCLMObjectCreated().  Exception Details: {0}", dx.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Unlike the created and deleted handlers, this one writes no trace line and catches every
        /// exception type.
        /// </summary>
        private static void VeldadexCLMObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                var cmo = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESClearanceLandingMatrix;
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.VeldadexCLMObjectChanged.Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Same shape as the created handler: it only converts, and only DataServiceException is
        /// caught.
        /// </summary>
        private static void VeldadexCLMObjectDeleted(object sender, EventArgs e)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture,
                            "Enter:  ClearanceLandingMatrixObject.VeldadexCLMObjectDeleted()"));
                }

                if (sender != null)
                {
                    var cmo = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESClearanceLandingMatrix;
                }
            }
            catch (DataServiceException dx)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.VeldadexCLMObjectDeleted().  Exception Details: {0}", dx.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// GetClearanceLandingMatrixObject
        /// </summary>
        /// <param name="clearanceIndex"></param>
        /// <returns></returns>
        public static bool FindCLMClearanceInCache(int clearanceIndex)
        {
            // True when at least one cached matrix has the given ClearanceIndex. A null or empty
            // cache result gives false.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESClearanceLandingMatrix),
                new[] { "ClearanceIndex" }, new object[] { clearanceIndex });
            if (objects != null && objects.Any())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// GetClearanceLandingMatrixObject
        /// </summary>
        /// <param name="objectID"></param>
        /// <returns></returns>
        public static VeldadexESClearanceLandingMatrix FindClearanceLandingMatrixObject(int objectID)
        {
            // Converts the first cached match on ObjectID. It gives null when nothing matches or
            // the converted object is not a VeldadexESClearanceLandingMatrix.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESClearanceLandingMatrix),
                new[] { "ObjectID" }, new object[] { objectID });
            if (objects != null && objects.Length > 0)
            {
                return objects[0].ToDataServiceObject() as VeldadexESClearanceLandingMatrix;
            }
            return null;
        }

        /// <summary>
        /// GetClearanceLandingMatrixObject
        /// </summary>
        /// <param name="esObjectID"></param>
        /// <returns></returns>
        public static CoreDSO[] FindAllClearanceLandingMatrixObjects(int esObjectID)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture,
                            "Enter:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects()"));
                }
                // Returns every cached matrix of the type, whatever its elevator, straight from
                // GetObjectFromCacheByType. On error the message is logged and null is returned.
                return
                    BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESClearanceLandingMatrix));
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        public static CoreDSO[] FindClearanceLandingMatrixObjectsBasedOnESObjectID(int esObjectID)
        {
            try
            {
                if (VeldadexServerComponent.Traceverbose)
                {
                    Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                        string.Format(CultureInfo.InvariantCulture,
                            "Enter:  ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects()"));
                }
                // Filters the cache on ElevatorObjectID. FindAllClearanceLandingMatrixForPersonnel
                // relies on this to restrict matrices to one elevator system before joining.
                // Errors are logged and give null.
                return
                    BaseServerComponent.GetObjectFromCache(typeof(VeldadexESClearanceLandingMatrix), new[] { "ElevatorObjectID" },
                        new object[] { esObjectID });
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixObjects().Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        public static CoreDSO[] FindAllClearanceLandingMatrixForPersonnel(uint personID, int esObjectID)
        {
            try
            {
                // Starts as an empty list, so a null mapping or an unknown person leads to the
                // database lookup below instead of a null reference.
                var clearanceIDs = new List<int>();
                if (ManageCache.PcpairMapping != null)
                {
                    try
                    {
                        // The key check and the read happen under one read lock, which the finally
                        // releases.
                        SlimLock.EnterReadLock();
                        // The mapping is keyed by int, so the unsigned personID is cast before
                        // both the check and the read.
                        if (ManageCache.PcpairMapping.ContainsKey((int)personID))
                        {
                            clearanceIDs = ManageCache.PcpairMapping[(int)personID];
                        }
                    }
                    finally
                    {
                        SlimLock.ExitReadLock();
                    }
                }


                // A null or empty list from the cache counts as a miss, and the database is
                // consulted once.
                if (clearanceIDs == null || !clearanceIDs.Any())
                {
                    if (VeldadexServerComponent.Traceverbose)
                    {
                        Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                            string.Format(CultureInfo.InvariantCulture,
                                "personnelClearance Pair not found in cache for personID = " + personID.ToString()));
                    }

                    var personnelClearances = PersonnelClearanceMap.FindAllClearanceForPersonnel(personID);


                    // If the database has no clearances for the person, the call returns null
                    // before any matrix lookup.
                    if (personnelClearances == null || !personnelClearances.Any())
                    {
                        if (VeldadexServerComponent.Traceverbose)
                        {
                            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                                string.Format(CultureInfo.InvariantCulture,
                                    "personnelClearance Pair not found in DB for personID = " + personID.ToString()));
                        }
                        return null;
                    }

                    foreach (var personnelClearance in personnelClearances)
                    {
                        // Each pair is added to the cache so a later call for this person can be
                        // answered from it, and a trace line is written per pair.
                        ManageCache.AddorUpdatePcPairCache(personnelClearance.PersonnelID,
                            personnelClearance.ClearanceID);
                        if (VeldadexServerComponent.Traceverbose)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture,
                                "'{0}' PersonnelClearancePair object added to the Cache", personnelClearance.PersonnelID));
                        }
                    }

                    if (ManageCache.PcpairMapping != null)
                    {
                        try
                        {
                            // The mapping is read again after being filled. If the person is still
                            // absent, clearanceIDs stays empty and the join below yields an empty
                            // array.
                            SlimLock.EnterReadLock();
                            if (ManageCache.PcpairMapping.ContainsKey((int)personID))
                            {
                                clearanceIDs = ManageCache.PcpairMapping[(int)personID];
                            }
                        }
                        finally
                        {
                            SlimLock.ExitReadLock();
                        }
                    }


                }
                // Restricts matrices to the given elevator system object ID. If there are none,
                // the result is null, so a person with clearances but no matrices on that elevator
                // gets null, not an empty array.
                var clearanceLandingMatrixObjects = FindClearanceLandingMatrixObjectsBasedOnESObjectID(esObjectID);
                if (clearanceLandingMatrixObjects == null || !clearanceLandingMatrixObjects.Any())
                {
                    return null;
                }


                // An inner join from clearance IDs to each matrix's ClearanceIndex, keeping the
                // matrix, in the order of clearanceIDs. Example: IDs [3, 7] and matrices with
                // indexes 7, 3 and 9 give [matrix 3, matrix 7]. Two matrices with index 3 would
                // both appear, and an ID listed twice returns its matrices twice.
                return clearanceIDs
                    .Join(clearanceLandingMatrixObjects, q => q, c => c["ClearanceIndex"], (q, c) => c).ToArray();
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(CultureInfo.InvariantCulture,
                    "Exception: ClearanceLandingMatrixObject.FindAllClearanceLandingMatrixForPersonnel().Exception Details: {0}",
                    ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
                return null;
            }
        }

        public static CoreDSO[] FindClearanceLandingMatrixForGuid(Guid elevatorGUID)
        {
            // Matches ElevatorGUID in the cache and returns all matches unconverted, or null when
            // there are none.
            var objects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESClearanceLandingMatrix), new[] { "ElevatorGUID" }, new object[] { elevatorGUID });

            if (objects != null && objects.Length > 0)
            {
                return objects;
            }

            return null;
        }

        /// <summary>
        /// Runs the shared Dispose(bool) path, then stops the finalizer from running it again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both the explicit call and the finalizer only set the flag, once.
        /// </summary>
        protected virtual void Dispose(bool disposedStatus)
        {
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
        }
        /// <summary>
        /// Calls Dispose(false). It does not run once Dispose() has suppressed finalization.
        /// </summary>
        ~ClearanceLandingMatrixObject()
        {
            Dispose(false);
        }
    }
    #endregion
}
