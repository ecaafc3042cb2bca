/*
 * Builds a WPF context menu from the verbs returned for a data type, separating groups and nesting
 * client-action verbs in one submenu. Initialize must run before Startup, which unloads the add-in
 * instance that Initialize recorded.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using static JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    /// <summary>
    /// Context menu for the GalaxySecondaryDeviceAddin
    /// </summary>
    public class GalaxySecondaryDeviceAddinContextMenu : ContextMenu, ISystemClient
    {

        private IAppServices _appServices;

        public GalaxySecondaryDeviceAddinContextMenu()
        {
        }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;
            var datatypeName = Constants.GALAXY_SECONDARY_DEVICE_ADDIN;
            // Without a non-empty Datatype argument, verbs are requested under this add-in's name;
            // otherwise they are requested under the add-in that owns that type.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                var type = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(type))
                {
                    datatypeName = GetAddInFromType(type, appServices);
                }
            }
            var verbsDictionary = GetListVerbsForContextMenu(appServices, optionalArgs, datatypeName);

            // Adding to the Context Menu directly
            MenuItem clientActionMenu = null;
            // iGroup holds the highest group seen so far, and a separator goes in only when a
            // verb's group is higher. For groups 0, 0, 2, 1, one separator appears before the
            // group-2 item, and the group-1 item follows with none.
            var iGroup = 0;
            // i counts every verb, including those placed in the submenu, which keeps each
            // automation id unique.
            var i = 0;
            foreach (var verb in verbsDictionary)
            {
                if (verb.GroupNumber > iGroup)
                {
                    Items.Add(new Separator());
                    iGroup = verb.GroupNumber;
                }
                var menuItem = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };
                menuItem.Click += verb.Execute;
                menuItem.Tag = verb;

                // Add automatization automation id for all items inside context menu
                AutomationProperties.SetAutomationId(menuItem, "Core.Event.GalaxySecondaryDeviceContextMenu." + verb.CoreVerbFullName + "." + i.ToString(CultureInfo.InvariantCulture));
                // Client-action verbs are matched case-insensitively and gathered in one submenu,
                // which is created for the first such verb.
                if (String.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActionMenu == null)
                    {
                        clientActionMenu = new MenuItem() { Header = ManagedResources.FindResourceString("ClientActions") };
                        var clientActionIcon = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientActionMenu.Icon = clientActionIcon;
                    }
                    clientActionMenu.Items.Add(menuItem);
                }
                else
                {
                    Items.Add(menuItem);
                }

                i = i + 1;
            }

            // The submenu is added after all other items, so client actions come last whatever
            // their group numbers.
            if (clientActionMenu != null)
            {
                Items.Add(clientActionMenu);
            }
        }

        public void Shutdown() { }

        public void Startup()
        {
            // _appServices is set only in Initialize, so calling this before Initialize throws.
            _appServices.UnloadAddIn(InstanceId);
        }

        public string InstanceId { get; private set; }

    }

}
