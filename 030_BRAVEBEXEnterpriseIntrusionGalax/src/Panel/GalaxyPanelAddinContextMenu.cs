namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Framework;
    using JALBERIO.Unified.Client.Framework.Interfaces;

    /// <summary>
    ///     This class contains the Context Menu Options.
    ///     The class should match the name GalaxyPanelAddinContextMenu
    /// </summary>
    public class GalaxyPanelAddinContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;

        #region Constructors and Destructors

        /// <summary>
        ///     Constructor for the Context Menu Classes
        /// </summary>
        public GalaxyPanelAddinContextMenu()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the instance Id of this Verb class
        /// </summary>
        public string InstanceId { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Initializes the context menu with objects
        /// </summary>
        /// <param name="appServices">Interface for the Client Middle Tier Services</param>
        /// <param name="uniqueInstance">A unique instance Id</param>
        /// <param name="optionalArgs">
        ///     (Optional) DataObject or collection of DataObjects
        /// </param>
        /// <remarks>This methos is used to add the selected dataobject to the context menu, the AddIn class is looked up
        /// in the verblookup tables and that AddIn is asked to give the verbs</remarks>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this.InstanceId = uniqueInstance;
            this._appServices = appServices;
            // Default add-in used when the args carry no "Datatype" value or it is empty;
            // otherwise the data type decides which add-in supplies the verbs.
            var addInName = "GalaxyPanelAddin"; 
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                var dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dataType))
                {
                    addInName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }

            var verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);
            MenuItem clientActionsMenu = null;
            // A separator goes in each time a verb's group number rises above the highest seen so
            // far. Verbs in group 0 get none, and a lower group after a higher one gets none
            // either.
            var groupNumber = 0;
            // Counts every verb, including those moved into the client actions submenu, so each
            // automation id gets its own suffix, e.g. "...GalaxyPanelContextMenu.<verb>.0", then
            // ".1".
            var count = 0;

            //// Display the verbs in menu items.
            foreach (var verb in verbs)
            {
                if (verb.GroupNumber > groupNumber)
                {
                    this.Items.Add(new Separator());
                    groupNumber = verb.GroupNumber;
                }

                // IsEnabled is worked out once, when the menu is built; later state changes do not
                // update it.
                var item = new MenuItem
                               {
                                   Header = verb.DisplayName,
                                   Icon = verb.Icon,
                                   IsEnabled = verb.CanExecute(appServices)
                               };
                item.Click += verb.Execute;
                item.Tag = verb;
                AutomationProperties.SetAutomationId(item, "Core.Event.GalaxyPanelContextMenu." + verb.CoreVerbFullName + "." + count.ToString(CultureInfo.InvariantCulture));
                // Verbs named DenyExecuteClientAction (any case) are gathered under one submenu,
                // which is created on the first match only.
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActionsMenu == null)
                    {
                        clientActionsMenu = new MenuItem { Header = ManagedResources.FindResourceString("ClientActions") };
                        var source = ManagedResources.FindResourceImageSource("_05_Actions_design", GuiStaticLibrary.SmallIconSize);                        
                        clientActionsMenu.Icon = source;
                    }
                    clientActionsMenu.Items.Add(item);
                }
                else
                {
                    Items.Add(item);
                }

                count++;
            }
            

            // The submenu is added after all other items, so it is always last whatever its verbs'
            // groups. With no matching verb it is never added.
            if (clientActionsMenu != null)
            {
                this.Items.Add(clientActionsMenu);
            }
        }

        /// <summary>
        ///     This method allows for a clean exit and system close
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        ///     This method allows for the initialization of any class variables
        /// </summary>
        public void Startup()
        {
            // Needs Initialize to have run first; before that _appServices and InstanceId are
            // null.
            this._appServices.UnloadAddIn(this.InstanceId);
        }

        #endregion
    }
}
