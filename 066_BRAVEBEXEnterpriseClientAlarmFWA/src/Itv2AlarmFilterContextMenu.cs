namespace BRAVEBEX.Enterprise.Client.AlarmFWAddin
{
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.Interfaces;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Automation;
    using System.Windows.Controls;

    /// <summary>
    /// Context menu for alarm filter items.
    /// </summary>
    public class Itv2AlarmFilterContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// The app services
        /// </summary>
        private IAppServices appServices;

        /// <summary>
        /// Initializes a new instance of the <see cref="Itv2AlarmFilterContextMenu"/> class.
        /// </summary>
        public Itv2AlarmFilterContextMenu()
        {
        }

        /// <summary>
        /// Gets the instance in which the menu is executing.
        /// </summary>
        public string InstanceId { get; private set; }

        /// <summary>
        /// Initializes an instance of the UI component within the AddIn
        /// </summary>
        /// <param name="appServices">  app services can be used to create a UI element </param>
        /// <param name="uniqueInstance">Instance in which we are currently executing</param>
        /// <param name="optionalArgs">more context menu properties</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this.InstanceId = uniqueInstance;
            this.appServices = appServices;

            // This default name is replaced only when a non-empty Datatype argument is present.
            string addInName = "AlarmFilterAddin";
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dataType))
                {
                    addInName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }

            // The library returns the verbs for the resolved add-in. The loop below relies on
            // their GroupNumber order to place separators.
            List<AddInVerb> names = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);

            // Process the magic verbs
            MenuItem clientActions = null;

            int groupNumber = 0;
            int itemCount = 0;
            foreach (AddInVerb name in names)
            {
                // A separator goes in only when the group number rises. Groups 0, 0, 2, 1 give one
                // separator, before the group 2 item, and the group 1 item after it gets none. If
                // the first verb is in group 1 or higher, the menu starts with a separator.
                if (name.GroupNumber > groupNumber)
                {
                    this.Items.Add(new Separator());
                    groupNumber = name.GroupNumber;
                }

                // CanExecute is checked once here, so each item's enabled state is fixed when the
                // menu is built.
                MenuItem mi = new MenuItem
                {
                    Header = name.DisplayName,
                    Icon = name.Icon,
                    IsEnabled = name.CanExecute(this.appServices)
                };
                mi.Click += name.Execute;
                // Tag keeps the verb with its menu item.
                mi.Tag = name;

                // itemCount counts every verb, including those moved into the client actions
                // submenu, so each id is distinct. An example is "...ContextMenu.DenyRead.1".
                AutomationProperties.SetAutomationId(
                    mi,
                    "Core.Event.RENBELIXAlarmFilterContextMenu." + name.CoreVerbFullName + "." + itemCount.ToString(System.Globalization.CultureInfo.InvariantCulture));

                // Client action verbs are gathered under one submenu, which is created on the
                // first such verb.
                if (string.Compare(name.CoreVerbFullName, "DenyExecuteClientAction", System.StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActions == null)
                    {
                        clientActions = new MenuItem
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };

                        Image actionImage = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        clientActions.Icon = actionImage;
                    }

                    clientActions.Items.Add(mi);
                }
                else
                {
                    this.Items.Add(mi);
                }

                itemCount++;
            }

            if (clientActions != null)
            {
                // The submenu goes last, after all other items and separators, whatever the groups
                // of its verbs.
                this.Items.Add(clientActions);
            }
        }

        /// <summary>
        /// Called when the object is removed from service.
        /// </summary>
        public void Shutdown()
        {
            // Do nothing.
        }

        /// <summary>
        /// Called when the object is made available to the system.
        /// </summary>
        public void Startup()
        {
            this.appServices.UnloadAddIn(this.InstanceId);
        }
    }
}
