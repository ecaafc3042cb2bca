/*
 * Keeps an in-memory cache of VeldadexESDOP kiosk records and answers lookups against it.
 * Initialize loads that type into the cache through BaseServerComponent and registers the two
 * static handlers held in the fields, so that a created or changed kiosk leads to an
 * ElevatorSystem.SendESConfiguration call for that kiosk; UnInitialize drops the cache by type.
 * The finders query either that cache through ElevatorSystem.FindAnyObjectFromCache or the
 * database through ClientServerConnection. Initialize, UnInitialize and both handlers catch every
 * exception and only write it to the error log, while the finders let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Text;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    /// This class provides globally accessible kiosk object api.
    /// This class will be used by other classes.
    /// </summary>
    public class KioskObject
    {
        #region EventHandlers

        /// <summary>
        /// The kiosk created handler.
        /// </summary>                
        private static EventHandler customCreatedCallback = new EventHandler(KioskObjectCreated);
        /// <summary>
        /// The kiosk changed handler.
        /// </summary>
        private static EventHandler customChangedCallback = new EventHandler(KioskObjectChanged);

        #endregion

        /// <summary>
        /// Loads all kiosk records into the cache and attaches the created and changed handlers to
        /// it. The cache-backed finders below search the objects of this type that are loaded here.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                           string.Format(CultureInfo.InvariantCulture, "Enter:  KioskObject.Initialize()"));
                CacheFilter kioskObjectCacheFilter = new CacheFilter();
                kioskObjectCacheFilter.TypeFullName = typeof(VeldadexESDOP).FullName;
                kioskObjectCacheFilter.PageNumber = 1;
                // Page 1 with a page size of int.MaxValue asks for a single page large enough to
                // hold every kiosk record.
                kioskObjectCacheFilter.PageSize = int.MaxValue;
                kioskObjectCacheFilter.KeepLive = true;
                // The static delegate instances built in the fields are passed here, so the same
                // two handler objects serve every kiosk event.
                kioskObjectCacheFilter.customCreatedCallback = customCreatedCallback;
                kioskObjectCacheFilter.customChangedCallback = customChangedCallback;
                BaseServerComponent.LoadCache(kioskObjectCacheFilter);
            }
            catch (Exception ex)
            {
                ///this method will set last error and find matched error level.
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: KioskObject.Initialize().Exception Details: {0}", ex.Message);
                // The failure is only logged and not rethrown, so the caller cannot tell whether
                // the cache was loaded.
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(lastError, EventLogEntryType.Error);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                           string.Format(CultureInfo.InvariantCulture, "Enter:  KioskObject.UnInitialize()"));

                // Removes the cache by type alone, the same VeldadexESDOP type that Initialize
                // loaded.
                BaseServerComponent.UnLoadCache(typeof(VeldadexESDOP));
            }
            catch (Exception ex)
            {
                //this method will set last error and find matched error level.
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: KioskObject.UnInitialize().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(lastError, EventLogEntryType.Error);
            }
        }

        #region EventHandlers

        /// <summary>
        /// Sends the elevator server configuration for a newly created kiosk
        /// </summary>
        /// <param name="sender">the object raised this event</param>
        /// <param name="e">the eventrgument which contains kiosk properties</param>
        private static void KioskObjectCreated(object sender, EventArgs e)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                          string.Format(CultureInfo.InvariantCulture, "Enter:  DefaultLandingMatrixObject.DefaultLandingMatrixObjectCreated()"));

                // A null sender skips the resend silently, with no log entry.
                if (sender != null)
                {

                    // The cast to CoreDSO throws InvalidCastException for any other sender type,
                    // and the catch below logs it.
                    VeldadexESDOP kiosk = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOP;
                    if (kiosk != null)
                    {
                        // If no elevator server is registered for the kiosk's ElevatorGUID, the
                        // next call throws a NullReferenceException, and the catch below logs it.
                        ElevatorSystem elevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                        // Sends the elevator server configuration for the new kiosk's ObjectID
                        // with both flags set to true, the same pair the KioskIndex change uses
                        // below.
                        elevatorSystem.SendESConfiguration(kiosk.ObjectID, true, true, Utilities.Enums.ElevatorChannelType.None);
                    }
                }
            }
            catch (Exception dse)
            {
                ///this method will set last error and find matched error level.
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.DefaultLandingMatrixObjectCreated().  Exception Details: {0}", dse.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(lastError, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Applies the changed kiosk configuration to the elevator server
        /// </summary>
        /// <param name="sender">the object raised this event</param>
        /// <param name="eventArgs">the eventrgument which contains kiosk properties</param>
        private static void KioskObjectChanged(object sender, EventArgs eventArgs)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,
                           string.Format(CultureInfo.InvariantCulture, "Enter:  DefaultLandingMatrixObject.DefaultLandingMatrixObjectChanged()"));

                // Both a null sender and null event arguments end the handler without any log
                // entry, as does a sender that converts to something other than VeldadexESDOP.
                if (sender == null || eventArgs == null)
                {
                    return;
                }
                VeldadexESDOP kiosk = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDOP;
                if (kiosk == null)
                {
                    return;
                }
                // If the arguments are not ObjectChangedEventArgs, changedEventArgs is null and
                // the loop below throws a NullReferenceException, which the catch logs.
                ObjectChangedEventArgs changedEventArgs = ((object)eventArgs) as ObjectChangedEventArgs;
                // Each changed property is checked on its own, so one event that changes several
                // of the listed properties sends the configuration once per matching property. An
                // exception in any branch ends the loop, and the remaining properties are not
                // handled.
                foreach (PropertyChangedEventArgs pArgs in changedEventArgs.ChangedProperties)
                {
                    // A new default landing matrix resends with the flags (true, false), unlike
                    // the other branches.
                    if (pArgs.Property == "DefaultLandingMatrixID")
                    {
                        VeldadexES elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
                        int defaultLandingMatrixID = kiosk.DefaultLandingMatrixID;
                        var defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(defaultLandingMatrixID);
                        // On a little-endian machine the lowest byte comes first: a KioskIndex of
                        // 258 gives bytes 2, 1, 0, 0, so addrL is 2 and addrH is 1.
                        byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                        byte addrH = kioskBytes[1];
                        byte addrL = kioskBytes[0];
                        if (kiosk != null)
                        {
                            ElevatorSystem elevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                            elevatorSystem.SendESConfiguration(kiosk.ObjectID, true,false, Utilities.Enums.ElevatorChannelType.None);
                        }
                    }
                    else if (pArgs.Property == "KioskIndex")
                    {
                        VeldadexES elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
                        int defaultLandingMatrixID = kiosk.DefaultLandingMatrixID;
                        var defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(defaultLandingMatrixID);
                        byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                        byte addrH = kioskBytes[1];
                        byte addrL = kioskBytes[0];
                        if (kiosk != null)
                        {
                            ElevatorSystem elevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                            // A changed KioskIndex resends with both flags set to true, as for a
                            // newly created kiosk.
                            elevatorSystem.SendESConfiguration(kiosk.ObjectID, true, true, Utilities.Enums.ElevatorChannelType.None);
                        }
                    }
                    else if (pArgs.Property == "DefaultDisconnectedLandingMatrixID")
                    {
                        // Resends only when the value really changed and the new value is not
                        // zero: 0 to 5 resends, 5 to 0 and 5 to 5 do not. OldValue and NewValue
                        // must hold boxed ints, otherwise the unboxing throws an
                        // InvalidCastException, which the catch logs.
                        if ((int)pArgs.OldValue != (int)pArgs.NewValue && (int)pArgs.NewValue != 0)
                        {
                            VeldadexES elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
                            int defaultLandingMatrixID = kiosk.DefaultDisconnectedLandingMatrixID;
                            var defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(defaultLandingMatrixID);
                            byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                            byte addrH = kioskBytes[1];
                            byte addrL = kioskBytes[0];
                            if (kiosk != null)
                            {
                                ElevatorSystem elevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                                // The disconnected landing matrix and disconnect mask branches
                                // both resend with the flags (false, true).
                                elevatorSystem.SendESConfiguration(kiosk.ObjectID, false, true, Utilities.Enums.ElevatorChannelType.None);
                            }
                        }
                    }
                    else if (pArgs.Property == "DisconnectedMaskID")
                    {
                        // Only the Open and Lock states trigger a resend; other values
                        // are ignored.
                        if (((int)pArgs.NewValue == (int)DOPDisconnectLock.Open) || ((int)pArgs.NewValue == (int)DOPDisconnectLock.Lock))
                        {
                            VeldadexES elevatorSystemObject = ElevatorSystem.FindElevatorSystemByElevatorGUID(kiosk.ElevatorGUID);
                            byte[] kioskBytes = BitConverter.GetBytes(kiosk.KioskIndex);
                            byte addrH = kioskBytes[1];
                            byte addrL = kioskBytes[0];
                            
                            if (kiosk != null)
                            {
                                ElevatorSystem elevatorSystem = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                                elevatorSystem.SendESConfiguration(kiosk.ObjectID, false, true, Utilities.Enums.ElevatorChannelType.None);
                            }
                            
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //this method will set last error and find matched error level.
                string lastError = string.Format(CultureInfo.InvariantCulture, "Exception: DefaultLandingMatrixObject.DefaultLandingMatrixObjectChanged.  Exception Details: {0}", ex.Message);
                // The handler never rethrows, so one faulty kiosk change cannot stop the delivery
                // of later cache events.
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(lastError, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Finds the kiosk object based on its kiosk index.
        /// </summary>
        /// <param name="objectID">kiosk index as input.</param>
        /// <returns>the kiosk as output.</returns>
        public static VeldadexESDOP FindKioskObject(int objectID)
        {
            // Despite the parameter name, the search is on KioskIndex, not ObjectID;
            // FindKioskObjectByKioskObjectId is the ObjectID lookup.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "KioskIndex" }, new object[] { objectID });
            if (kiosk != null && kiosk.Length != 0)
            {
                // When several kiosks match, only the first element of the array is returned,
                // converted with ToDataServiceObject.
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }

        public static CoreDSO[] FindAllKioskObjects()
        {

            // Returns every cached kiosk without a filter, in the raw CoreDSO form.
            return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESDOP));
        }
        public static VeldadexESDOP FindKioskObjectByDoorID(int doorID)
        {
            // Same first-match-or-null pattern as FindKioskObject, keyed on DoorID.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "DoorID" }, new object[] { doorID });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }

        public static VeldadexESDOP FindKioskObjectByKioskID(int kioskObjectID)
        {
            // Searches the same ObjectID property as FindKioskObjectByKioskObjectId(int), so both
            // return the same kiosk.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "ObjectID" }, new object[] { kioskObjectID });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }
        public static VeldadexESDOP FindKioskObjectByKioskID(int kioskIndex, int veldadexESObjectId)
        {
            // The two placeholders are bound in order, the kiosk index first and the elevator
            // object id second. This overload reads the database directly instead of the cache, so
            // it can also find kiosks that are not loaded into the cache.
            const string whereClause = "KioskIndex = ? and ElevatorObjectID = ?";
            object[] arguments = new object[] { kioskIndex, veldadexESObjectId };
            var dsoCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOP), whereClause, arguments) as DataServiceCollection;
            if (dsoCollection != null && dsoCollection.Count > 0)
            {
                // The collection element is cast directly, without the ToDataServiceObject step
                // the cache-based finders use.
                return dsoCollection[0] as VeldadexESDOP;
            }
            else return null;
        }
        public static VeldadexESDOP FindKioskObjectByKioskGuID(Guid kioskGuID)
        {
            // Matches the kiosk's GUID property and returns the first hit, or null.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "GUID" }, new object[] { kioskGuID });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the raw CoreDSO array, not converted to VeldadexESDOP, and returns null rather
        /// than an empty array when nothing matches.
        /// </summary>
        public static CoreDSO[] FindKioskObjectByElevatorGuID(Guid ElevatorGuID)
        {
            var kiosks = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "ElevatorGUID" }, new object[] { ElevatorGuID });
            if (kiosks != null && kiosks.Length != 0)
            {
                return kiosks;
            }
            else
            {
                return null;
            }
        }

        public static VeldadexESDOP FindKioskObjectByDefaultLandingMatrixObjectID(int ObjectID)
        {
            // Returns only the first kiosk that uses this default landing matrix.
            // FindAllKioskObjects(int) returns all of them.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "DefaultLandingMatrixID" }, new object[] { ObjectID });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }

        public static VeldadexESDOP FindKioskObjectByKioskObjectId(int kioskObjectId)
        {
            // Same search as FindKioskObjectByKioskID(int), on the ObjectID property.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "ObjectID" }, new object[] { kioskObjectId });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk[0].ToDataServiceObject() as VeldadexESDOP;
            }
            else
            {
                return null;
            }
        }
        public static CoreDSO[] FindKioskObjectByKioskObjectId(string kioskObjectId)
        {
            // The id is passed to the cache search as a string value, and the matches come back
            // unconverted as CoreDSO.
            var kiosk = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "ObjectID" }, new object[] { kioskObjectId });
            if (kiosk != null && kiosk.Length != 0)
            {
                return kiosk;
            }
            else
            {
                return null;
            }
        }

        public static CoreDSO[] FindAllKioskObjects(int LandingMatrixtID)
        {
            // Checks only DefaultLandingMatrixID in the cache. FindAllKisokForDLM also checks the
            // disconnected matrix and reads from the database.
            var kiosks = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESDOP), new string[] { "DefaultLandingMatrixID" }, new object[] { LandingMatrixtID });
            if (kiosks != null && kiosks.Length != 0)
            {
                return kiosks;
            }
            else
            {
                return null;
            }
        }

        public static CoreDSO[] FindAllKisokForDLM(int LandingMatrixtID)
        {
            // The same id is bound to both placeholders, so a kiosk is included if either of its
            // matrix columns refers to it.
            string whereClause = "DefaultLandingMatrixID = ? or DefaultDisconnectedLandingMatrixID = ?";
            object[] arguments = new object[] { LandingMatrixtID, LandingMatrixtID };

            DataServiceCollection dsoCollection = ClientServerConnection.Instance.FindCollection(typeof(VeldadexESDOP), whereClause, arguments) as DataServiceCollection;
            if (dsoCollection != null)
            {

                // Each database object is wrapped in a new CoreDSO so callers get the same element
                // type as the cache finders. An empty collection yields an empty array here, not
                // null.
                List<CoreDSO> _kiosk = new List<CoreDSO>();
                foreach (DataServiceObject dsObject in dsoCollection)
                {
                    CoreDSO finalKiosk = new CoreDSO(dsObject);
                    _kiosk.Add(finalKiosk);
                }
                return _kiosk.ToArray();

            }
            else
            {
                // Null is returned only when FindCollection does not yield a
                // DataServiceCollection.
                return null;
            }
        }
        #endregion       
    }
}
