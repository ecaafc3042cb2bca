/*
 * Connects one panel type to server change and keypad notifications and turns them into calls on
 * abstract handlers. The constructor stores the panel type and registers both callbacks only when
 * that type derives directly from IntrusionPanel. Keypad messages reach RecieveKeypadMsg only for
 * senders of the stored type or a direct subclass of it. Object changes that set
 * SynchronizationStatus to StartSynchronization run DoSyncPanel, and the outcome is written back
 * to the panel object on the server.
 */
using System;
using System.Collections.Generic;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;

namespace BRAVEBEX.Enterprise.Server.IntrusionServerComponent
{
    public abstract class PanelProcessor
    {
        private readonly Type _objectType;
      
        protected PanelProcessor(Type panelType)
        {
            _objectType = panelType;
            RegisterPanels(panelType);
        }

        private void RegisterPanels(Type panelType)
        {
            // The check is exact: a type two levels below IntrusionPanel fails it, so no callbacks
            // are registered and this processor never receives notifications.
            if (panelType.BaseType == typeof (IntrusionPanel))
            {

                // The sync status property name here must match the name checked in
                // PanelObjectChanged.
                List<string[]> list = new List<string[]> {new[] {"SynchronizationStatus"}};
                List<string[]> clientNotificationProperties = list;
              
                // Both registrations share the same property list and use the panel's full type
                // name as the type filter.
                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (ObjectChangedEventArgs),
                                                                           new[] {panelType.FullName},
                                                                           PanelObjectChanged,
                                                                           NotificationReturn.ReturnObjectParent,
                                                                           clientNotificationProperties);

                ClientServerConnection.Instance.RegisterTypeClientCallback(typeof (KeypadClientEventArg),
                                                                           new[] {panelType.FullName},
                                                                           KeypadMsg,
                                                                           NotificationReturn.ReturnObjectParent,
                                                                           clientNotificationProperties);
            }
        }

        private void KeypadMsg(object sender, EventArgs args)
        {
            // Matching is exact or one level down, so a sender from a deeper subclass of the
            // stored type is dropped.
            if (sender.GetType() == _objectType || sender.GetType().BaseType == _objectType)
            {
                RecieveKeypadMsg(args);
            }
        }

        public abstract void RecieveKeypadMsg(EventArgs arg);

        private void PanelObjectChanged(object sender, EventArgs args)
        {
            var panel = sender as IntrusionPanel;
            if (panel != null)
            {
                // Disabled panels and templates are ignored; a sender that is not an
                // IntrusionPanel skips this check, and the sync branch below also requires a
                // panel.
                if (!panel.Enabled || panel.Template)
                    return;
            }

            var objectArg = args as ObjectChangedEventArgs;
            PropertyChangedEventArgs[] propertyArgs = objectArg.ChangedProperties;
            foreach (PropertyChangedEventArgs prop in propertyArgs)
            {
                // A sync starts only when the status property changed and now reads StartSynchronization.
                if (panel != null && (prop.Property == "SynchronizationStatus" && panel.SynchronizationStatus == PanelSynchronizeStatus.StartSynchronization))
                {
                    bool success = DoSyncPanel(panel);
                    if (success)
                    {
                        // On success the status moves to Synchronizing rather than a finished
                        // state, and the sync time is stamped with local time.
                        ClientServerConnection.Instance.UpdateObject(panel.ObjectKey,
                                             new[] { "SynchronizationStatus", "LastSynchronizeTime" },
                                             new object[] { PanelSynchronizeStatus.Synchronizing, DateTime.Now });
                    }
                    else
                    {
                        // On failure only the status is written, so LastSynchronizeTime keeps its
                        // previous value.
                        ClientServerConnection.Instance.UpdateObject(panel.ObjectKey,
                                            new[] { "SynchronizationStatus" },
                                            new object[] { PanelSynchronizeStatus.SynchronizationFailed });

                    }
                }

            }
        }

        public abstract bool DoSyncPanel(IntrusionPanel panel);

    }
}
