/*
 * Builds a ribbon tab holding one group with a drop-down menu button for this add-in's actions,
 * and hands the finished ribbon to the host through RibbonElement. The host drives everything
 * through Initialize, which stores the application services, records the instance id, builds the
 * ribbon and then clears the command bindings. The drop-down is filled by a shared library helper
 * whenever it is empty. Once it has items, each left-button release re-checks every verb's
 * CanExecute against the stored services. The services must be stored before the ribbon is built,
 * because building it fills the menu straight away.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework;

using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace GalaxyActionsAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        RibbonMenuButton addinDropDownMenuButton;
        /// <summary>
        /// Set only in Initialize and passed to both the drop-down builder and each verb's
        /// CanExecute, so it must be assigned before CreateRibbonElements runs.
        /// </summary>
        IAppServices _appServices;

        public RibbonBarElements()
        {
            //nothing to do
        }

        #region IRibbonAddin Implementation
        //interface provided so that AddIn Ribbon Bars will be customized with AddIn specific Buttons
        public DependencyObject RibbonElement { get; set; }
        /// <summary>
        /// Left null by WireUpCommands, so this add-in contributes no command bindings.
        /// </summary>
        public List<CommandBinding> bindings { get; set; }

        private void CreateRibbonElements()
        {
            try
            {
                // Root element exposed through RibbonElement; the tab, the group and the button
                // all nest under it.
                Ribbon r = new Ribbon();

                // Group Identifier for this Ribbon, Tabs are Ribbons
                RibbonTab tab = new RibbonTab
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("GalaxyActionAddin_AddInDisplayName")
                };
                r.Items.Add(tab);

                //Group bucket identifiers
                RibbonGroup standardRibbonGroup = new RibbonGroup
                {
                    Name = ManagedResources.FindResourceString("GalaxyActionAddin_Group"),
                    Header = ManagedResources.FindResourceString("GalaxyActionAddin_Group")
                };
                // The automation id is the localized group name, so it changes with the resource
                // strings.
                AutomationProperties.SetAutomationId(standardRibbonGroup, standardRibbonGroup.Name);
                tab.Items.Add(standardRibbonGroup);

                //Add Dropdown
                addinDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "GalaxyActionAddinDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("GalaxyActionAddin_Title"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("GalaxyActionAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("GalaxyActionAddin_TooltipDescription")
                };
                AutomationProperties.SetAutomationId(addinDropDownMenuButton, addinDropDownMenuButton.Label);
                addinDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
                // Calling the handler directly fills the menu at creation time, because Items is
                // still empty. The null event args are never read, and later clicks take the
                // refresh branch instead.
                ButtonPreviewMouseLeftButtonUp(addinDropDownMenuButton, null);
                AutomationProperties.SetAutomationId(addinDropDownMenuButton, "Addins.ToolBarCollection.Addin");

                standardRibbonGroup.Items.Add(addinDropDownMenuButton);

                // Assigned only after every step above has succeeded, so after an exception
                // RibbonElement keeps whatever value it had before (null on the first call).
                RibbonElement = r; //Required setup

            }
            catch (Exception exc)
            {
                // Exceptions are only traced, not rethrown, so Initialize still goes on to
                // WireUpCommands.
                Trace.WriteLine("Exception details:" + exc.Message);
            }
        }


        /// <summary>
        /// Sets up the drop down only on opening the menu for the first time
        /// </summary>
        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                RibbonMenuButton dropDownMenu = sender as RibbonMenuButton;

                // A sender that is not a RibbonMenuButton is ignored.
                if (dropDownMenu != null)
                {
                    // The items are built only while the menu is empty. If the helper adds
                    // nothing, the next release tries again.
                    if (dropDownMenu.Items.Count == 0)
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "GalaxyActionsAddin",
                            typeof(GalaxyActionLite).FullName, dropDownMenu);
                    }
                    else
                    {
                        // Runs on every release after the first build, so enabled states follow
                        // the current CanExecute result rather than the result at build time.
                        foreach (object item in dropDownMenu.Items)
                        {
                            RibbonMenuItem menuItem = item as RibbonMenuItem;

                            if (menuItem != null)
                            {
                                // Items whose Tag is not an AddInVerb keep their current enabled
                                // state.
                                AddInVerb verb = menuItem.Tag as AddInVerb;

                                if (verb != null)
                                    menuItem.IsEnabled = verb.CanExecute(_appServices);
                            }
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                // Failures during build or refresh are traced and swallowed, so the click is not
                // interrupted.
                Trace.WriteLine("Exception details:" + exc.Message);
            }
        }
        //Make sure that everytime the dropdown is opened it is for the correct object
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton dropDownMenu = sender as RibbonMenuButton;

            if (dropDownMenu != null)
            {
                if (dropDownMenu.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object",
                        typeof(GalaxyActionLite).FullName, dropDownMenu);
                }
                else
                {
                    foreach (object item in dropDownMenu.Items)
                    {
                        RibbonMenuItem menuItem = item as RibbonMenuItem;

                        if (menuItem != null)
                        {
                            AddInVerb verb = menuItem.Tag as AddInVerb;

                            if (verb != null)
                                menuItem.IsEnabled = verb.CanExecute(_appServices);
                        }
                    }
                }
            }
        }
        private void WireUpCommands()
        {
            bindings = null;
        }
        #endregion

        #region ISystemClient Implementation
        /// <summary>
        /// Order matters here: the services and the id are stored first, then the ribbon is built,
        /// then the bindings are cleared.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;

            CreateRibbonElements();
            WireUpCommands();
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
        }
        /// <summary>
        /// Null until Initialize runs, and only Initialize sets it.
        /// </summary>
        public string InstanceId { get; private set; }
        #endregion
    }
}
