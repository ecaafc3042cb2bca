/*
 * Keeps a live cache of call-type port map records, each tying a port number to an elevator
 * system, and keeps the cached ElevatorSystem objects in step with it. Initialize loads every
 * record into the cache and registers create and delete callbacks. Those callbacks re-read the
 * system's port list from the data service, then start or stop the heartbeat for the added or
 * removed port. Lookups by elevator and port read the cache, while the full port list is read from
 * the data service. SetCallTypeStatus writes a status only when it differs from the cached one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Properties;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public class JalvaroCallTypePorts
    {
        public static void Initialize()
        {
            try
            {
                CacheFilter _filter = new CacheFilter();
                _filter.TypeFullName = typeof(JalvaroCallTypePortMapObject).FullName;
                _filter.PageNumber = 1;
                // Page 1 with a page size of Int32.MaxValue loads every record in a single page.
                _filter.PageSize = Int32.MaxValue;
                _filter.KeepLive = true;
                _filter.customCreatedCallback = CustomCreatedCallback;
                _filter.customDeletedCallback = CustomDeletedCallback;

                BaseServerComponent.LoadCache(_filter);
            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroCallTypePorts.Initialize().Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }

        }

        /// <summary>
        /// Static field initializers run before Initialize can be called, so these delegates are
        /// already set when they are handed to the filter.
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = CallTypePortsCreated;
        private static readonly EventHandler CustomDeletedCallback = CallTypePortsDeleted;
        
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(JalvaroCallTypePortMapObject));
            }
            catch (ArgumentException ae)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: JalvaroClearanceObject.UnInitialize().Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }
        }

        /// <summary>
        /// Queries the data service rather than the cache, binding the elevator id to the ?
        /// placeholder, and casts each record's CallTypePort to int.
        /// </summary>
        public static List<int> FindAllJalvaroCallTypePorts(int jalvaroElevatorObjectID)
        {
            try
            {
                var jalvaroCallTypePortMap = new List<int>();
                DataServiceCollection jalvaroCallTypePorts = ClientServerConnection.Instance.FindCollection(
                    typeof(JalvaroCallTypePortMapObject),
                    "ElevatorObjectID = ?",
                    new object[] { jalvaroElevatorObjectID }) as DataServiceCollection;
                
                // The method returns null rather than an empty list, both when no record matches
                // and when the query fails, so callers must check for null.
                if (jalvaroCallTypePorts != null && jalvaroCallTypePorts.Count > 0)
                {
                    foreach (DataServiceObject dsObject in jalvaroCallTypePorts)
                    {
                        jalvaroCallTypePortMap.Add((int)(dsObject["CallTypePort"]));
                    }

                    return jalvaroCallTypePortMap;
                }

                return null;
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: FindAllJalvaroCallTypePorts.  Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }
        }

        /// <summary>
        /// Finds the calltype port map object in the in-memory cache
        /// </summary>
        /// <param name="jalvaroElevatorObjectID"></param>
        /// <returns></returns>
        public static JalvaroCallTypePortMapObject FindJalvaroCallTypePortMapObject(int jalvaroElevatorObjectID, int port)
        {
            try
            {
                // The lookup matches both columns, and only the first match is used. For example,
                // elevator 7 and port 3 return the record for that pair, or null if it is not
                // cached.
                CoreDSO[] cLandingMatrics = BaseServerComponent.GetObjectFromCache(
                    typeof(JalvaroCallTypePortMapObject),
                    new[] { "ElevatorObjectID", "CallTypePort" },
                    new object[] { jalvaroElevatorObjectID, port });

                return cLandingMatrics == null || cLandingMatrics.Length == 0
                           ? null
                           : cLandingMatrics[0].ToDataServiceObject() as JalvaroCallTypePortMapObject;
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: FindAllJalvaroCallTypePorts.  Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }
        }

        public static void SetCallTypeStatus(
            int jalvaroElevatorObjectID,
            int port,
            CallTypeStatusEnum status)
        {
            JalvaroCallTypePortMapObject jalvaroCallTypePortMap = FindJalvaroCallTypePortMapObject(
                jalvaroElevatorObjectID,
                port);

            // A missing record writes nothing, and neither does a status equal to the cached one,
            // which avoids an update that would change nothing.
            if (jalvaroCallTypePortMap == null ||
                jalvaroCallTypePortMap.CallTypePortStatus == status)
            {
                return;
            }

            ClientServerConnection.Instance.UpdateObject(
                jalvaroCallTypePortMap.ObjectKey,
                new[] { "CallTypePortStatus" },
                new object[] { status });
        }

        /// <summary>
        /// Called with the new cached record as sender. If its elevator system is cached, the
        /// system's whole port list is replaced from the data service, then a heartbeat is started
        /// for the new port.
        /// </summary>
        private static void CallTypePortsCreated(object sender, EventArgs e)
        {
            JalvaroCallTypePortMapObject dsCallTypePort = ((CoreDSO)sender).ToDataServiceObject() 
                as JalvaroCallTypePortMapObject;

            ElevatorSystem elevatorSystemInCache = ElevatorSystem.GetEsbyObjectId(dsCallTypePort.ElevatorObjectID);

            if (elevatorSystemInCache != null)
            {
                elevatorSystemInCache.CallTypePorts = FindAllJalvaroCallTypePorts(elevatorSystemInCache.ObjectID);

                elevatorSystemInCache.InitializeHeartBeat(elevatorSystemInCache, "CallTypePort", dsCallTypePort.CallTypePort);
            }
        }

        /// <summary>
        /// Called with the deleted record as sender. If the elevator system is cached, its port
        /// list is read again from the data service, then the heartbeat for the removed port is
        /// stopped.
        /// </summary>
        private static void CallTypePortsDeleted(object sender, EventArgs e)
        {
            JalvaroCallTypePortMapObject dsCallTypePort = ((CoreDSO)sender).ToDataServiceObject()
                as JalvaroCallTypePortMapObject;

            ElevatorSystem elevatorSystemInCache = ElevatorSystem.GetEsbyObjectId(dsCallTypePort.ElevatorObjectID);

            if (elevatorSystemInCache != null)
            {
                elevatorSystemInCache.CallTypePorts = FindAllJalvaroCallTypePorts(elevatorSystemInCache.ObjectID);

                elevatorSystemInCache.UnInitializeHeartBeat(elevatorSystemInCache, "CallTypePort", dsCallTypePort.CallTypePort);
            }
        }
    }
}
