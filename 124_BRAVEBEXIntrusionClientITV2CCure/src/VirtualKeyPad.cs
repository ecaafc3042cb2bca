/*
 * Context-menu executor that opens a virtual keypad for an Itv2CCurePanel. Both Execute overloads
 * resolve the component's data object keys through ClientServerConnection. They hand the first
 * panel found to VirtualKeypadCreator.ShowKeyPad. ShowOnContextMenu offers the entry only when
 * exactly one key is selected and it resolves to a panel that is online and synchronized.
 */
using System;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Core;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using CommonUtilityClasses;
using BRAVEBEX.Intrusion.Common.ITV2Objects;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    public class VirtualKeyPad : IBroadcastExecutor, IExecutor
    {
        /// <summary>
        /// Set through ClientComponent; every member that reads it checks it for null first.
        /// </summary>
        private LanneDex.CrossFire.Client.Core.IClientComponent component;
        public event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;

        public LanneDex.CrossFire.Client.Core.IClientComponent ClientComponent
        {
            get
            {
                return this.component;
            }
            set
            {
                this.component = value;
            }
        }

        public Icon DisplayIcon
        {
            get
            {
                return Properties.Resources.Panel16X16;
            }
        }

        public string DisplayName
        {
            get
            {
                return Properties.Resources.VirtualKeyPad;
            }
        }

        /// <summary>
        /// Returns true whether or not a panel was found, so the result does not tell a caller if a
        /// keypad opened.
        /// </summary>
        public object Execute(EventArgs args)
        {
            if (component != null)
            {
                Itv2CCurePanel itv2CCurePanel = null;
                foreach (object dataObjectKey in this.component.DataObjectKeys)
                {
                    // Keys are tried in order; a key that resolves to something other than an
                    // Itv2CCurePanel is skipped.
                    itv2CCurePanel = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey, false) as Itv2CCurePanel;
                    if (null != itv2CCurePanel)
                    {
                        // Only the first panel gets a keypad; later keys are not examined.
                        CommonUtilityClasses.VirtualKeypadCreator.ShowKeyPad(itv2CCurePanel);
                        return true;
                    }
                }

            }
            return true;
        }

        /// <summary>
        /// Same lookup as Execute(EventArgs), for use as an event handler, with no return value.
        /// </summary>
        public void Execute(object sender, EventArgs args)
        {
            if (component != null)
            {
                Itv2CCurePanel itv2CCurePanel = null;
                foreach (object dataObjectKey in this.component.DataObjectKeys)
                {
                    itv2CCurePanel = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey, false) as Itv2CCurePanel;
                    if (null != itv2CCurePanel)
                    {
                        CommonUtilityClasses.VirtualKeypadCreator.ShowKeyPad(itv2CCurePanel);
                        return;
                    }
                }

            }
            return;
        }

        public bool Separator
        {
            get
            {
                return true;
            }
        }

        public bool ShowOnContextMenu
        {
            get
            {
                if (component != null)
                {
                    // With two or more keys the entry is hidden even if all are panels; with zero
                    // keys the loop never runs and false is returned.
                    if (ClientComponent.DataObjectKeys.Count > 1)
                    {
                        return false;
                    }

                    Itv2CCurePanel itv2CCurePanel = null;
                    foreach (object dataObjectKey in this.component.DataObjectKeys)
                    {
                        itv2CCurePanel = ClientServerConnection.Instance.FindObject(dataObjectKey as ObjectKey, false) as Itv2CCurePanel;
                        
                        if (null != itv2CCurePanel)
                        {
                            // Example: a single key resolving to a panel that is Online but not
                            // Synchronized yields false.
                            return (itv2CCurePanel.OnlineStatus == OnlineStatusEnum.Online && itv2CCurePanel.SynchronizationStatus == PanelSynchronizeStatus.Synchronized);
                        }
                    }
                }
                return false;
            }
        }
    }
}
