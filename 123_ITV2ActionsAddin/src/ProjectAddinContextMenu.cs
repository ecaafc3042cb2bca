/*
 * Builds a context menu from verbs supplied by GuiStaticLibrary. Initialize takes the add-in name
 * from the Datatype argument, falling back to ITV2ActionsAddin. It turns each verb into a menu
 * item wired to the verb's Execute, and it gathers client-action verbs into one submenu appended
 * at the end.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;

namespace ITV2ActionsAddin
{
    public class ProjectAddinContextMenu : ContextMenu, ISystemClient
    {
        #region ISystemClient
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            this.appServices = appServices;

            // Get what menu items are required from the optional arguments
            var strDirectoryAddin = "ITV2ActionsAddin";
            // A missing or empty Datatype keeps the default add-in name.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                var datatype = Utilities.GetArgValue(optionalArgs,
                    "Datatype", string.Empty);

                if (!string.IsNullOrEmpty(datatype))
                    strDirectoryAddin = GuiStaticLibrary.GetAddInFromType(datatype, appServices);
            }

            var listAddinVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, strDirectoryAddin);

            MenuItem clientActionsMenu = null;
            var prevGroupNumber = 0;
            var iCount = 0;
            // A separator goes before a verb whose GroupNumber is higher than the last one seen,
            // starting from 0. Groups 0, 0, 1 give a separator before the third item, and a list
            // that starts at group 1 opens with a separator. A lower group number adds no
            // separator.
            foreach (var verb in listAddinVerbs)
            {
                if (verb.GroupNumber > prevGroupNumber)
                {
                    Items.Add(new Separator());
                    prevGroupNumber = verb.GroupNumber;
                }
                var subMenu = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };
                subMenu.Click += verb.Execute;
                subMenu.Tag = verb;
                // iCount counts every verb, including those placed in the client-actions submenu,
                // so ids stay unique across the whole menu.
                AutomationProperties.SetAutomationId(subMenu, "Core.Event.ProjectContextMenu."
                    + verb.CoreVerbFullName + "."
                    + iCount.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Verbs named DenyExecuteClientAction, matched without regard to case, go into a
                // single submenu created on first use. That submenu is added after all other
                // items.
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActionsMenu == null)
                    {
                        clientActionsMenu = new MenuItem
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };
                        var image = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientActionsMenu.Icon = image;
                    }
                    clientActionsMenu.Items.Add(subMenu);
                }
                else
                {
                    Items.Add(subMenu);
                }
                iCount = iCount + 1;
            }
            if (clientActionsMenu != null)
            {
                Items.Add(clientActionsMenu);
            }
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Unloads this instance through appServices, so Initialize must run first to set
        /// appServices and InstanceId.
        /// </summary>
        public void Startup()
        {
            this.appServices.UnloadAddIn(this.InstanceId);
        }

        public string InstanceId { get; private set; }

        #endregion

        private IAppServices appServices;
    }
}
