/*
 * Keeps the local personnel cache in line with personnel notifications from the CrossFire server.
 * Creates and deletes are wrapped as LocalXfireEvents and pushed onto
 * XfireEventsProcessing.XfireEventsCollection; OnPersonnelObjectCreated and
 * OnPersonnelObjectDeleted then apply them to ManageCache. Changes skip the queue:
 * PersonnelObjectChanged updates the cache directly on the callback thread. Initialize must run
 * before events arrive, and Uninitialize removes the same three callbacks.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    /// <summary>
    /// All members are static; the class groups the personnel callbacks and handlers.
    /// </summary>
    public class XfireTkPersonnel
    {
        /// <summary>
        /// Each of the three registrations is filtered to the Personnel type's full name and uses a
        /// different NotificationReturn mode: one for create, another for change, a third for
        /// delete.
        /// </summary>
        public static void Initialize()
        {
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectCreatedEventArgs), new[] { typeof(Personnel).FullName }, PersonnelObjectCreated,
                                    NotificationReturn.WaitForProcessingToComplete);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs), new[] { typeof(Personnel).FullName }, PersonnelObjectChanged,
                                     NotificationReturn.DoNotWaitForResult);
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectDeletedEventArgs), new[] { typeof(Personnel).FullName }, PersonnelObjectDeleted,
                                     NotificationReturn.WaitForProcessingToStart);
        }

        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectCreatedEventArgs), PersonnelObjectCreated);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectChangedEventArgs), PersonnelObjectChanged);
            ClientServerConnection.Instance.UnregisterClientCallback(typeof(ObjectDeletedEventArgs), PersonnelObjectDeleted);
        }

        /// <summary>
        /// Only queues the notification as PersonnelCreated; the cache is updated later by
        /// OnPersonnelObjectCreated.
        /// </summary>
        public static void PersonnelObjectCreated(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for New PersonnelObjectCreated");
            var addedToQueue = false;
            // Retries with no delay or limit until TryAdd accepts the item, so the callback thread
            // waits here for as long as TryAdd returns false.
            while (!addedToQueue)
            {
                addedToQueue = 
                    XfireEventsProcessing.XfireEventsCollection.TryAdd(
                        new LocalXfireEvents
                        {
                            Args = args, 
                            Sender = sender, 
                            EventType = LocalXfireEvents.XfireEventType.PersonnelCreated
                        });
            }
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for PersonnelObjectCreated - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// Converts the CoreDSO sender into a Personnel and caches a TkPersonnelObject copy of it.
        /// A sender of any other type is ignored, and any exception is swallowed without a trace.
        /// </summary>
        public static void OnPersonnelObjectCreated(object sender, EventArgs args)
        {
            try
            {
                Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue PersonnelObject -  OnPersonnelObjectCreated");
                var coreDso = sender as CoreDSO;
                if (coreDso != null)
                {
                    var objPersonnel = coreDso.ToDataServiceObject() as Personnel;
                    if (objPersonnel != null)
                    {
                        ManageCache.AddorUpdatePersonnelCache(new TkPersonnelObject(objPersonnel.ObjectID,
                                                              objPersonnel.Name, 
                                                              objPersonnel.PIN,
                                                              objPersonnel.DecodedPIN,
                                                              objPersonnel.Disabled,
                                                              objPersonnel.Noticed,
                                                              objPersonnel.AlternateShunt,
                                                              objPersonnel.ObjectKey
                            ));                    
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the server's callback thread and is not queued. A cached entry gets its fields
        /// overwritten and is written back; a person who is not cached gets no TkPersonnelObject
        /// entry.
        /// </summary>
        public static void PersonnelObjectChanged(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for PersonnelObjectChanged");
            try
            {
                var objPersonnel = sender as Personnel;
                if (objPersonnel != null)
                {
                    if (objPersonnel != null)
                    {
                        var objPersonnelCache =
                            ManageCache.GetTkPersonnelObject4MCache(objPersonnel.ObjectID);
                        if (objPersonnelCache != null)
                        {
                            objPersonnelCache.Name = objPersonnel.Name;
                            objPersonnelCache.DecodedPIN = objPersonnel.DecodedPIN;
                            objPersonnelCache.PIN = objPersonnel.PIN;
                            objPersonnelCache.Noticed = objPersonnel.Noticed;
                            objPersonnelCache.Disabled = objPersonnel.Disabled;
                            objPersonnelCache.AlternateShunt = objPersonnel.AlternateShunt;
                            ManageCache.AddorUpdatePersonnelCache(objPersonnelCache);
                        }
                    }
                    // The Personnel object is stored in the DSO cache on every change, whether or
                    // not a TkPersonnelObject entry existed.
                    ManageCache.AddorUpdatePersonnelDsoCache(objPersonnel);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception:  '{0}' occurred in the notification callback for PersonnelObjectChanged", ex.Message));
            }
        }
        
        /// <summary>
        /// Queues the notification as PersonnelDeleted, using the same retry loop as
        /// PersonnelObjectCreated.
        /// </summary>
        public static void PersonnelObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received XFire Call back for PersonnelObjectDeleted");
            var addedToQueue = false;
            while (!addedToQueue)
            {
                addedToQueue = XfireEventsProcessing.XfireEventsCollection.TryAdd(new LocalXfireEvents
                                                                                      {
                                                                                          Args = args,
                                                                                          Sender = sender,
                                                                                          EventType = LocalXfireEvents.XfireEventType.PersonnelDeleted
                                                                                      });
            }
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "XFire Call back for PersonnelObjectDeleted - added to the XFireEventCallback Queue");
        }

        /// <summary>
        /// Expects the sender to be an ObjectKey, unlike the create handler, which expects a
        /// CoreDSO.
        /// </summary>
        public static void OnPersonnelObjectDeleted(object sender, EventArgs args)
        {
            Trace.WriteLineIf(ElleTia.TRACEVERBOSE, "Received Call back from the LocalXfireEvent Queue PersonnelObject - OnPersonnelObjectDeleted");
            // Treats the first element of the key's Values array as the integer personnel ID to
            // remove. This method has no try/catch, so a sender of another shape throws out of it.
            ManageCache.RemovePersonnelCache((int)((object[])((ObjectKey)sender).Values)[0]);
        }

    }

    
}
