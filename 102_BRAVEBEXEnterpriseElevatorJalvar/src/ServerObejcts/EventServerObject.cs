/*
 * Keeps XFEvent and ActionItem objects in live caches and reacts to event changes by running the
 * event's actions. Initialize loads both caches and hooks EventObjectChanged as the change
 * callback of the XFEvent cache. When a cached event's ActiveStatus changes and the event is under
 * investigation, the handler queries the ActionItems whose source is that event and passes each to
 * PerformAction. PerformAction only acts on personnel synchronization commands aimed at one
 * elevator object type, enqueueing the target ID on the elevator driver's processor.
 * ArgumentExceptions in each method are logged and swallowed.
 */
using System;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;
using LanneDex.CrossFire.Common;

#pragma warning disable 1591

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.ServerObejcts
{
    public static class EventServerObject
    {
        public static void Initialize()
        {
            try
            {
                // The custom changed callback makes every change to a cached XFEvent call
                // EventObjectChanged; KeepLive keeps the cache updated.
                CacheFilter filter = new CacheFilter();
                filter.TypeFullName = typeof(XFEvent).FullName;
                filter.customChangedCallback += EventObjectChanged;
                filter.KeepLive = true;
                BaseServerComponent.LoadCache(filter);

                // ActionItems are cached live without a callback; changes to actions alone trigger
                // nothing here.
                CacheFilter filter1 = new CacheFilter();
                filter1.TypeFullName = typeof(ActionItem).FullName;
                filter1.KeepLive = true;
                BaseServerComponent.LoadCache(filter1);
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: EventServerObject.Initialize()." +
                    "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Called with the changed cached object as sender and its property changes in args.
        /// </summary>
        static void EventObjectChanged(object sender, EventArgs args)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }
               
                LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs objectChangedEvent = args as LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs;
                // The sender must be a CoreDSO, because it is cast directly before being turned
                // into an XFEvent.
                XFEvent xfEventObject = ((LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO)sender).ToDataServiceObject() as XFEvent;
                if (objectChangedEvent != null)
                {
                    foreach (LanneDex.CrossFire.Common.Core.PropertyChangedEventArgs changedProperty in objectChangedEvent.ChangedProperties)
                    {

                        // Only ActiveStatus changes matter; an update that changes other
                        // properties alone runs no actions.
                        if (changedProperty.Property == "ActiveStatus" && xfEventObject != null) // in shown state
                        {
                            // Actions are found by source type (the XFEvent type name) and source
                            // ID (this event's ObjectID), queried through the connection rather
                            // than the cache.
                            LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection actionColl = ClientServerConnection.Instance.FindCollection(typeof(ActionItem),
                                                        "SourceType = ? AND SourceID = ?", typeof(XFEvent).FullName, xfEventObject.ObjectID) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;
                            if (actionColl != null && actionColl.Count > 0)
                            {
                                // Actions run only while the event is Under_Investigation; other
                                // states, such as the event leaving that state, do nothing.
                                if (xfEventObject.ActiveStatus == LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Under_Investigation)// its in processing state
                                {
                                    foreach (ActionItem actionItem in actionColl)
                                    {
                                        PerformAction(actionItem, xfEventObject);
                                    }
                                }
                            }
                        }
                        
                    }
                }
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: EventObjectChanged.Initialize()." +
                    "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        public static void UnInitialize()
        {
            try
            {
                ClientServerConnection.Instance.UnregisterClientCallback(typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs), new EventHandler(EventObjectChanged));
            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: EventServerObject.UnInitialize()." +
                                   "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }

        /// <summary>
        /// Runs one action for an event, re-checking the Under_Investigation state so it stays
        /// guarded even if called from elsewhere.
        /// </summary>
        static void PerformAction(ActionItem action, XFEvent xfEventObject)
        {
            try
            {
                Helper.WriteTraceLog("Call is in PerformAction");
                if (action != null)
                {
                    // The target type is matched by its full name string, so only that exact
                    // elevator object type qualifies.
                    if (action.TargetType != null && action.TargetType.FullName == "BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects.JalvaroCCUREElevatorObject")
                    {
                        // The action type is compared with the full name of
                        // PersonnelSynchronizationCommand; other action types are ignored.
                        if (action.ActionType == typeof(BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects.PersonnelSynchronizationCommand).FullName) //Personnel sync
                        {
                            if (xfEventObject != null && xfEventObject.ActiveStatus == LanneDex.CrossFire.Common.ObjectDefinitions.EventStateCode.Under_Investigation) // its in processing state
                            {
                                Helper.WriteTraceLog("Start Synchronization Request received");
                                // Enqueues a single-element array holding the target object ID for
                                // synchronization.
                                ElevatorDriver.ElevatorInterface.Processor.EnqueueOperation(new int[] { action.TargetID });
                            }
                        }
                    }
                    
                }

            }
            catch (System.ArgumentException argException)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, 
                    "Exception: EventServerObject.PerformAction()." + "Exception Details: {0}", argException.Message);
                Helper.WriteErrorLog(message);
                Helper.WriteTraceLog(message);
            }
        }
    }
}
