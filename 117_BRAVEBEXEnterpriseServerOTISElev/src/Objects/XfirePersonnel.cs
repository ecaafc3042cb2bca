/*
 * Keeps a local personnel cache in step with personnel notifications from the server connection.
 * Create and delete callbacks only queue a LocalXfireEvents item on XfireEventsCollection,
 * retrying until it is accepted. OnPersonnelObjectCreated and OnPersonnelObjectDeleted then do the
 * cache work when those items come back from the local queue. Change notifications are not queued:
 * PersonnelObjectChanged updates the cached OtisPersonnelObject and the personnel DSO cache
 * directly on the notification thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Diagnostics;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;
using static BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities.XfireEventsProcessing;
using System.Collections;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class XfirePersonnel
    {
        /// <summary>
        /// Each event kind is registered with its own notification mode. Created uses
        /// ImmediatelyAndWaitForCallbackCompletion, Changed uses Immediately, and Deleted uses
        /// WaitForCallbackCompletion.
        /// </summary>
        public static void Initialize()
        {
            //Register to receive Created Personnel object callbacks
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs),
               new String[] { typeof(Personnel).FullName },
               new EventHandler(PersonnelObjectCreated),
               NotificationReturn.ImmediatelyAndWaitForCallbackCompletion);

            //Register to receive Changed Personnel object callbacks
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs),
               new String[] { typeof(Personnel).FullName },
               new EventHandler(PersonnelObjectChanged),
               NotificationReturn.Immediately);

            //Register to receive Deleted Personnel object callbacks
            ClientServerConnection.Instance.RegisterTypeClientCallback(
               typeof(LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs),
               new String[] { typeof(Personnel).FullName },
               new EventHandler(PersonnelObjectDeleted),
               NotificationReturn.WaitForCallbackCompletion);
        }

        /// <summary>
        /// Passes new delegates over the same static methods used in Initialize. Delegates over the
        /// same static method compare equal to the registered ones.
        /// </summary>
        public static void Uninitialize()
        {
            ClientServerConnection.Instance.UnregisterClientCallback(
               typeof(LanneDex.CrossFire.Common.Core.ObjectCreatedEventArgs),
               new EventHandler(PersonnelObjectCreated));

            ClientServerConnection.Instance.UnregisterClientCallback(
                typeof(LanneDex.CrossFire.Common.Core.ObjectChangedEventArgs),
               new EventHandler(PersonnelObjectChanged));

            ClientServerConnection.Instance.UnregisterClientCallback(
               typeof(LanneDex.CrossFire.Common.Core.ObjectDeletedEventArgs),
               new EventHandler(PersonnelObjectDeleted));
        }


        /// <summary>
        /// Only queues a PersonnelCreated item and does no cache work on the notification thread.
        /// </summary>
        public static void PersonnelObjectCreated(Object sender, EventArgs args)
        {

            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for New PersonnelObjectCreated");
            bool result = false;

            // Retries TryAdd until it returns true, so the event is not dropped and the callback
            // blocks until the queue accepts it.
            while (!result)
            {

                result = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelCreated

                });
            }

            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "XFire Call back for PersonnelObjectCreated - added to the XFireEventCallback Queue");
        }


        /// <summary>
        /// Caches a newly created personnel. The sender is converted from a CoreDSO with
        /// ToDataServiceObject, and a sender of any other kind is ignored.
        /// </summary>
        public static void OnPersonnelObjectCreated(Object sender, EventArgs args)
        {
            try
            {
                Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received Call back from the LocalXfireEvent Queue PersonnelObject -  OnPersonnelObjectCreated");

                // This may be a CMS Personnel or a Store Server Personnel
                CoreDSO dso = sender as CoreDSO;
                if (dso != null)
                {

                    var personnel = dso.ToDataServiceObject() as Personnel;
                    if (personnel != null)
                    {
                        // Builds the cached copy with the same fields that OnCredentialCreated
                        // uses when it loads a personnel on a cache miss.
                        ManageCache.AddorUpdatePersonnelCache(new OtisPersonnelObject(
                                                                   personnel.ObjectID,
                                                                       personnel.Name,
                                                                       personnel.PIN,
                                                                       personnel.DecodedPIN,
                                                                       personnel.Disabled,
                                                                       personnel.Noticed,
                                                                       personnel.AlternateShunt,
                                                                       personnel.ObjectKey));
                    }
                }
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Handled inline rather than queued. The cached OtisPersonnelObject is updated only when
        /// it already exists, but the DSO cache below is updated for any Personnel sender.
        /// </summary>
        public static void PersonnelObjectChanged(Object sender, EventArgs args)
        {
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for PersonnelObjectChanged");
            try
            {

                LanneDex.NextGen.Common.SecurityObjects.Personnel objPersonnel = sender as LanneDex.NextGen.Common.SecurityObjects.Personnel;

                if (objPersonnel != null)
                {
                    if (objPersonnel != null)
                    {
                        // A cache miss skips the field copy, so a personnel that has never been
                        // cached is not added here.
                        OtisPersonnelObject personnel = ManageCache.GetOtisPersonnelObject4MCache(objPersonnel.ObjectID);
                        if (personnel != null)
                        {

                            personnel.Name = objPersonnel.Name;
                            personnel.DecodedPIN = objPersonnel.DecodedPIN;
                            personnel.PIN = objPersonnel.PIN;
                            personnel.Noticed = objPersonnel.Noticed;
                            personnel.Disabled = objPersonnel.Disabled;
                            personnel.AlternateShunt = objPersonnel.AlternateShunt;

                            // Re-stores the updated object so the cache reflects the new name,
                            // PINs and flags.
                            ManageCache.AddorUpdatePersonnelCache(personnel);
                        }
                    }

                    //Update the Personnel object cache the one we obtained here has passes the Personnel object. This lack the template 
                    //which is required on the store server.. So we need to refetch the personnel object which will happend
                    //to get the template anyway once we update it here.
                    ManageCache.AddorUpdatePersonnelDsoCache(objPersonnel);
                }
            }
            catch (Exception ex)
            {
                // A failure is traced, and any field updates made before it remain on the cached
                // object.
                Trace.WriteLine(String.Format(CultureInfo.InvariantCulture,
                          "Exception:  '{0}' occurred in the notification callback for PersonnelObjectChanged", ex.Message));
            }
        }


        /// <summary>
        /// XfirePersonnel.PersonnelObjectDeleted().
        /// Summary:    Persnonnel Object Deleted Notification Callback
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public static void PersonnelObjectDeleted(Object sender, EventArgs args)
        {

            // Only queues a PersonnelDeleted item for later removal.
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received XFire Call back for PersonnelObjectDeleted");
            bool result = false;

            // Retries until the queue accepts the item, so no delete is lost.
            while (!result)
            {

                result = XfireEventsCollection.TryAdd(new LocalXfireEvents
                {
                    Args = args,
                    Sender = sender,
                    EventType = LocalXfireEvents.XfireEventType.PersonnelDeleted



                });
            }
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "XFire Call back for PersonnelObjectDeleted - added to the XFireEventCallback Queue");

        }


        /// <summary>
        /// There is no try/catch here. The sender must be an ObjectKey whose Values is an object
        /// array with the int personnel id at index 0, or the cast throws to the caller. Only the
        /// personnel entry is removed; credentials and clearance pairs for that id stay cached.
        /// </summary>
        public static void OnPersonnelObjectDeleted(Object sender, EventArgs args)
        {
            Trace.WriteLineIf(Diagnostics.TraceXfireCallback, "Received Call back from the LocalXfireEvent Queue PersonnelObject - OnPersonnelObjectDeleted");
            //Dont have to remove anything due to the Foreign key constraints and
            // the tasks also being changed from the Elevator Driver in addition to the monitor server.
            ManageCache.RemovePersonnelCache((int)((object[])(((ObjectKey)sender).Values))[0]);
        }
    }

}
