/*
 * Keeps clearance-to-elevator-system mapping objects in a live cache and answers mapping questions
 * from it. CheckClearanceExits has two overloads: one needs the clearance mapped to a given
 * elevator object, the other to any. FindJalvaroClearance returns the mapping itself, and
 * FindAllJalvaroClearance lists the mapped clearance IDs for a system by querying the connection
 * directly instead of the cache. The two CheckIfPersonnelMappedToElevatorSystem overloads get the
 * person's clearances from PersonnelClearanceMap and run each through the matching
 * CheckClearanceExits until one is mapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;

#pragma warning disable 1591

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class JalvaroClearanceMap
    {
        public static void Initialize()
        {
            try
            {                
                // All clearance mappings fit in one page (page size Int32.MaxValue), so the
                // existence checks below see the full set while KeepLive keeps it current.
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject).FullName;
                filter.PageNumber = 1;
                filter.PageSize = Int32.MaxValue;
                filter.KeepLive = true;
                BaseServerComponent.LoadCache(filter);
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JalvaroClearanceObject.Initialize()." +
                    "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                // After unloading, the cache lookups below stop finding mappings.
                BaseServerComponent.UnLoadCache(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject));
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: JalvaroClearanceObject.UnInitialize()." +
                                   "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// True when a mapping exists for both the elevator object ID and the clearance ID; false
        /// on no match or on a DataServiceException.
        /// </summary>
        public static bool CheckClearanceExits(Int32 jalvaroElevatorObjectID, Int32 clearanceID)
        {
            string[] searchProps = new string[2];
            object[] searchVals = new object[2];

            searchProps[0] = "JalvaroElevatorObjectID";
            searchProps[1] = "ClearanceID";

            searchVals[0] = jalvaroElevatorObjectID;
            searchVals[1] = clearanceID;

            try
            {
                // Both properties must match together; a clearance mapped only to another elevator
                // object gives false.
                var dsos = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject), searchProps, searchVals);

                if (dsos != null && dsos.Length != 0)
                {
                    return true;
                }
                return false;
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                    "Exception: FindCallTypeObject.FindJalvaroClearanceObject().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return false;
            }
        }

        /// <summary>
        /// Same two-key match as CheckClearanceExits, but returns the first mapping object or null.
        /// </summary>
        public static BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject FindJalvaroClearance(Int32 jalvaroElevatorObjectID, Int32 clearanceID)
        {
            string[] searchProps = new string[2];
            object[] searchVals = new object[2];

            searchProps[0] = "JalvaroElevatorObjectID";
            searchProps[1] = "ClearanceID";

            searchVals[0] = jalvaroElevatorObjectID;
            searchVals[1] = clearanceID;

            try
            {
                var dsos = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject), searchProps, searchVals);

                if (dsos != null && dsos.Length != 0)
                {
                    return dsos[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject;
                }
                return null;
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: FindCallTypeObject.FindJalvaroClearanceObject().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }

        /// <summary>
        /// Collects the ClearanceID value of every mapping for an elevator object.
        /// </summary>
        public static System.Collections.Generic.List<object> FindAllJalvaroClearance(Int32 jalvaroElevatorObjectID)
        {
            try
            {
                List<object> objList = new List<object>();
                // This queries the data service through the connection with a parameterized
                // filter, so it does not depend on the cache being loaded.
                LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection dsosClearanceList = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject), "JalvaroElevatorObjectID = ?", jalvaroElevatorObjectID) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                if (dsosClearanceList != null && dsosClearanceList.Count > 0)
                {                    
                    foreach (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject item in dsosClearanceList)
                    {
                        // Values are added as read through the object's indexer, boxed as object,
                        // in the order the collection returns them.
                        objList.Add(item["ClearanceID"]);
                    }
                    // A non-empty result is returned as a list; no rows returns null, not an empty
                    // list, so callers must check for null.
                    return objList;
                }
                return null;
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: FindCallTypeObject.FindJalvaroClearanceObject().  Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
                return null;
            }
        }

        /// <summary>
        /// Checks whether a clearance of the personnel is mapped to the given elevator system
        /// </summary>
        /// <param name="esObjectId"></param>
        /// <param name="personnelID"></param>
        /// <returns> returns the name of the first mapped clearance, or null</returns>
        public static string CheckIfPersonnelMappedToElevatorSystem(int esObjectId, int personnelID)
        {
            // Stays null when the person has no clearances or none is mapped to this elevator
            // system.
            string clearanceName = null;
            // Clearance for the personnel //
            LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair[] clearances = PersonnelClearanceMap.FindAllClearanceForPersonnel(personnelID);
            if (clearances != null)
            {
                // FirstOrDefault stops at the first mapped clearance in the order returned; for
                // clearances 7 and 12 where only 12 is mapped to system 3, the name of 12 is
                // returned, after one cache lookup per pair checked.
                var mappedClearance = clearances.Where(clearancePair => JalvaroClearanceMap.CheckClearanceExits(esObjectId, clearancePair.ClearanceID)).FirstOrDefault();
                if (mappedClearance != null)
                {
                    clearanceName = mappedClearance.ClearanceName;
                }
            }
            return clearanceName;
        }


        /// <summary>
        /// Checks whether a clearance of the personnel is mapped to any elevator system
        /// </summary>
        /// <param name="personnelID"></param>
        /// <returns> returns the name of the first mapped clearance, or null</returns>
        public static string CheckIfPersonnelMappedToElevatorSystem(int personnelID)
        {
            string clearanceName = null;
            // Clearance for the personnel //
            LanneDex.NextGen.Common.SecurityObjects.PersonnelClearancePair[] clearances = PersonnelClearanceMap.FindAllClearanceForPersonnel(personnelID);
            if (clearances != null)
            {
                // Uses the single-argument check, so a clearance mapped to any elevator system
                // counts.
                var mappedClearance = clearances.Where(clearancePair => JalvaroClearanceMap.CheckClearanceExits(clearancePair.ClearanceID)).FirstOrDefault();
                if (mappedClearance != null)
                {
                    clearanceName = mappedClearance.ClearanceName;
                }
            }
            return clearanceName;
        }

        /// <summary>
        /// True when any cached mapping has this clearance ID, regardless of elevator object.
        /// </summary>
        public static bool CheckClearanceExits(Int32 clearanceID)
        {
            string[] searchProps = new string[1];
            object[] searchVals = new object[1];

            searchProps[0] = "ClearanceID";

            searchVals[0] = clearanceID;

            try
            {
                var dsos = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.JalvaroClearanceObject), searchProps, searchVals);
                if (dsos != null && dsos.Length != 0)
                {
                    return true;
                }
            }
            catch (LanneDex.CrossFire.Common.DataServiceLayer.DataServiceException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "Exception: CheckClearanceExits()." +
                    "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
            // Reached both when no mapping matches and after a logged DataServiceException.
            return false;
        }
    }
}
