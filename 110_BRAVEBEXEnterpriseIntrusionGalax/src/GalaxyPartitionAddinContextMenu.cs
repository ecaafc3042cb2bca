using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
    /// Context menu listing the verbs available for a partition.
    /// </summary>
    public class GalaxyPartitionAddinContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Kept for Startup, which asks the host to unload this instance by its InstanceId.
        /// </summary>
        private IAppServices _appServices;

        #region ISystemClient Methods

        ///<summary>
        ///Get a unique identifier of the class instance
        ///</summary>
        public string InstanceId { get; private set; }

        public GalaxyPartitionAddinContextMenu()
        {
        }

        /// <summary>
        /// Initializes the context menu
        /// </summary>
        /// <param name="appServices">an instance of IAppServices object</param>
        /// <param name="uniqueInstance">A unique value used to differentiate between multiple instances of a class. This comes into play with class factories.</param>
        /// <param name="optionalArgs">contains information about the dataObject being passed from one addin to another </param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;
            // Default verb source; it is replaced only when a non-empty Datatype argument is
            // supplied.
            string addInType = "GalaxyPartitionAddin";

            // Special check for the various AddIn objects since those are
            // children of that object.
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string strType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(strType))
                {
                    // get the corresponding AddIn type
                    addInType = GuiStaticLibrary.GetAddInFromType(strType, appServices);
                }
            }

            // get a list of verbs for the specified add-in for the menu
            List<AddInVerb> listContextMenus = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInType);

            MenuItem denyExecuteClientActionsItem = null;

            // A separator is added whenever the group number rises, so verbs are expected in
            // ascending group order. Example: groups 0,0,1,1,3 give separators before the first 1
            // and before the 3. Group 0 never gets a leading separator.
            int previousGroupNumber = 0;
            // Counts every verb, including those moved to the submenu, so two verbs with the same
            // CoreVerbFullName still get distinct automation ids.
            int numberCount = 0;
            foreach (AddInVerb addInVerb in listContextMenus)
            {
                if (addInVerb.GroupNumber > previousGroupNumber)
                {
                    this.Items.Add(new Separator());
                    previousGroupNumber = addInVerb.GroupNumber;
                }            

                MenuItem menuItem = new MenuItem()
                {
                    Header = addInVerb.DisplayName,
                    Icon = addInVerb.Icon,
                    IsEnabled = addInVerb.CanExecute(appServices),
                };
                menuItem.Click += addInVerb.Execute;
                menuItem.Tag = addInVerb;
                // For example, the fifth verb named DenyExecuteClientAction gets
                // "Core.Event.GalaxyPartitionContextMenu.DenyExecuteClientAction.4".
                AutomationProperties.SetAutomationId(menuItem, "Core.Event.GalaxyPartitionContextMenu." + addInVerb.CoreVerbFullName + "." + numberCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
                
                // Check for the Deny Execute Client Actions menu and split those off
                // to a secondary menu below the rest of the available verbs.
                if (string.Compare(addInVerb.CoreVerbFullName, "DenyExecuteClientAction", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created on the first matching verb only, so no empty Client
                    // Actions entry appears when there are none.
                    if (denyExecuteClientActionsItem == null)
                    {
                        denyExecuteClientActionsItem = new MenuItem()
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };

                        // need to get an image source and apply it to the icon
                        ImageSource image = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        denyExecuteClientActionsItem.Icon = image;
                    }
                    denyExecuteClientActionsItem.Items.Add(menuItem);
                }
                else
                {
                    this.Items.Add(menuItem);
                }
                numberCount++;
            }

            // Added after the loop so the submenu always sits below every other verb. Separators
            // from group changes still go into the main menu.
            if (denyExecuteClientActionsItem != null)
            {
                this.Items.Add(denyExecuteClientActionsItem);
            }
        }

        /// <summary>
        /// This method is called immediately before the Unload(Public) method
        /// </summary>
        public void Shutdown()
        {
            //Nothing specific to do at this time
        }

        /// <summary>
        /// Called by the client framework to start the AddIn with any optional parameters.
        /// </summary>
        public void Startup()
        {
            // The menu is fully built in Initialize; Startup only asks the host to unload this
            // instance.
            _appServices.UnloadAddIn(InstanceId);
        }

        #endregion

    }
}
