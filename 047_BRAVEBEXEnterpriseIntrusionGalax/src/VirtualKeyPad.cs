/*
 * VirtualKeyPad is a client command that opens a virtual keypad for a selected Galaxy panel. Both
 * Execute overloads walk the component's selected object keys, look each up through
 * ClientServerConnection, and hand the first GalaxyCCurePanel found, as its OptimizedObject cast
 * to CoreDSO, to VirtualKeypadCreator.ShowKeyPad. ShowOnContextMenu checks the same selection,
 * plus the panel's channel and synchronization status, to decide whether the command is offered.
 * The component must be assigned first; while it is null, nothing is shown and the menu entry
 * stays hidden.
 */
using System;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using CommonUtilityClasses;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class VirtualKeyPad : IBroadcastExecutor
    {
        #region IExecutor Members
        /// <summary>
        /// Selection source shared by every member; each one treats null as an empty selection.
        /// </summary>
        IClientComponent component = null;

        [System.ComponentModel.Browsable(false)]
        public IClientComponent ClientComponent
        {
            get { return component; }
            set { component = value; }
        }

        public Icon DisplayIcon
        {
            get { return null; }
        }

        public string DisplayName
        {
            get { return Properties.Resources.VirtualKeyPad; }
        }

        /// <summary>
        /// Returns true both when a keypad was opened and when no key resolved to a panel or the
        /// component is null; false only after an exception has been caught and traced.
        /// </summary>
        public object Execute(EventArgs args)
        {
            try
            {
                if (component != null)
                {
                    GalaxyCCurePanel panel = null;
                    List<int> groups = new List<int>();

                    foreach (object key in component.DataObjectKeys)
                    {
                        panel = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as GalaxyCCurePanel;

                        if (panel != null)
                        {
                            // Only the first key that resolves to a panel opens a keypad, and the
                            // method returns at once, so any later keys are never looked up.
                            VirtualKeypadCreator.ShowKeyPad("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel", (CoreDSO)panel.OptimizedObject, action);
                            return true;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
            return false;
        }

        /// <summary>
        /// Event-handler form of the same lookup; exceptions are written to trace and swallowed
        /// instead of reaching the caller.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            try
            {
                if (component != null)
                {
                    GalaxyCCurePanel panel = null;
                    List<int> groups = new List<int>();

                    foreach (object key in component.DataObjectKeys)
                    {
                        panel = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as GalaxyCCurePanel;

                        if (panel != null)
                        {
                            VirtualKeypadCreator.ShowKeyPad("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel", (CoreDSO)panel.OptimizedObject, action);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
        }

        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        /// <summary>
        /// Callback passed to ShowKeyPad; it receives an object ID and does nothing with it.
        /// </summary>
        void action(int objectID)
        {

        }
        #endregion
        #region INavigationComponent members

        public bool Separator
        {
            get { return true; }
        }

        public bool ShowOnContextMenu
        {
            get
            {
                if (component != null)
                {
                    // Hiding the entry for multiple selection means at most one key reaches the
                    // loop below.
                    if (ClientComponent.DataObjectKeys.Count > 1)
                    {
                        return false;
                    }

                    GalaxyCCurePanel panel = null;
                    List<int> groups = new List<int>();

                    foreach (object key in component.DataObjectKeys)
                    {
                        panel = ClientServerConnection.Instance.FindObject(key as ObjectKey, false) as GalaxyCCurePanel;

                        if (panel != null)
                        {
                            // Shown only when the command channel is Online and synchronization
                            // has neither failed nor is Invalid; for example, an online panel
                            // whose status is Invalid stays hidden.
                            return
                                (panel.CommandChannelStatus == ChannelStatusEnum.Online) &&
                                (panel.SynchronizationStatus != PanelSynchronizeStatus.SynchronizationFailed) &&
                                (panel.SynchronizationStatus != PanelSynchronizeStatus.Invalid);
                        }
                    }
                }
                // Reached for a null component, an empty selection, or a single key that is not a
                // panel.
                return false;
            }
        }


        #endregion
    }
}
