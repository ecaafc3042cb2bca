using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using System.Data;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// Custom ContextMenu
    /// </summary>
    public class GalaxyZoneAddinContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Instance Id for the Add-In
        /// </summary>
        public string InstanceId { get; private set; }

        /// <summary>
        /// App services
        /// </summary>
        private IAppServices _appServices;

        /// <summary>
        /// Constructor
        /// </summary>
        public GalaxyZoneAddinContextMenu()
        {
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="appServices"></param>
        /// <param name="uniqueInstance"></param>
        /// <param name="optionalArgs"></param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Default add-in name for the verb lookup. A non-empty Datatype argument replaces it
            // with the add-in for that type.
            var addinName = "GalaxyZoneAddin";

            this.InstanceId = uniqueInstance;
            _appServices = appServices;

            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dtype = Utilities.GetArgValue<string>(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dtype))
                {
                    addinName = GuiStaticLibrary.GetAddInFromType(dtype, appServices);
                }
            }

            var actions = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinName);
            MenuItem executeClient = null;

            // Group numbers are compared with groupNumber, which starts at 0. With groups 0, 0, 1, 3,
            // separators go before the 1 and the 3, and a first group above 0 puts a separator at
            // the top.
            var groupNumber = 0;
            var i = 0;

            foreach (var action in actions)
            {
                if (action.GroupNumber > groupNumber)
                {
                    // The separator always goes on the main menu, even when this action ends up in
                    // the client-actions submenu.
                    this.Items.Add(new Separator());
                    groupNumber = action.GroupNumber;
                }
                var CustomMenuItem = new MenuItem { Header = action.DisplayName, Icon = action.Icon, IsEnabled = action.CanExecute(appServices) };
                CustomMenuItem.Click += action.Execute;
                CustomMenuItem.Tag = action;

                // i counts every action, including those in the submenu, so repeated verb names
                // still get distinct automation ids.
                AutomationProperties.SetAutomationId(CustomMenuItem, "Core.Event.GalaxyZoneContextMenu." + action.CoreVerbFullName + "." + i.ToString(System.Globalization.CultureInfo.InvariantCulture));

                //add client actions - allow user to iterate through and exec all client actions

                if (0 == string.Compare(action.CoreVerbFullName, "DenyExecuteClientAction", System.StringComparison.OrdinalIgnoreCase))
                {
                    // The submenu is only created once a matching action is found.
                    if (null == executeClient)
                    {
                        executeClient = new MenuItem { Header = ManagedResources.FindResourceString("ClientActions") };
                        ImageSource mnuIcon = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        executeClient.Icon = mnuIcon;
                    }
                    executeClient.Items.Add(CustomMenuItem);  //add all items to one Execute Client sub menu
                }
                else
                {
                    this.Items.Add(CustomMenuItem);
                }
                i += 1;
            }

            //add the client to the main menu if needed
            if (null != executeClient)
            {
                // The submenu is added last, so it sits below every group.
                this.Items.Add(executeClient);
            }
        }

        /// <summary>
        /// Start Up this Add-In
        /// </summary>
        public void Startup()
        {
            // The host is asked to unload this instance as soon as it starts. All menu content is
            // already built in Initialize.
            _appServices.UnloadAddIn(InstanceId);
        }

        /// <summary>
        /// Shuts down this Add-In
        /// </summary>
        public void Shutdown()
        {
        }
    }
}
