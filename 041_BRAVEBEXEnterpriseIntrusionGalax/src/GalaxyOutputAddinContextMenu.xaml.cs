using System;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin
{
    /// <summary>
    /// Context Menu to provide actions upon selection of the GalaxyOutputAddin
    /// </summary>
    public class GalaxyOutputAddinContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;
        public GalaxyOutputAddinContextMenu()
        {
        }

        /// <summary>
        /// this method is responsible for the current context
        /// This overrides Initialize and adds the tabs to the Main Window
        /// </summary>
        /// <param name="appServices">IAppServices interface for user context</param>
        /// <param name="uniqueInstance">String unique instance for this add-in instance</param>
        /// <param name="optionalArgs">IsTabView</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;
            var addInName = "GalaxyOutputAddin";

            string mainDatatype;
            // The add-in name defaults to "GalaxyOutputAddin". A "Datatype" argument replaces it
            // only when the argument is present and non-empty, and the verbs are then looked up
            // under the mapped add-in.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                mainDatatype = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(mainDatatype))
                {
                    addInName = GuiStaticLibrary.GetAddInFromType(mainDatatype, appServices);
                }
            }

            var actionMenu = GuiStaticLibrary.GetListVerbsForContextMenu(_appServices, optionalArgs, addInName);

            // client actions menu, initalize just in case
            MenuItem clientActionsMenu = null;

            // track group number to add separators between groups
            int group = 0;
            int subPosition = 0;

            // The separator logic assumes the verbs arrive ordered by group number. For example,
            // groups 0,0,1,2 give a separator before the first group-1 item and one before the
            // group-2 item. Because the tracker starts at 0, a list whose first verb is in group 1
            // opens with a separator.
            foreach (var item in actionMenu)
            {
                if (item.GroupNumber > group)
                {
                    // Add a separator between groups
                    Items.Add(new Separator());
                    group = item.GroupNumber;
                }

                var menuItem = new MenuItem { Header = item.DisplayName, Icon = item.Icon, IsEnabled = item.CanExecute(_appServices) };
                menuItem.Click += item.Execute;
                menuItem.Tag = item; //save tag for later reference
                // subPosition counts every verb, including those routed into the client-actions
                // submenu, so two verbs with the same name still get distinct automation ids.
                AutomationProperties.SetAutomationId(menuItem, "Core.Event.GalaxyOutputContextMenu." + item.CoreVerbFullName + "." + subPosition.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // All DenyExecuteClientAction verbs go into one submenu. It is created on the
                // first match and appended after every other item, whatever group those verbs came
                // from.
                if (string.Compare(item.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    //check client action menu
                    if (clientActionsMenu == null)
                    {
                        clientActionsMenu = new MenuItem()
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };
                        var icon = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientActionsMenu.Icon = icon;
                    }
                    clientActionsMenu.Items.Add(menuItem);
                }
                else
                {
                    Items.Add(menuItem);
                }
                subPosition += 1;
            }

            if (clientActionsMenu != null)
            {
                //add client actions sub menu
                Items.Add(clientActionsMenu);
            }
        }

        /// <summary>
        /// Shutdown this addin.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// As this is a context menu, this instance of the addin is not required / shutdown after initialize to free resources
        /// </summary>
        public void Startup()
        {
            // Startup depends on Initialize having set _appServices and InstanceId. Called before
            // Initialize, it throws NullReferenceException.
            _appServices.UnloadAddIn(InstanceId);
        }

        public string InstanceId { get; private set; }

    }
}
