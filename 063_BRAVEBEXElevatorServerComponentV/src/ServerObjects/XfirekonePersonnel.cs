/*
 * Keeps a local personnel cache, holding each Personnel's ObjectID and AlternateShunt, in step
 * with Personnel notifications from the client-server connection. Create and delete notifications
 * are only queued into XfireEventsProcessing.XfireEventsCollection, tagged with an event type.
 * OnPersonnelObjectCreated and OnPersonnelObjectDeleted then do the cache work for those two
 * events. Change notifications skip the queue and update the cache directly in the callback.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using System.Diagnostics;
using System.Globalization;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects
{
    public class XfirekonePersonnel
    {
        public static void Initialize()
        {
            // All three registrations filter on the Personnel type name; each uses a different
            // NotificationReturn mode.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new string[1] { typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel).FullName }, new EventHandler(PersonnelObjectCreated), NotificationReturn.DeferredWithQueuing);

            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new string[1] { typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel).FullName }, new EventHandler(PersonnelObjectChanged), NotificationReturn.DeferredWithLocking);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new string[1] { typeof(LanneDex.NextGen.Common.SecurityObjects.Personnel).FullName }, new EventHandler(PersonnelObjectDeleted), NotificationReturn.Immediate);
        }

        public static void Uninitialize()
        {
            // Pairs each event type with its handler, matching the registrations in Initialize.
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), new EventHandler(PersonnelObjectCreated));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), new EventHandler(PersonnelObjectChanged));
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), new EventHandler(PersonnelObjectDeleted));
        }
        public static void PersonnelObjectCreated(Object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received XFire Call back for New PersonnelObjectCreated");
            var isEventProcessed = false;

            // TryAdd is retried in a loop with no delay until it returns true, so the callback
            // does not return until the event is queued.
            while (!isEventProcessed)
            {
                isEventProcessed = XfireEventsProcessing.XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelCreated
                });
            }
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "XFire Call back for PersonnelObjectCreated - added to the XFireEventCallback Queue");
        }

        public static void OnPersonnelObjectCreated(Object sender, EventArgs args)
        {
            try
            {
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received Call back from the LocalXfireEvent Queue PersonnelObject -  OnPersonnelObjectCreated");
                if (sender == null)
                {
                    return;
                }
                // The sender must be a CoreDSO wrapping a Personnel; anything else is ignored.
                var senderObject = sender as CoreDSO;
                if (senderObject == null)
                {
                    return;
                }
                var personnel = senderObject.ToDataServiceObject() as Personnel;
                if (personnel == null)
                {
                    return;
                }

                // Stores only the ObjectID and AlternateShunt, replacing any entry already cached.
                ManageCache.AddorUpdatePersonnelCache(new PersonnelObject(personnel.ObjectID, personnel.AlternateShunt));
            }
            catch (Exception ex)
            {
                // Errors are only written to the trace, not to the component's error log.
                Trace.WriteLine(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception:  '{0}' occurred in the notification callback for OnPersonnelObjectCreated",
                        ex.Message));
            }
        }

        public static void PersonnelObjectChanged(Object sender, EventArgs args)
        {
            
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose,  "Received XFire Call back for PersonnelObjectChanged");

            try
            {
                if (sender == null)
                {
                    return;
                }
                // Here the sender is cast straight to Personnel, not unwrapped from a CoreDSO as
                // on create.
                var personnel = sender as Personnel;
                if (personnel == null)
                {
                    return;
                }
                var tkPersonnel = ManageCache.GetTkPersonnelObject4MCache(personnel.ObjectID);

                // Only personnel already in the cache are updated; an unknown ObjectID is ignored
                // and is not added.
                if (tkPersonnel != null)
                {
                    tkPersonnel.AlternateShunt = personnel.AlternateShunt;
                    
                    ManageCache.AddorUpdatePersonnelCache(tkPersonnel);

                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Exception:  '{0}' occurred in the notification callback for PersonnelObjectChanged",
                        ex.Message));
            }
        }

        public static void PersonnelObjectDeleted(Object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received XFire Call back for PersonnelObjectDeleted");
            var isEventProcessed = false;

            // Same retry-until-queued loop as for created events, tagged PersonnelDeleted.
            while (!isEventProcessed)
            {
                isEventProcessed = XfireEventsProcessing.XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelDeleted
                });
            }
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "XFire Call back for PersonnelObjectDeleted - added to the XFireEventCallback Queue");

           
        }
        public static void OnPersonnelObjectDeleted(Object sender, EventArgs args)
        {
            Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, "Received Call back from the LocalXfireEvent Queue PersonnelObject - OnPersonnelObjectDeleted");
            if (sender == null)
            {
                return;
            }
            // A deleted object arrives as an ObjectKey rather than a CoreDSO.
            var objectKey = sender as ObjectKey;
            if (objectKey == null)
            {
                return;
            }
            // Values must be an object array whose first element is a boxed int, the personnel
            // ObjectID; otherwise a cast throws, and this method has no try block to catch it.
            ManageCache.RemovePersonnelCache((int)((object[])objectKey.Values)[0]);
        }
    }
}
