using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.LogMessageFormats;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects;
using BRAVEBEX.Enterprise.Elevator.Common;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// managed the heart beat config records and initialize the cache and stores it then change/create and delete
    /// </summary>
    public class OTISICDheartbeatConfigObject
    {
        /// <summary>
        /// delegate for HeartBeatConfig Object chnage for CheckChnages
        /// </summary>
        private static readonly EventHandler CustomChangedCallback = ConfigChanged;

        /// <summary>
        /// delegate for HeartBeatConfig Object chnage for Craetion Object
        /// </summary>
        private static readonly EventHandler CustomCreatedCallback = ConfigCreated;

        /// <summary>
        /// delegate for HeartBeatConfig Object chnage for Deletion Object
        /// </summary>
        private static readonly EventHandler CustomDeletedCalback = ConfigDeleted;
        /// <summary>
        /// Initialize heart beat config object cache
        /// </summary>
        public void Initialize()
        {
            // Loading the cache registers the three handlers, so later changes, creations and
            // deletions reach this class without polling. The page size of int.MaxValue pulls
            // every record into one page.
            try
            {
                // initialize heart beat config infoobject cache
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(OTISICDHeartBeatConfigObject).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                    customChangedCallback = CustomChangedCallback,
                    customCreatedCallback = CustomCreatedCallback,
                    customDeletedCallback = CustomDeletedCalback
                });

            }
            catch (Exception ex)
            {
                // Failures are logged and not thrown, so the driver keeps running without
                // heartbeat change notifications.
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDheartbeatConfigObject.Initialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// UnInitialize heart beat config object cache
        /// </summary>
        public void UnInitialize()
        {
            // Unloading the cache also stops the callbacks registered in Initialize.
            try
            {
                // cleanup cache
                BaseServerComponent.UnLoadCache(typeof(OTISICDHeartBeatConfigObject));
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDheartbeatConfigObject.UnInitialize()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
            }
        }
        #region Event
        /// <summary>
        /// Event handler when the heart beat config record is change and apply it to the communication with the elevator
        /// </summary>
        /// <param name="sender">heart beat config object</param>
        /// <param name="e">Event</param>
        private static void ConfigChanged(object sender, EventArgs e)
        {
            try
            {
                // A null sender is ignored, so a null notification never changes communication.
                if (sender != null)
                {
                    // The cast to CoreDSO throws for any other sender type. The catch below logs
                    // it and leaves communication as it was.
                    var configRec = ((CoreDSO)sender).ToDataServiceObject() as OTISICDHeartBeatConfigObject;
                    if (configRec != null)
                    {
                        var objChanged = e as ObjectChangedEventArgs;
                        if (objChanged != null)
                        {
                            // Gets set of properties changed.

                            foreach (PropertyChangedEventArgs prop in objChanged.ChangedProperties)
                            {
                                // Each of these four properties shapes the heartbeat, so any one
                                // of them forces a full restart. The check runs once per changed
                                // property, so a save that changes two of them stops and restarts
                                // communication twice.
                                if (prop.Property == "MajorICDVersion" || prop.Property == "HeartBeatType" || prop.Property == "MinorICDVersion" || prop.Property == "Encryption")
                                {
                                    // Set the properties from the new record. that will define the HEARTBEAT  footer
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.IcdVersion = configRec.MajorICDVersion;
                                    // The same major version is kept both here and on the
                                    // communication manager so that the two never disagree after a
                                    // change.
                                    ElevatorDriver.ElevatorInterface.IcdVersion = configRec.MajorICDVersion;
                                    // The minor version is narrowed to a byte, so values above 255
                                    // keep only their low eight bits; for example, 257 becomes 1.
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.MinorVersion = (byte)configRec.MinorICDVersion;
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.HeartbeatType = configRec.HeartBeatType;
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.Encryption = configRec.Encryption;
                                    // stop the communication.
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.UnInitializeCommunication();

                                    //find each and every elevator objects.

                                    foreach (var kioskObject in ElevatorSystemObject.FindAllElevatorObjectInCache())
                                    {
                                        //Enterprise object
                                        var elementObject = kioskObject.ToDataServiceObject() as OTISES;
                                        // Records in the elevator cache that are not OTISES are
                                        // skipped and keep their current status.
                                        if (elementObject != null)
                                        {
                                            // set kiosk status down in each client.
                                            KioskObject.UpdateKioskStatus(elementObject, CommunicationStateEnum.NotConnected);
                                            // Each kiosk and both the primary and backup links are
                                            // marked NotConnected while communication is down.
                                            // Status should only come back once the restarted link
                                            // reports it again.
                                            ElevatorSystemObject.SetOnlineStatus(elementObject, CommunicationStateEnum.NotConnected, ElevatorSystemObject.ElevatorServerType.Primary);
                                            ElevatorSystemObject.SetOnlineStatus(elementObject, CommunicationStateEnum.NotConnected, ElevatorSystemObject.ElevatorServerType.Backup);
                                        }
                                    }
                                    // restart communication  infrastructure
                                    ElevatorDriver.ElevatorInterface.CommunicationManager.InitializeCommunication();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDheartbeatConfigObject.ConfigChanged()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorDetail);
            }
        }
        /// <summary>
        /// when a heart beat config object is added in cache then this event handler applies it and starts communication
        /// This event handler is called when a heart beat config object is added in cache.
        /// </summary>
        /// <param name="sender">heart beat config object</param>
        /// <param name="e">Event</param>
        private static void ConfigCreated(object sender, EventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    // A created record is applied as it stands and communication is started
                    // without stopping it first.
                    var configRec = ((CoreDSO)sender).ToDataServiceObject() as OTISICDHeartBeatConfigObject;
                    if (configRec != null)
                    {
                        // Set the properties from the new record. that will define the HEARTBEAT  footer
                        ElevatorDriver.ElevatorInterface.CommunicationManager.IcdVersion = configRec.MajorICDVersion;
                        // This sets both copies of the major version, the same as the change
                        // handler does.
                        ElevatorDriver.ElevatorInterface.IcdVersion = configRec.MajorICDVersion;
                        ElevatorDriver.ElevatorInterface.CommunicationManager.MinorVersion = (byte)configRec.MinorICDVersion;
                        ElevatorDriver.ElevatorInterface.CommunicationManager.HeartbeatType = configRec.HeartBeatType;
                        ElevatorDriver.ElevatorInterface.CommunicationManager.Encryption = configRec.Encryption;
                        // start communication
                        ElevatorDriver.ElevatorInterface.CommunicationManager.InitializeCommunication();
                    }
                 
                }
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDheartbeatConfigObject.ConfigCreated()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorDetail);
            }
        }
        /// <summary>
        /// when any heart beat config object is Deleted, the communication is stopped.
        /// This event handler is called when an heart beat config is Deleted in cache.
        /// </summary>
        /// <param name="sender">heart beat config object</param>
        /// <param name="e">Event</param>
        private static void ConfigDeleted(object sender, EventArgs e)
        {
            try
            {
                // Any deletion stops communication, whatever the content of the deleted record.
                // Nothing here restarts it until a new record is created.
                if (sender != null)
                {
                    // stop communication
                    ElevatorDriver.ElevatorInterface.CommunicationManager.UnInitializeCommunication();
                }
            }
            catch (Exception ex)
            {
                string errorDetail = string.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDheartbeatConfigObject.ConfigDeleted()  Exception Details: {0}", ex.Message);
                ElevatorDriver.ErrorHandler.WriteLogEntry(errorDetail, EventLogEntryType.Error);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorDetail);
            }
        }
        #endregion
        #region Functions
        /// <summary>
        /// Find the heart beat config object from the cache.
        /// </summary>
        /// <returns></returns>
        public static OTISICDHeartBeatConfigObject FindICDHeartBeatConfigValues()
        {
            try
            {
                // Retrieve from the cache.
                var dso = BaseServerComponent.GetObjectFromCacheByType(typeof(OTISICDHeartBeatConfigObject));
                // Only the first cached record is used; any other heartbeat config records are
                // ignored. If the cache is empty or fails, the result is null.
                if (dso != null && dso.Length > 0)
                {
                    return dso[0].ToDataServiceObject() as OTISICDHeartBeatConfigObject;
                }
            }
            catch (Exception ex)
            {
                // This failure is only traced and not written to the error log.
                var errorDetail = String.Format(CultureInfo.InvariantCulture, "Exception:  OTISICDHeartBeatConfigObject.FindAllKioskObjectInCache()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, errorDetail);
            }
            return null;
        }
        #endregion
    }
}
