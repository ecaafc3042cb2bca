/*
 * Keeps a live cache of non-template default landing matrix records and, when one changes or is
 * deleted, pushes fresh configuration to the ES instance of each affected kiosk. Initialize
 * registers a cache filter that carries the change and delete callbacks, and UnInitialize drops
 * the cache for that type. The change handler gathers kiosks linked to the matrix directly and
 * through schedule maps, removes duplicates by ObjectID and sends configuration once per kiosk
 * index. The Find methods read the same cache and return null when nothing matches. Every method
 * catches its exceptions and logs them to the error handler and trace instead of rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    /// <summary>
    /// Stateless apart from the two static callback fields; all members are static and work against
    /// the shared server cache.
    /// </summary>
    public class DefaultLandingMatrixObject
    {
        /// <summary>
        /// Custom callback
        /// </summary>
        private static EventHandler customDeletedCallback = new EventHandler(DefaultLandingMatrixObjectDeleted);
        /// <summary>
        /// Static field initializers run before any static method executes, so both delegates are
        /// already set when Initialize copies them into the filter.
        /// </summary>
        private static EventHandler customChangedCallback = new EventHandler(DefaultLandingMatrixObjectChanged);

        public static void Initialize()
        {
            try
            {
                //Populate the DefaultLandingMatrixObjects
                CacheFilter defaultLandingMatrixObjectsCacheFilter = new CacheFilter();
                defaultLandingMatrixObjectsCacheFilter.TypeFullName = typeof(BelreRenESDefaultLandingMatrix).FullName;
                // The parameter placeholder is bound to the false argument below, so template
                // matrices are left out of this cache.
                defaultLandingMatrixObjectsCacheFilter.WhereClause = "Template=?";
                defaultLandingMatrixObjectsCacheFilter.Arguments = new object[] { false };
                defaultLandingMatrixObjectsCacheFilter.PageNumber = 1;
                // Page 1 with int.MaxValue as the page size loads every matching record in a
                // single page.
                defaultLandingMatrixObjectsCacheFilter.PageSize = int.MaxValue;
                defaultLandingMatrixObjectsCacheFilter.KeepLive = true;
                defaultLandingMatrixObjectsCacheFilter.customChangedCallback = customChangedCallback;
                defaultLandingMatrixObjectsCacheFilter.customDeletedCallback = customDeletedCallback;

                // The Find methods below query this same cache by type.
                BaseServerComponent.LoadCache(defaultLandingMatrixObjectsCacheFilter);

            }
            catch (Exception ex)
            {
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.Initialize().  Exception Details: {0}", ex.Message);
                // The exception is logged and swallowed, so the caller cannot tell that the cache
                // failed to load.
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // After this, the Find methods query a type whose cache has been removed.
                BaseServerComponent.UnLoadCache(typeof(BelreRenESDefaultLandingMatrix));
            }
            catch (Exception ex)
            {
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.UnInitialize().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
            }
        }


        static private void DefaultLandingMatrixObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                // A null sender or null arguments are ignored without any configuration being
                // sent.
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                
                // The as-conversion yields null for any other data service type, and that case
                // returns below.
                BelreRenESDefaultLandingMatrix defaultLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as BelreRenESDefaultLandingMatrix;
                if (defaultLandingMatrix == null)
                {
                    return;
                }

                ObjectChangedEventArgs args = eventArgs as ObjectChangedEventArgs;
                // Only non-template matrices cause kiosks to be reconfigured.
                if (!defaultLandingMatrix.Template)
                {
                    foreach (PropertyChangedEventArgs changedArgs in args.ChangedProperties)
                    {
                        // Only a change to LandingMatrixValues triggers resends; if that name
                        // appears twice in ChangedProperties, the whole send pass runs twice.
                        if (changedArgs.Property == "LandingMatrixValues")
                        {
                            // These are kiosks that reference this matrix directly; a null or
                            // empty result leaves the list empty.
                            CoreDSO[] kiosks = KioskObject.FindAllKioskObjects(defaultLandingMatrix.ObjectID);
                            List<CoreDSO> kioskList = new List<CoreDSO>();
                            if (kiosks != null && kiosks.Count() > 0)
                            {
                                kioskList = kiosks.ToList();
                            }

                            // Schedule maps that point at this matrix each name a KioskObjectID,
                            // which adds more kiosks to the same list.
                            CoreDSO[] schedulesLandingMatrices = ServerObjects.SchedulesLandingMatrix.FindLandingMatrixByLandingMatrixID(defaultLandingMatrix.ObjectID);
                            if (schedulesLandingMatrices != null && schedulesLandingMatrices.Count() > 0)
                            {
                                foreach (CoreDSO scheduleLandingMatrix in schedulesLandingMatrices)
                                {
                                    CoreDSO[] scheduleKiosks = KioskObject.FindAllKioskObjectByKioskObjectId(((LandingMatrixScheduleMap)(scheduleLandingMatrix.ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap)).KioskObjectID);
                                    foreach (CoreDSO kiosk in scheduleKiosks)
                                    {
                                        kioskList.Add(kiosk);
                                    }
                                }
                            }

                            // Distinct on ObjectID sends one configuration per kiosk. For example,
                            // kiosk 7 found directly and through two schedules appears three times
                            // in kioskList but is sent once.
                            foreach (int kioskDataServiceObjectId in kioskList.Select(i => ((CoreEdgeDevice)(i.ToDataServiceObject() as BelreRenESKiosk)).ObjectID).Distinct() )
                            {
                                // The kiosk is fetched again by ID, and a kiosk that is no longer
                                // found is skipped.
                                BelreRenESKiosk kiosk = KioskObject.FindKioskObject(kioskDataServiceObjectId);
                                if (kiosk != null)
                                {
                                    // The ES group number is the fourth byte of
                                    // BitConverter.GetBytes. On a little-endian machine a
                                    // KioskIndex of 0x05000012 gives the bytes 12 00 00 05, so
                                    // group 5 is chosen.
                                    var esInstance = BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(((Kiosk)kiosk).KioskIndex).Skip(3).First());
                                    // The full KioskIndex, not only the group byte, identifies the
                                    // kiosk to the ES instance.
                                    esInstance.SendESConfiguration((uint)((Kiosk)kiosk).KioskIndex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop midway; kiosks already sent keep their new
                // configuration and the rest get none.
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.DefaultLandingMatrixObjectChanged.  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
            }
        }

        static private void DefaultLandingMatrixObjectDeleted(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    BelreRenESDefaultLandingMatrix defaultLandingMatrix = ((CoreDSO)sender).ToDataServiceObject() as BelreRenESDefaultLandingMatrix;
                    if (defaultLandingMatrix != null)
                    {
                        // The DefaultLandingMatrix has been deleted.  Send a new config to the kiosk as we are no longer using it.
                        BelreRenESKiosk kiosk = KioskObject.FindKioskObjectByDefaultLandingMatrixObjectID(defaultLandingMatrix.ObjectID);
                        // Only the single kiosk returned by the default-matrix lookup is
                        // reconfigured; schedule-map kiosks are not searched in this handler.
                        if (kiosk != null)
                        {
                            // Same group-byte derivation as in the change handler: the fourth byte
                            // of the index's byte representation selects the ES instance.
                            var esInstance = BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(kiosk.KioskIndex).Skip(3).First());
                            esInstance.SendESConfiguration((uint)kiosk.KioskIndex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the cache's delete notification never sees
                // an exception from here.
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.DefaultLandingMatrixObjectDeleted().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
            }
        }

        /// <summary>
        /// Returns a DefaultLandingMatrixObject transform if a DefaultLandingMatrixObject exists, otherwise null.
        /// </summary>
        /// <param name="objectID">The ObjectID of the underlying DefaultLandingMatrixObject</param>
        /// <returns></returns>
        public static BelreRenESDefaultLandingMatrix FindDefaultLandingMatrixObject(int objectID)
        {
            CoreDSO[] foundDefaultLandingMatrixObjects = null;
            // prop and val are parallel arrays forming one property filter, ObjectID equals the
            // given id.
            string[] prop = new string[1];
            string[] val = new string[1];

            try
            {
                prop[0] = "ObjectID";
                // The cache compares against text, so an objectID of 42 is passed as "42".
                val[0] = objectID.ToString();
                foundDefaultLandingMatrixObjects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESDefaultLandingMatrix), prop, val);

                if (foundDefaultLandingMatrixObjects != null && foundDefaultLandingMatrixObjects.Length > 0)
                {
                    // When several records match, only the first is returned.
                    return foundDefaultLandingMatrixObjects[0].ToDataServiceObject() as BelreRenESDefaultLandingMatrix;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.FindDefaultLandingMatrixObject().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
                // Null is returned both for no match and for a failure, so callers cannot tell the
                // two apart.
                return null;
            }
        }

        /// <summary>
        /// Returns all DefaultLandingMatrixObject transform if any DefaultLandingMatrixObject exist, otherwise null.
        /// </summary>
        /// <returns></returns>
        public static CoreDSO[] FindAllDefaultLandingMatrixObjects()
        {
            try
            {
                // Returns whatever the cache holds for this type, including null or empty when
                // nothing is loaded.
                return BaseServerComponent.GetObjectFromCacheByType(typeof(BelreRenESDefaultLandingMatrix));
            }
            catch (Exception ex)
            {
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.FindAllDefaultLandingMatrixObjects().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
                return null;
            }
        }

        /// <summary>
        /// Finds Landing Matrix which is used by the kiosk.
        /// </summary>
        /// <param name="KioskGUID">GUID of the kiosk</param>
        /// <returns>DefaultLandingMatrixObject</returns>
        public static BelreRenESDefaultLandingMatrix FindDefaultLandingMatrixForKiosk(Guid KioskGUID)
        {
            CoreDSO[] foundDefaultLandingMatrixObjects = null;
            string[] prop = new string[1];
            string[] val = new string[1];

            try
            {
                // Filters on the KioskGUID property; Guid.ToString gives the hyphenated 32-digit
                // form.
                prop[0] = "KioskGUID";
                val[0] = KioskGUID.ToString();
                foundDefaultLandingMatrixObjects = BaseServerComponent.GetObjectFromCache(typeof(BelreRenESDefaultLandingMatrix), prop, val);

                if (foundDefaultLandingMatrixObjects != null && foundDefaultLandingMatrixObjects.Length > 0)
                {
                    // Only the first match is returned if more than one matrix carries this kiosk
                    // GUID.
                    return foundDefaultLandingMatrixObjects[0].ToDataServiceObject() as BelreRenESDefaultLandingMatrix;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                string Msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.FindDefaultLandingMatrixForKiosk().  Exception Details: {0}", ex.Message);
                ElleTia._errorHandler.WriteLogEntry(Msg, System.Diagnostics.EventLogEntryType.Error);
                System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, Msg);
                // As in the other lookups, an exception yields null after logging, the same result
                // as no match.
                return null;
            }
        }

    }
}
