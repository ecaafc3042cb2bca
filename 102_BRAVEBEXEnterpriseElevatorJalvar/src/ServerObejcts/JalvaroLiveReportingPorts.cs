/*
 * Keeps a live cache of live-reporting port map records and keeps each owning cached
 * ElevatorSystem in step with it. When a record is created, the system's port list is re-read and
 * a new CommunicationManagerLiveReporting for that port is initialized and added to the system's
 * collection. When a record is deleted, the manager for that port is found, uninitialized, removed
 * from the collection and disposed. Lookups by elevator and port read the cache, while the full
 * port list is read from the data service. SetLiveReportingStatus writes a status only when it
 * changes.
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


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public class JalvaroLiveReportingPorts
    {
        public static void Initialize()
        {
            try
            {
                CacheFilter _filter = new CacheFilter();
                _filter.TypeFullName = typeof(JalvaroLiveReportingMapObject).FullName;
                _filter.PageNumber = 1;
                // Page 1 with a page size of Int32.MaxValue loads every record in one page.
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
                        "Exception: JalvaroClearanceObject.Initialize().Exception Details: {0}",
                        ae.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);
            }

        }

        /// <summary>
        /// These delegates are set by static initialization before Initialize can pass them to the
        /// filter.
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = LiveReportingPortsCreated;
        private static readonly EventHandler CustomDeletedCallback = LiveReportingPortsDeleted;
        
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(JalvaroLiveReportingMapObject));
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

        public static List<int> FindAllJalvaroLiveReportingPorts(int jalvaroElevatorObjectID)
        {
            try
            {
                var jalvaroLiveReportingMap = new List<int>();
                // Reads from the data service, not the cache, binding the elevator id to the ?
                // placeholder. Each record's LiveReportingPort is cast to int.
                DataServiceCollection jalvaroLiveReportingPorts = ClientServerConnection.Instance.FindCollection(
                    typeof(JalvaroLiveReportingMapObject),
                    "ElevatorObjectID = ?",
                    new object[] { jalvaroElevatorObjectID }) as DataServiceCollection;
                
                // No matching record and a failed query both give null, never an empty list.
                if (jalvaroLiveReportingPorts != null && jalvaroLiveReportingPorts.Count > 0)
                {
                    foreach (DataServiceObject dsObject in jalvaroLiveReportingPorts)
                    {
                        jalvaroLiveReportingMap.Add((int)(dsObject["LiveReportingPort"]));
                    }

                    return jalvaroLiveReportingMap;
                }

                return null;
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: FindAllJalvaroLiveReportingPorts.  Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }
        }


        public static JalvaroLiveReportingMapObject FindJalvaroLiveReportingMapPort(int jalvaroElevatorObjectID, int port)
        {
            try
            {
                // Both columns must match, and only the first cached match is turned into a map
                // object. For example, elevator 7 and port 5 give that pair's record, or null.
                CoreDSO[] liveReportingPortMap = BaseServerComponent.GetObjectFromCache(
                    typeof(JalvaroLiveReportingMapObject),
                new[] { "ElevatorObjectID", "LiveReportingPort" },
                new object[] { jalvaroElevatorObjectID, port });

                return liveReportingPortMap == null || liveReportingPortMap.Length == 0
                    ? null
                    : liveReportingPortMap[0].ToDataServiceObject() as JalvaroLiveReportingMapObject;
                
            }
            catch (DataServiceException de)
            {
                String sMessage =
                    String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: FindJalvaroLiveReportingMapPort.  Exception Details: {0}",
                        de.Message);
                Helper.WriteErrorLog(sMessage);
                Helper.WriteTraceLog(sMessage);

                return null;
            }
        }

        public static void SetLiveReportingStatus(
            int jalvaroElevatorObjectID,
            int port,
            LiveReportingStatusEnum status)
        {
            JalvaroLiveReportingMapObject jalvaroLiveReportingMap = FindJalvaroLiveReportingMapPort(
                jalvaroElevatorObjectID,
                port);

            // Nothing is written when the record is missing from the cache or when it already
            // holds the requested status.
            if (jalvaroLiveReportingMap == null ||
                jalvaroLiveReportingMap.LiveReportingPortStatus == status)
            {
                return;
            }

            ClientServerConnection.Instance.UpdateObject(
                jalvaroLiveReportingMap.ObjectKey,
                new[] { "LiveReportingPortStatus" },
                new object[] { status });
        }

        /// <summary>
        /// The sender is the new cached record. Only an elevator system found in the cache is
        /// updated.
        /// </summary>
        private static void LiveReportingPortsCreated(object sender, EventArgs e)
        {
            JalvaroLiveReportingMapObject jalvaroLiveReportingPorts = ((CoreDSO)sender).ToDataServiceObject() 
                as JalvaroLiveReportingMapObject;

            ElevatorSystem elevatorSystemInCache = ElevatorSystem.GetEsbyObjectId(jalvaroLiveReportingPorts.ElevatorObjectID);

            if (elevatorSystemInCache != null)
            {
                // The whole list is replaced with a fresh read, so it includes the port just
                // created.
                elevatorSystemInCache.LiveReportingPort = FindAllJalvaroLiveReportingPorts(elevatorSystemInCache.ObjectID);

                var communicationManagerLiveReporting = new CommunicationManagerLiveReporting();
                // The manager is initialized for this record's port before it is stored, so every
                // manager in the collection has already been set up.
                communicationManagerLiveReporting.Initailize(elevatorSystemInCache, jalvaroLiveReportingPorts.LiveReportingPort);

                // The collection is created on the first live-reporting port added to a system.
                if (elevatorSystemInCache.CommunicationManagerLiveReportingCol != null)
                {
                    elevatorSystemInCache.CommunicationManagerLiveReportingCol.Add(communicationManagerLiveReporting);
                }
                else
                {
                    elevatorSystemInCache.CommunicationManagerLiveReportingCol = new List<CommunicationManagerLiveReporting>();
                    elevatorSystemInCache.CommunicationManagerLiveReportingCol.Add(communicationManagerLiveReporting);
                }
            }
            
        }

        private static void LiveReportingPortsDeleted(object sender, EventArgs e)
        {
            JalvaroLiveReportingMapObject jalvaroLiveReportingPorts = ((CoreDSO)sender).ToDataServiceObject()
                as JalvaroLiveReportingMapObject;

            ElevatorSystem elevatorSystemInCache = ElevatorSystem.GetEsbyObjectId(jalvaroLiveReportingPorts.ElevatorObjectID);

            // Without a cached system or a manager collection, there is no manager to stop.
            if (elevatorSystemInCache != null && elevatorSystemInCache.CommunicationManagerLiveReportingCol != null)
            {
                // Find returns the first manager whose PortNumber matches the deleted record's
                // port.
                CommunicationManagerLiveReporting lrPort = elevatorSystemInCache.CommunicationManagerLiveReportingCol
                        .Find(cmlr => cmlr.PortNumber == jalvaroLiveReportingPorts.LiveReportingPort);

                if (lrPort != null)
                {
                    lrPort.UnInitailize();
                    // Every manager with that port number is removed. For example, if two managers
                    // use port 5, both leave the collection, but only the first one found is
                    // uninitialized and disposed.
                    elevatorSystemInCache.CommunicationManagerLiveReportingCol.RemoveAll(
                        lrManager => lrPort.PortNumber == lrManager.PortNumber
                        );
                    // The manager is disposed after it leaves the collection, so the system never
                    // holds a disposed manager.
                    lrPort.Dispose();
                }

            }

        }

    }
}
