using System;
using System.AddIn.Pipeline;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

using JALBERIO.Unified.Client.Core.Misc;
using System.AddIn;
using System.Windows.Markup;
using System.Windows.Resources;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace LanneDex.NextGen.PaneAddin
{
    /// <summary>
    /// These classes represent the commands that get displayed in the context menu, typically when right clicking
    /// on the grid or one of the nodes on the grid.
    /// 
    /// This class defines the context menu collection, it is used to create any additional items that need to be added
    /// to any context menu collections.
    /// </summary>
    public class ContextMenuCollection : ContextMenu, ISystemClient
    {
        private IAppServices _appServices = null;

        public ContextMenuCollection()
        {
        }

        /// <summary>
        /// When the pane is docked (ie not floating), and a particular tab on the home ribbon bar is selected, this method is called
        /// to create a series of context menu elements for other happenings on this ribbon bar selection, for example if this tab
        /// was selected, this method would add extra menu items for any other items on the tree
        /// </summary>
        /// <param name="appServices"></param>
        /// <param name="uniqueInstance"></param>
        /// <param name="optionalArgs"></param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;

            InstanceId = uniqueInstance;
            // The verbs come back already ordered by group; the separator logic below relies on
            // that order.
            List<AddInVerb> listOfVerb = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, "PaneAddin");

            MenuItem overridesMenuItem = null;
            // Starting at zero means a first verb in group zero gets no leading separator, while
            // any higher group number opens with one.
            int largestGroupNumber = 0;

            foreach (AddInVerb verb in listOfVerb)
            {
                // A separator is added only when the group number rises, so each new higher group
                // is divided from the one before; a lower number later adds none.
                if (verb.GroupNumber > largestGroupNumber)
                {
                    this.Items.Add(new Separator());
                    largestGroupNumber = verb.GroupNumber;
                }

                MenuItem newItem = new MenuItem();
                newItem.Header = verb.DisplayName;
                newItem.Icon = verb.Icon;
                // Each item is enabled once, when the menu is built, and is not rechecked
                // afterwards.
                newItem.IsEnabled = verb.CanExecute(appServices);
                newItem.Click += new System.Windows.RoutedEventHandler(verb.Execute);
                // The verb is kept on the item so later code can recheck or run it.
                newItem.Tag = verb;

                // Verbs with this core name are gathered under one submenu instead of the top
                // level; the match ignores case.
                if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created lazily, so it exists only when at least one such verb
                    // is present.
                    if (overridesMenuItem == null)
                    {
                        overridesMenuItem = new MenuItem();
                        overridesMenuItem.Header = ManagedResources.FindResourceString("ClientActions");
                        Image image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        overridesMenuItem.Icon = image;
                    }
                    overridesMenuItem.Items.Add(newItem);
                }
                else
                {
                    this.Items.Add(newItem);
                }


            }
            // The submenu is appended last, after every top-level item and separator.
            if (overridesMenuItem != null)
                this.Items.Add(overridesMenuItem);

        }

        // this method is called to shutdown this addin
        /// <summary>
        /// normal dispose method
        /// </summary>
        public void Shutdown()
        {
        }
        public void Startup()
        {
        }

        public string InstanceId
        {
            get;
            private set;
        }
    }
}
