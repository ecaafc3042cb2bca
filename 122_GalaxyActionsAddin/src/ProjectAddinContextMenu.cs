/*
 * Builds a context menu from the verbs listed for an add-in. Initialize resolves the add-in name,
 * fetches its verb list and turns each verb into a menu item wired to that verb's Execute. Verbs
 * named DenyExecuteClientAction are gathered into one submenu, which is appended after all other
 * items. Startup unloads the add-in by the instance id stored in Initialize.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Linq;

namespace GalaxyActionsAddin
{
    public class ProjectAddinContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;

        public ProjectAddinContextMenu()
        {
        }

        public string InstanceId { get; private set; }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;

            //try to get the addin name from the 'class type' set in the verb definition
            string addinname = "GalaxyActionsAddin";
            // If the Datatype arg is absent or empty, the default add-in name is kept.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string classtype = Utilities.GetArgValue<string>(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(classtype))
                    addinname = GuiStaticLibrary.GetAddInFromType(classtype, appServices);
            }

            List<AddInVerb> verblist = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinname);

            MenuItem clientActionMenu = null;
            int currentGroup = 0;
            int serialno = 0;

            foreach (AddInVerb verb in verblist)
            {
                // A separator is added only when the group number rises, so groups 0,0,1,3 give
                // separators before the 1 and before the 3. A first verb with a group above 0 puts
                // a separator at the top.
                if (verb.GroupNumber > currentGroup)
                {
                    Items.Add(new Separator());
                    currentGroup = verb.GroupNumber;
                }

                MenuItem mn = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };

                mn.Click += verb.Execute;
                mn.Tag = verb;

                // serialno counts every verb, grouped ones included, so a third verb named X gets
                // the suffix "X.2" even if it lands in the submenu.
                AutomationProperties.SetAutomationId(mn, "Core.Event.ProjectContextMenu." + verb.CoreVerbFullName + "." + serialno.ToString(CultureInfo.InvariantCulture));

                // The match ignores case. Separators are still decided before this check, so one
                // can appear in the main menu for a verb that goes into the submenu.
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Group Client Actions
                    if (clientActionMenu == null)
                    {
                        clientActionMenu = new MenuItem { Header = ManagedResources.FindResourceString("ClientActions") };
                        System.Windows.Media.ImageSource image = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientActionMenu.Icon = image;
                    }

                    clientActionMenu.Items.Add(mn);
                }
                else
                {
                    Items.Add(mn);
                }

                ++serialno;
            }

            // Add the client action submenu
            if (clientActionMenu != null)
                Items.Add(clientActionMenu);
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
            // Relies on Initialize having run first; otherwise _appServices is null.
            _appServices.UnloadAddIn(InstanceId);
        }
    }
}
