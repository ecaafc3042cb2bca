/*
 * Builds a WPF context menu of verbs for the selected objects when the host initializes it.
 * Initialize finds the add-in that owns the datatype, asks GuiStaticLibrary for that add-in's
 * verbs, and adds one MenuItem per verb wired to the verb's Execute handler. A separator goes in
 * whenever the group number rises. Verbs carrying the client-action token are collected under one
 * Client Actions submenu appended at the end. Startup unloads the add-in instance, using the
 * InstanceId and appServices that Initialize stores, so Initialize must run first.
 */
using System;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Framework.ACVSEvents;
using JALBERIO.Unified.Client.Core.Misc;
using System.Collections.Generic;
using System.Windows.Controls;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework;


namespace IntrusionVirtualZoneAddin
{
    public class VirtualZoneAddinContextMenu : ContextMenu, ISystemClient
    {
        #region Fields

        // AddIn services object
        private IAppServices appServices;

        #endregion

        #region Constructors

        /// <summary>
        /// VirtualZoneAddinContextMenu constructor.
        /// </summary>
        public VirtualZoneAddinContextMenu()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The unique instance for this module.
        /// </summary>
        public string InstanceId
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize this instance with the specified optional arguments for this method.
        /// </summary>
        /// <param name="appServices">
        /// Application services.
        /// </param>
        /// <param name="uniqueInstance">
        /// The unique instance.
        /// </param>
        /// <param name="optionalArgs">
        /// The optional arguments.
        /// </param>
        public void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            this.appServices = appServices;

            // Defaults to this add-in's name. A non-empty Datatype argument replaces it with the
            // add-in the host maps that type to.
            string addinName = Constants.Addin;
            string dsoType = Utilities.GetArgValue(optionalArgs, Publication.Datatype.ToString(), string.Empty);
            if (!string.IsNullOrEmpty(dsoType))
            {
                addinName = GuiStaticLibrary.GetAddInFromType(dsoType, appServices);
            }

            List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addinName);

            MenuItem clientActionRootMenu = null;

            // grouping holds the highest group number seen so far. count numbers every verb,
            // including those placed in the submenu, to build automation ids.
            int grouping = 0;
            int count = 0;

            foreach (AddInVerb item in verbs)
            {
                // Example: groups 0, 1, 1, 2 give A, separator, B, C, separator, D. A first verb
                // in group 1 or higher gets a leading separator. A lower number after a higher one
                // gets no separator.
                if (item.GroupNumber > grouping)
                {
                    Items.Add(new Separator());
                    grouping = item.GroupNumber;
                }

                // IsEnabled is read once, when the menu is built.
                MenuItem verbMenu = new MenuItem { Header = item.DisplayName, Icon = item.Icon, IsEnabled = item.CanExecute(appServices) };

                // Clicking the item runs the verb's own Execute handler directly.
                verbMenu.Click += item.Execute;

                // Tag keeps the verb together with its menu item.
                verbMenu.Tag = item;

                // Assign a automation id based on the core verb token and the current item count
                System.Windows.Automation.AutomationProperties.SetAutomationId(verbMenu,
                                                               "Core.Event.ProjectContextMenu." +
                                                               item.CoreVerbFullName + "." +
                                                               count.ToString(System.Globalization.CultureInfo.InvariantCulture));


                // The token match ignores case. Matching verbs go into the submenu, which is
                // created on the first match with its resource label and small icon.
                if (string.Compare(item.CoreVerbFullName, ClientActionToken.DenyExecuteClientAction, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    if (clientActionRootMenu == null)
                    {
                        clientActionRootMenu = new MenuItem { Header = ManagedResources.FindResourceString("ClientActions") };
                        var image = ManagedResources.FindResourceImage(IconsLib.IconKeys._05_Actions_design, GuiStaticLibrary.SmallIconSize);
                        clientActionRootMenu.Icon = image;
                    }

                    clientActionRootMenu.Items.Add(verbMenu);
                }
                else
                {
                    Items.Add(verbMenu);
                }

                count++;
            }

            // The submenu is added after all other items, so client actions appear last. A
            // separator triggered by one of them still lands in the main menu.
            if (clientActionRootMenu != null)
            {
                Items.Add(clientActionRootMenu);
            }

        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public void Shutdown()
        {
            // Does nothing by default.
        }

        /// <summary>
        /// Event indicating when a system client should startup.
        /// </summary>
        public void Startup()
        {
            // Unloads this add-in instance by the InstanceId stored in Initialize.
            appServices.UnloadAddIn(InstanceId);
        }

        #endregion
    }
}
