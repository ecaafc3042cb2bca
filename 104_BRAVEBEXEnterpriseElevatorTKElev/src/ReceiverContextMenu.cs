/*
 * Builds a WPF context menu from the verb list of an add-in, which is chosen from the optional
 * "Datatype" argument. Verbs are added in list order, with a separator each time the group number
 * rises. Verbs named "DenyExecuteClientAction" go into one "ClientActions" submenu, which is
 * appended after all other items. Startup unloads this instance by its `InstanceId`, so
 * `Initialize` must run first to set `_appServices` and the id.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    public class ReceiverContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;

        public ReceiverContextMenu()
        {
        }
        #region ISystemClient Members

        public string InstanceId { get; private set; }


        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;

            // This name is kept when "Datatype" is absent or its value is empty.
            string add_in_name = "TKElevatorAddin"; // default this to prevent an empty string!

            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string type_name = Utilities.GetArgValue<string>(optionalArgs, "Datatype", string.Empty);

                if (!string.IsNullOrEmpty(type_name))
                {
                    add_in_name = GuiStaticLibrary.GetAddInFromType(type_name, appServices);
                }
            }

            var verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, add_in_name);

            MenuItem itemClientActions = null;
            // Starts at 0, so verbs in group 0 get no leading separator. For groups 0, 0, 2, 3,
            // separators go before the first 2 and before the 3. A group number lower than the
            // last one adds no separator.
            int groupNumber = 0;
            // Counts every verb, including those moved into the submenu, so each automation id is
            // distinct. For example, the third verb named "X" gets "...ReceiverContextMenu.X.2".
            int position = 0;
            foreach (AddInVerb item in verbs)
            {
                // Add separator between groups
                if (item.GroupNumber > groupNumber)
                {
                    Items.Add(new Separator());
                    groupNumber = item.GroupNumber;
                }

                // Create menu item
                var menuItem = new MenuItem();
                menuItem.Header = item.DisplayName;
                menuItem.Icon = item.Icon;
                menuItem.IsEnabled = item.CanExecute(appServices);
                // Clicking runs the verb directly. The `Tag` keeps the verb itself on the item.
                menuItem.Click += item.Execute;
                menuItem.Tag = item;
                AutomationProperties.SetAutomationId(menuItem, "Core.Event.ReceiverContextMenu." + item.CoreVerbFullName + "." + position.ToString(CultureInfo.InvariantCulture));

                // The name match ignores case.
                if (String.Compare(item.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created only on the first matching verb, so no empty submenu
                    // is ever added.
                    if (itemClientActions == null)
                    {
                        itemClientActions = new MenuItem();
                        itemClientActions.Header = ManagedResources.FindResourceString("ClientActions");
                        Image img = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        itemClientActions.Icon = img;
                    }
                    itemClientActions.Items.Add(menuItem);
                }
                else
                {
                    Items.Add(menuItem);
                }

                position = position + 1;
            }

            // Added last, after all groups, whatever the group numbers of its verbs.
            if (itemClientActions != null)
            {
                Items.Add(itemClientActions);
            }
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
            // Removes this add-in instance by the id stored in `Initialize`.
            _appServices.UnloadAddIn(InstanceId);
        }
        #endregion
    }
}
