namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;

    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.Interfaces;

    /// <summary>
    /// Handles the creation of the ContextMenu for kiosk objects.
    /// </summary>
    public class ReceiverContextMenu : ContextMenu, ISystemClient
    {
        // Store the appServices so we can unload the addin if needed.
        private IAppServices _appServices;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReceiverContextMenu"/> class.
        /// </summary>
        public ReceiverContextMenu()
        {
        }

        #region ISystemClient Members

        /// <summary>
        /// Initializes the specified app services.
        /// </summary>
        /// <param name="appServices">
        /// The app services.
        /// </param>
        /// <param name="uniqueInstance">
        /// The unique instance.
        /// </param>
        /// <param name="optionalArgs">
        /// The optional args.
        /// </param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Save the instance ID for later use
            InstanceId = uniqueInstance;
            // Kept for Startup, which unloads this instance through it.
            _appServices = appServices;

            // May be passed datatype so the verb will display Add Button
            string addinName = "DRATENEXKioskAddin";

            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (string.IsNullOrEmpty(dataType) == false)
                {
                    // When a data type is given, the verbs come from the add-in that owns that
                    // type instead of the kiosk add-in.
                    addinName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }

            List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinName);

            MenuItem actionsMenu = null;
            int priorGroupNumber = 0;
            int verbSeqNumber = 0;

            // Verbs are expected in ascending group order; a separator is added only when the
            // group number increases, so a lower number after a higher one adds none.
            foreach (AddInVerb verb in verbs)
            {
                // setup separators on a panel change
                if (verb.GroupNumber > priorGroupNumber)
                {
                    Items.Add(new Separator());
                    priorGroupNumber = verb.GroupNumber;
                }

                // Allocate a new menu item
                MenuItem menuItem = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };
                // Tag keeps the verb reachable from the menu item, for example from the click
                // sender.
                menuItem.Click += verb.Execute;
                menuItem.Tag = verb;

                // AutomationId: Core.Event.ReceiverContextMenu.Core.<DataType>.<Verb><Index> (e.g., Core.Event.ReceiverContextMenu.Core.AuditLog.Read0) 
                AutomationProperties.SetAutomationId(menuItem, "Core.Event.ReceiverContextMenu." + verb.CoreVerbFullName + "." + verbSeqNumber.ToString(CultureInfo.InvariantCulture));

                // There are some verbs that will create a sublist item
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Create The Client Actions Submenu
                    if (null == actionsMenu)
                    {
                        // The Client Actions submenu is created only when at least one such verb
                        // exists, and it is added after all other items.
                        actionsMenu = new MenuItem();
                        actionsMenu.Header = ManagedResources.FindResourceString("ClientActions");

                        Image icon = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        actionsMenu.Icon = icon;
                    }

                    actionsMenu.Items.Add(menuItem);
                }
                else
                {
                    Items.Add(menuItem);
                }

                // Counts every verb, including those placed in the submenu, so automation ids stay
                // unique.
                verbSeqNumber++;
            }

            // Check if the Add-In created any "submenus"
            if (null != actionsMenu)
            {
                // Added last so client actions always appear at the bottom of the menu.
                Items.Add(actionsMenu);
            }
        }

        /// <summary>
        /// Shuts down this instance.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Starts up this instance.
        /// </summary>
        public void Startup()
        {
            // Unload this instance of the AddIn, since by default it is "Loadable".
            _appServices.UnloadAddIn(InstanceId);
        }

        /// <summary>
        /// Gets the instance id.
        /// </summary>
        /// <value>The instance id.</value>
        public string InstanceId
        {
            get;
            private set;
        }

        #endregion
    }
}
