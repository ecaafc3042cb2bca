/*
 * Keeps the non-template default landing matrix objects in the shared server cache and pushes
 * elevator configuration to devices when one of them changes or is deleted. Initialize builds a
 * cache filter that carries this class's two static callbacks, and UnInitialize unloads the same
 * type from the cache. When a matrix's LandingMatrixValues bytes change, the changed callback
 * gathers every DOP and COP tied to the matrix. It finds them directly, through schedule maps, or
 * through connected/disconnected mapping records, then resends configuration through each device's
 * ElevatorSystem. The deleted callback updates one DOP and one COP, and the Find methods read the
 * cache, while handler failures are logged rather than propagated.
 */
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
	
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Globalization;
    using System;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Common.BaseServerComponent;
    using BRAVEBEX.Enterprise.Common.ElevatorObjects;
    using BRAVEBEX.Enterprise.Common.VeldadexObjects;
    using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
    using System.Linq;


    /// <summary>
    /// This is the  DefaultLandingMatrix Object which caches default landing matrices using the CacheFilter given in Base class
    /// </summary>
    public class DefaultLandingMatrixObject
    {
        /// <summary>
        /// Both delegates are created once when the type initializes and are reused by every call
        /// to Initialize. The cache therefore receives the same handler instances each time.
        /// </summary>
        private static EventHandler customDeletedCallback = new EventHandler(DefaultLandingMatrixObjectDeleted);
        private static EventHandler customChangedCallback = new EventHandler(DefaultLandingMatrixObjectChanged);

        /// <summary>
        /// This method is used to initlize the DefaultLandingMatrixObject
        /// </summary>
        public static void Initialize()
        {
            // Failures from building the filter or loading the cache are written to the error log
            // instead of propagating to the caller.
            try
            {
                // Tracing is emitted only when Traceverbose is true. The method name comes from
                // reflection at run time, while the type name is a literal.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(
                    CultureInfo.InvariantCulture, "Enter:  {0}.{1}()",
                    new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name }));

                //initializing the cachefilter
                CacheFilter cachefilter = new CacheFilter();
                // This is the same type that UnInitialize unloads and that the Find methods query.
                cachefilter.TypeFullName = typeof(VeldadexESDefaultLandingMatrix).FullName;
                // The single placeholder pairs with the single argument false, so only
                // non-template matrices are selected. Templates are filtered out again in the
                // changed callback.
                cachefilter.WhereClause = "Template=?";
                cachefilter.Arguments = new object[] { false };
                // Page 1 with a page size of int.MaxValue requests all matching rows in one page.
                cachefilter.PageNumber = 1;
                cachefilter.PageSize = int.MaxValue;
                cachefilter.KeepLive = true;
                // The handlers cast sender to CoreDSO, so the cache is expected to pass the
                // changed or deleted object as sender.
                cachefilter.customChangedCallback = customChangedCallback;
                cachefilter.customDeletedCallback = customDeletedCallback;

                // Now call method to cache DefaultLandingMatrixObject Object for the first time.
                BaseServerComponent.LoadCache(cachefilter);
            }
            catch (Exception ex)
            {
                // The message combines the literal class name, the reflected method name and the
                // exception text.
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "Exception: {0}.{1}().Exception Details: {2}",
                        new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message });
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Method to unload cache
        /// </summary>
        public static void UnInitialize(){
            // Unload failures are logged the same way as load failures.
            try
            {
                //Uninitializing cache	
                BaseServerComponent.UnLoadCache(typeof(VeldadexESDefaultLandingMatrix));
            }
            catch (Exception ex)
            {
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "Exception: {0}.{1}().Exception Details: {2}",
                        new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message });
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// call back fired when DefaultLandingMatrixObject change
        /// </summary>
        /// <param name="sender">object which is changed</param>
        /// <param name="eventArgs">Changed eventArgs</param>
        private static void DefaultLandingMatrixObjectChanged(object sender, EventArgs eventArgs) {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, string.Format(
                    CultureInfo.InvariantCulture, "Enter:  {0}.{1}()",
                    new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name }));

                // A missing sender or event argument ends the handler quietly, with no send.
                if (sender == null || eventArgs == null)
                {
                    return;
                }

                // A sender that is not a CoreDSO throws an InvalidCastException, which the outer
                // catch logs. A CoreDSO holding some other data type gives null and returns.
                VeldadexESDefaultLandingMatrix defaultLandingMatrixObject = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDefaultLandingMatrix;
                if (null == defaultLandingMatrixObject)
                {
                    return;
                }

                // ChangedProperties lists each property that changed in this event, with its old
                // and new values.
                ObjectChangedEventArgs args = eventArgs as ObjectChangedEventArgs;

                // Template matrices are ignored here even if one is delivered, matching the filter
                // in Initialize.
                bool isTemplate = defaultLandingMatrixObject.Template;
                if (isTemplate == true)
                {
                    return;
                }

                // Only the LandingMatrixValues entry triggers sends. If that entry appears more
                // than once, the whole send sequence runs once per entry.
                foreach (PropertyChangedEventArgs propertyargs in args.ChangedProperties)
                {
                    // If  LandingMatrixValues property is changed then notify to all Kiosk and COP which use this landing matrix
                    if (propertyargs.Property == "LandingMatrixValues")
                    {
                        // The old and new values are treated as byte arrays holding the matrix
                        // contents.
                        byte[] beforeLandingMatrixValues = (byte[])(propertyargs.OldValue);
                        byte[] afterLandingMatrixValues = (byte[])(propertyargs.NewValue);

                        // Sends happen when there was no old value, or when the contents differ
                        // byte by byte. For example, {1,2} to {1,3} differs and sends, while {1,2}
                        // to {1,2} sends nothing.
                        if (beforeLandingMatrixValues == null || beforeLandingMatrixValues.SequenceEqual(afterLandingMatrixValues) == false)
                        {
                            // try to find all kiosk from cache that is using this LandingMatrix
                            CoreDSO[] KioskObj = KioskObject.FindAllKisokForDLM(defaultLandingMatrixObject.ObjectID);
                            // kioskList collects both DOP and COP objects; the loops below
                            // separate them by type. kioskDOPCallTypeList holds
                            // connected/disconnected mapping records, which are handled on their
                            // own.
                            List<CoreDSO> kioskList = new List<CoreDSO>();
                            List<CoreDSO> kioskDOPCallTypeList = new List<CoreDSO>();
                            if (null != KioskObj && KioskObj.Any())
                            {
                                kioskList = KioskObj.ToList();
                            }

                            // COPs are appended to the same list as DOPs.
                            CoreDSO[] copObj = COPObject.FindAllCopForDLM(defaultLandingMatrixObject.ObjectID);
                            if (null != copObj && copObj.Any())
                            {
                                kioskList.AddRange(copObj);
                            }

                            // These records link a DOP to this matrix as its connected or
                            // disconnected landing matrix.
                            CoreDSO[] kioskCallTypeObject = DOPConnectedDisconnectedCallType.FindAllKisokCallTypeForDLM(defaultLandingMatrixObject.ObjectID);
                            if (null != kioskCallTypeObject && kioskCallTypeObject.Any())
                            {
                                kioskDOPCallTypeList = kioskCallTypeObject.ToList();
                            }

                            //Checking whether LandingMatrixId is linked with a LandingMatrixScheduleMap
                            CoreDSO[] LandingMatrixScheduleMapObj = FindLandingMatrixScheduleMapObjects(defaultLandingMatrixObject.ObjectID);
                            if (null != LandingMatrixScheduleMapObj && LandingMatrixScheduleMapObj.Any())
                            {
                                foreach (var coreDSOLandingMatrixScheduleMapObj in LandingMatrixScheduleMapObj)
                                {
                                    VeldadexESLandingMatrixScheduleMap veldadexLandingMatrixScheduleMapObject =
                                        coreDSOLandingMatrixScheduleMapObj.ToDataServiceObject() as
                                            VeldadexESLandingMatrixScheduleMap;
                                    // Entries that do not convert to a schedule map are skipped.
                                    if (veldadexLandingMatrixScheduleMapObject != null)
                                    {
                                        // The map's KioskObjectID is looked up both as a DOP and
                                        // as a COP. Each non-null result is added, so both can end
                                        // up in the list.
                                        CoreDSO[] landMatrixSchMapList =
                                            KioskObject.FindKioskObjectByKioskObjectId(
                                                veldadexLandingMatrixScheduleMapObject.KioskObjectID.ToString());
                                        CoreDSO[] internalKiosk =
                                            COPObject.FindCopObjectByCopObjectId(
                                                veldadexLandingMatrixScheduleMapObject.KioskObjectID.ToString());
                                        if (landMatrixSchMapList != null || internalKiosk != null)
                                        {
                                            if (kioskList != null)
                                            {
                                                if (landMatrixSchMapList != null)
                                                {
                                                    kioskList.AddRange(landMatrixSchMapList);
                                                }
                                                if (internalKiosk != null)
                                                {
                                                    kioskList.AddRange(internalKiosk);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Sends configuration to the DOPs whose connected/disconnected landing matrix is this one
                            if (null != kioskDOPCallTypeList && kioskDOPCallTypeList.Count > 0)
                            {
                                // Each record names one DOP plus its connected and disconnected
                                // matrix ids. A matrix that fills both roles for the same DOP
                                // produces two sends.
                                foreach (CoreDSO kioskCallObject in kioskDOPCallTypeList)
                                {
                                    VeldadexESDOPConnectedDisconnectedLandingMatrix dopConnDisConnLandingMatrix = kioskCallObject.ToDataServiceObject() as VeldadexESDOPConnectedDisconnectedLandingMatrix;
                                    // The DOP is resolved from the record's DOPObjectID.
                                    VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskObjectId(dopConnDisConnLandingMatrix.DOPObjectID);
                                    if (kiosk != null)
                                    {
                                        // A device whose ElevatorGUID has no ElevatorSystem in the
                                        // dictionary is skipped.
                                        ElevatorSystem ES = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                                        if (ES == null)
                                        {
                                            continue;
                                        }
                                        if (defaultLandingMatrixObject.ObjectID == dopConnDisConnLandingMatrix.ConnectedLandingMatrixID)
                                        {
                                            // When this matrix is the DOP's connected matrix, the
                                            // flag pair true,false is used.
                                            ES.SendESConfiguration(kiosk.ObjectID, true, false, Utilities.Enums.ElevatorChannelType.None, false);
                                        }

                                        if (defaultLandingMatrixObject.ObjectID == dopConnDisConnLandingMatrix.DisconnectedLandingMatrixID)
                                        {
                                            // When this matrix is the DOP's disconnected matrix,
                                            // the flag pair false,true is used.
                                            ES.SendESConfiguration(kiosk.ObjectID, false, true, Utilities.Enums.ElevatorChannelType.None, false);
                                        }
                                    }
                                }
                            }


                            // send configuration to only kiosk and cop
                            if (null != kioskList)
                            {
                                // sending Default Landing Matrix Refresh config to all MI if 
                                // kiosk is using current default Landing matrix
                                foreach (int currentKioskObjectId in kioskList.Select(i => { var kiosk = i.ToDataServiceObject() as VeldadexESDOP; return kiosk == null ? 0 : kiosk.ObjectID; }).Distinct())
                                {
                                    // Entries that are not VeldadexESDOP project to 0 and Distinct
                                    // collapses duplicates, so a DOP reached through several lists
                                    // (direct use, schedule map) is looked up and sent to once.
                                    VeldadexESDOP kiosk = KioskObject.FindKioskObjectByKioskObjectId(currentKioskObjectId);

                                    // A DOP not found in the cache is skipped.
                                    if (kiosk != null)
                                    {
                                        // The DOP's own ElevatorGUID picks the elevator system, so
                                        // devices on different systems are sent through their own
                                        // ElevatorSystem.
                                        ElevatorSystem ES = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                                        if (ES == null)
                                        {
                                            continue;
                                        }

                                        // Example: a DOP whose default disconnected matrix is this
                                        // one receives a false,true send here and then a
                                        // true,false send from the next statement. A DOP using
                                        // this matrix neither way, such as one reached only
                                        // through a schedule map, receives just the true,false
                                        // send.
                                        if (defaultLandingMatrixObject.ObjectID == kiosk.DefaultDisconnectedLandingMatrixID)
                                            ES.SendESConfiguration(kiosk.ObjectID, false, true, Utilities.Enums.ElevatorChannelType.None, false);

                                        if (defaultLandingMatrixObject.ObjectID == kiosk.DefaultLandingMatrixID)
                                            ES.SendESConfiguration(kiosk.ObjectID, true, false, Utilities.Enums.ElevatorChannelType.None, false);
                                        else
                                            ES.SendESConfiguration(kiosk.ObjectID, true, false, Utilities.Enums.ElevatorChannelType.None, false);
                                    }
                                }

                                // sending Default Landing Matrix Refresh config to all MI if 
                                // cop is using current default Landing matrix
                                foreach (int currentKioskObjectId in kioskList.Select(i => { var cop = i.ToDataServiceObject() as VeldadexESCOP; return cop == null ? 0 : cop.ObjectID; }).Distinct())
                                {
                                    // Here the list is projected to COP ids, and DOP entries map
                                    // to 0. COPs are resolved by ObjectID through COPObject
                                    // instead of the DOP lookup.
                                    VeldadexESCOP cop = COPObject.FindCopObjectByObjectID(currentKioskObjectId);
                                    if (cop != null)
                                    {
                                        // A COP whose elevator system is not in the dictionary is
                                        // skipped, as for DOPs.
                                        ElevatorSystem ES = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(cop.ElevatorGUID);
                                        if (ES == null)
                                        {
                                            continue;
                                        }

                                        // The COP path mirrors the DOP path but uses
                                        // SendESCOPConfiguration. A COP whose default disconnected
                                        // matrix is this one gets two sends; any other COP found
                                        // gets one true,false send.
                                        if (defaultLandingMatrixObject.ObjectID == cop.DefaultDisconnectedLandingMatrixID)
                                            ES.SendESCOPConfiguration(cop.ObjectID, false, true, Utilities.Enums.ElevatorChannelType.None, false);

                                        if (defaultLandingMatrixObject.ObjectID == cop.DefaultLandingMatrixID)
                                            ES.SendESCOPConfiguration(cop.ObjectID, true, false, Utilities.Enums.ElevatorChannelType.None, false);
                                        else
                                            ES.SendESCOPConfiguration(cop.ObjectID, true, false, Utilities.Enums.ElevatorChannelType.None, false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the change handling, including failures partway through the
                // sends, is logged. Sends already made before the failure are not undone.
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "Exception: {0}.{1}.Exception Details: {2}",
                        new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message });
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Call Back fired when DefaultLandingMatrixObject is deleted
        /// </summary>
        /// <param name="sender">object which is deleted</param>
        /// <param name="e">deleted eventArgs</param>
        private static void DefaultLandingMatrixObjectDeleted(object sender, EventArgs e) {
            try
            {
                // Only sender is checked; the event argument is not used by this handler.
                if (sender == null)
                {
                    return;
                }

                // A deleted object that does not convert to a default landing matrix produces no
                // sends.
                VeldadexESDefaultLandingMatrix defaultLandingMatrixObject = ((CoreDSO)sender).ToDataServiceObject() as VeldadexESDefaultLandingMatrix;
                if (defaultLandingMatrixObject != null)
                {
                    // Only the single DOP returned for this default matrix id is updated.
                    VeldadexESDOP kiosk = KioskObject.FindKioskObjectByDefaultLandingMatrixObjectID(defaultLandingMatrixObject.ObjectID);
                    if (kiosk != null)
                    {
                        ElevatorSystem ES = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kiosk.ElevatorGUID);
                        if (ES != null)
                        {
                            // The deletion path sends with both flags true, unlike the single-flag
                            // sends in the changed callback.
                            ES.SendESConfiguration(kiosk.ObjectID, true, true, Utilities.Enums.ElevatorChannelType.None, false);
                        }
                    }

                    // A single COP is located by the same default matrix id and updated the same
                    // way, independently of whether a DOP was found.
                    VeldadexESCOP kioskCOP = COPObject.FindCopObjectByDefaultLandingMatrixObjectID(defaultLandingMatrixObject.ObjectID);
                    if (kioskCOP != null)
                    {
                        ElevatorSystem ES = ElevatorSystem.GetESfromDictionaryOnElevatorGUID(kioskCOP.ElevatorGUID);

                        if (ES != null)
                        {
                            // A COP whose elevator system is missing from the dictionary gets no
                            // send, and nothing else is reported.
                            ES.SendESCOPConfiguration(kioskCOP.ObjectID, true, true, Utilities.Enums.ElevatorChannelType.None, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Deletion failures are logged the same way as other handler failures.
                string message =
                    string.Format(
                        CultureInfo.InvariantCulture, 
                        "Exception: {0}.{1}().Exception Details: {2}",
                        new object[] { "DefaultLandingMatrixObject", System.Reflection.MethodInfo.GetCurrentMethod().Name, ex.Message });
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Finds the DefaultLandingMatrixObject by Object ID
        /// </summary>
        /// <param name="objectID">Object ID of the DefaultLandingMatrixObject</param>
        /// <returns>DefaultLandingMatrixObject with the specific object id</returns>
        public static VeldadexESDefaultLandingMatrix FindDefaultLandingMatrixObject(int objectID)
        {
            // The cache is searched for objects whose ObjectID property equals objectID. Only the
            // first hit is returned.
            CoreDSO[] dlmObjects = BaseServerComponent.GetObjectFromCache(typeof(VeldadexESDefaultLandingMatrix), new[] { "ObjectID" }, new object[] { objectID });
            if (null != dlmObjects && dlmObjects.Length > 0)
            {
                // The result is null when the cached object does not convert to this type.
                return dlmObjects[0].ToDataServiceObject() as VeldadexESDefaultLandingMatrix;
            }
            return null;
        }

        /// <summary>
        /// Finds all DefaultLandingMatrixObjects in the cache
        /// </summary>
        /// <returns>All cached DefaultLandingMatrixObjects</returns>
        public static CoreDSO[] FindAllDefaultLandingMatrixObjects()
        {
            // Returns whatever the cache holds for this type, as loaded through the filter in
            // Initialize.
            return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESDefaultLandingMatrix));
        }

        /// <summary>
        /// Find defaultLandingMatrix object for kiosk
        /// </summary>
        /// <param name="KioskGUID">GUID of the kiosk</param>
        /// <returns>The first matching object as a defaultLandingMatrix, or null</returns>
        public static VeldadexESDefaultLandingMatrix FindDefaultLandingMatrixForKiosk(Guid KioskGUID)
        {
            CoreDSO[] allObjects;
            // The search runs over VeldadexES objects by KioskGUID, and the first hit is cast with
            // as, which gives null when the types do not match.
            allObjects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexES), new[] { "KioskGUID" }, new object[] { KioskGUID });
            // The result is null when no VeldadexES object carries this KioskGUID.
            if (null != allObjects && allObjects.Length > 0)
            {
                return allObjects[0].ToDataServiceObject() as VeldadexESDefaultLandingMatrix;
            }
            return null;

        }

        /// <summary>
        /// Find the LandingMatrixScheduleMap objects for the given LandingMatrix
        /// </summary>
        /// <param name="LandingMatrixtID">Object ID of the LandingMatrix</param>
        /// <returns>The matching LandingMatrixScheduleMap objects, or null</returns>
        public static CoreDSO[] FindLandingMatrixScheduleMapObjects(int LandingMatrixtID)
        {
            CoreDSO[] allObjects;
            // The search goes through ElevatorSystem's cache lookup on the LandingMatrixID
            // property. Every matching schedule map is returned, not just the first.
            allObjects = ElevatorSystem.FindAnyObjectFromCache(typeof(VeldadexESLandingMatrixScheduleMap), new[] { "LandingMatrixID" }, new object[] { LandingMatrixtID });
            if (null != allObjects && allObjects.Length > 0)
            {
                // The found array is returned as is. An empty result becomes null below, so
                // callers see null when no map exists.
                return allObjects;
            }
            return null;

        }

        /// <summary>
        /// To get all the defaultLandingMatrix object in the cache.
        /// </summary>
        /// <returns>All cached defaultLandingMatrix objects</returns>
        public static CoreDSO[] FindAllDefaultLMInCache()
        {
            // This is the same query as FindAllDefaultLandingMatrixObjects and returns the same
            // set of cached objects.
            return BaseServerComponent.GetObjectFromCacheByType(typeof(VeldadexESDefaultLandingMatrix));
        }

    }
}
