/*
 * Builds a WPF context menu for a panel from the add-in verbs the framework lists, one MenuItem
 * per verb. Initialize resolves the add-in name and inserts a separator each time the verb group
 * number rises. It also gathers every DenyExecuteClientAction verb into one client-actions
 * submenu, which is appended last. Each item's click runs its verb, and its Tag keeps the verb.
 */
using IntrusionPanelAddin;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Automation;

namespace IntrusionPanelAddin
{
    public class Itv2PanelContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Kept from Initialize for the unload call in Startup.
        /// </summary>
        IAppServices appServices;
        public Itv2PanelContextMenu()
        {
        }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            this.appServices = appServices;
            // Fallback add-in name, kept unless the optional args carry a non-empty Datatype.
            string addin = "ITV2PanelAddin";
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dataType))
                {
                    addin = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }
            List<AddInVerb> verbList = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addin);
            MenuItem denyExecuteItem = null;
            // Starting at 0 means a first verb in group 0 gets no separator, while one in a higher
            // group opens the menu with a separator.
            int currentGroup = 0;
            int index = 0;
            foreach (AddInVerb verb in verbList)
            {
                // A separator is added only when the group number rises, e.g. groups 0, 0, 1, 3
                // give separators before the first 1 and before the 3; a lower or equal number
                // adds none.
                if (verb.GroupNumber > currentGroup)
                {
                    Items.Add(new Separator());
                    currentGroup = verb.GroupNumber;
                }
                // IsEnabled is evaluated once, when the menu is built, and is not refreshed later.
                MenuItem item = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };
                item.Click += verb.Execute;
                item.Tag = verb;
                // The id ends in the running index over all verbs, nested ones included, so the
                // third verb in the list gets ".2" after its verb name.
                AutomationProperties.SetAutomationId(item, string.Concat("Core.Event.DSCPanelContextMenu.", verb.CoreVerbFullName, ".", index.ToString(CultureInfo.InvariantCulture)));

                // Matched case-insensitively; such items go into the client-actions submenu
                // instead of the top level.
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created on the first matching verb, so it exists only if at
                    // least one such verb is listed.
                    if (denyExecuteItem == null)
                    {
                        denyExecuteItem = new MenuItem() { Header = ManagedResources.FindResourceString("ClientActions") };
                        denyExecuteItem.Icon = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                    }
                    denyExecuteItem.Items.Add(item);
                }
                else
                {
                    Items.Add(item);
                }

                index++;
            }

            // Added after all other items, so the client-actions submenu always sits at the
            // bottom.
            if (denyExecuteItem != null)
            {
                Items.Add(denyExecuteItem);
            }
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
            // Startup unloads this instance straight away by its id, so Initialize must have run
            // first or appServices is null.
            appServices.UnloadAddIn(InstanceId);
        }

        /// <summary>
        /// Set only by Initialize, so it is null before that runs.
        /// </summary>
        public string InstanceId
        {
            get;
            private set;
        }
    }
}
