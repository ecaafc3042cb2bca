namespace BRAVEBEX.Enterprise.Elevator.TK.FloorAddin
{
    #region--Using Directives

    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using TORLEVO.Enterprise.Client.Core.Misc;
    using TORLEVO.Enterprise.Client.Framework;
    using TORLEVO.Enterprise.Client.Framework.Interfaces;

    #endregion

    /// <summary>
    /// Add Verbs to context menu
    /// </summary>
    public class FloorContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;

        public FloorContextMenu()
        {
        }

        /// <summary>
        /// Builds the menu once from the verbs registered for the add-in type, grouped by
        /// GroupNumber.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;

            // This is used on the Event Receiver Object Editor to add modules to 
            // the Add New displayed on the discovered devices editor. For custom
            // handling pass the type you want to the Instance ID
            string typeName = "TKFloorAddin";

            // A non-empty "Datatype" argument replaces the default "TKFloorAddin" with the add-in
            // mapped from that type.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue<string>(optionalArgs, "Datatype", string.Empty);

                if (!string.IsNullOrEmpty(dataType))
                {
                    typeName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }

            // Get Verbs
            var verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, typeName);

            MenuItem clientActions = null;
            int groupId = 0;
            int count = 0;
            foreach (AddInVerb addInVerb in verbs)
            {
                // A separator goes in each time the group number rises above the highest seen so
                // far, so verbs are expected in ascending group order. If the first verb's group
                // is above 0, the menu starts with a separator.
                if (addInVerb.GroupNumber > groupId)
                {
                    Items.Add(new Separator());
                    groupId = addInVerb.GroupNumber;
                }

                MenuItem item = new MenuItem
                {
                    Header = addInVerb.DisplayName,
                    Icon = addInVerb.Icon,
                    IsEnabled = addInVerb.CanExecute(appServices)
                };

                item.Click += addInVerb.Execute;

                // Save Verb in case we need to get information from it
                item.Tag = addInVerb;

                // Used for automated testing of this Context Menu.
                AutomationProperties.SetAutomationId(item,
                    "Core.Event.ReceiverContextMenu." + addInVerb.CoreVerbFullName + "." + count.ToString(CultureInfo.InvariantCulture));

                // Every verb named DenyExecuteClientAction, in any letter case, goes into one
                // shared Client Actions submenu. That submenu is created on first use and appended
                // after all the other items.
                if (string.Compare(addInVerb.CoreVerbFullName, "DenyExecuteClientAction",
                        StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActions == null)
                    {
                        // Create ClientActions MenuItem
                        clientActions = new MenuItem();
                        clientActions.Header = ManagedResources.FindResourceString("ClientActions");
                        var img = ManagedResources.FindResourceImage("_05_Actions_design",
                            GuiStaticLibrary.SmallIconSize);
                        clientActions.Icon = img;
                    }

                    // Add item to ClientActions
                    clientActions.Items.Add(item);
                }
                else
                {
                    Items.Add(item);
                }

                // count runs over every verb, including those under Client Actions, so each
                // automation ID gets a distinct suffix even when verb names repeat.
                count++;
            }

            // Add Client Actions MenuItem to ContextMenu if it exists
            if (clientActions != null)
            {
                Items.Add(clientActions);
            }
        }

        public void Shutdown()
        {
           
        }

        public void Startup()
        {
            // Uses _appServices and InstanceId, so Initialize must run before Startup.
            _appServices.UnloadAddIn(InstanceId);
        }

        #region HELPERS

        #region PROPERTIES

        public string InstanceId { get; private set; }

        #endregion PROPS

        #endregion HELPERS

    }
}
