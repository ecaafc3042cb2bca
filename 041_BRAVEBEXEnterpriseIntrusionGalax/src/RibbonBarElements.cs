/*
 * Builds a WPF ribbon holding one tab, one group and one drop-down menu button for the Galaxy
 * output add-in, and exposes it through RibbonElement. Initialize stores the services and instance
 * id, builds the ribbon, then clears the command bindings. The drop-down is filled lazily: when
 * the handler finds the menu empty, it asks GuiStaticLibrary to build the items. On later runs it
 * only re-checks each item's verb to enable or disable it. Any exception while building is written
 * to Trace and swallowed, and RibbonElement is then not assigned by that call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyOutputAddin {
    public class RibbonBarElements : IRibbonAddin, ISystemClient {

        /// <summary>
        /// Keeps the menu button after building; the handlers work on their sender rather than on
        /// this field.
        /// </summary>
        private RibbonMenuButton _galaxyOutputAddinDropDownMenuButton;

        public RibbonBarElements() {
        }

        #region IRibbonAddin Members

        public DependencyObject RibbonElement { get; set; }
        public List<CommandBinding> bindings { get; set; }
		/// <summary>
		/// Null until Initialize runs; both handlers pass it to BuildRibbonDropDown and to each
		/// verb's CanExecute.
		/// </summary>
		IAppServices _appServices;

        #endregion

        #region Element Creation
        private void CreateRibbonElements() {
            try {
                Ribbon ribbon = new Ribbon();

                RibbonTab tab = new RibbonTab() {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("GalaxyOutputAddin_Tab")
                };

                ribbon.Items.Add(tab);

                RibbonGroup managementGroup = new RibbonGroup() {
                    Name = "Intrusion",
                    Header = ManagedResources.FindResourceString("GalaxyOutputAddin_Group")
                };

                // Gives the group the automation id "Intrusion", taken from its Name.
                AutomationProperties.SetAutomationId((DependencyObject)managementGroup, managementGroup.Name);

                tab.Items.Add(managementGroup);

                _galaxyOutputAddinDropDownMenuButton = new RibbonMenuButton() {
                    Name = "GalaxyOutputAddinDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("GalaxyOutputAddin_AddInDisplayName"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4216_Output" ,GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4216_Output", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("GalaxyOutputAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("GalaxyOutputAddin_TooltipDescription")
                };

                // The later SetAutomationId call on the same button replaces this label-based id,
                // so the id that remains is "Addins.ToolBarCollection.Addin".
                AutomationProperties.SetAutomationId((DependencyObject)_galaxyOutputAddinDropDownMenuButton, _galaxyOutputAddinDropDownMenuButton.Label);

                _galaxyOutputAddinDropDownMenuButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(ButtonPreviewMouseLeftButtonUp);
                // Calls the handler directly so the menu is filled at build time rather than on
                // the first click; passing null event args is fine because the handler never reads
                // e.
                ButtonPreviewMouseLeftButtonUp(_galaxyOutputAddinDropDownMenuButton, null);

                AutomationProperties.SetAutomationId(_galaxyOutputAddinDropDownMenuButton, "Addins.ToolBarCollection.Addin");
                managementGroup.Items.Add(_galaxyOutputAddinDropDownMenuButton);

                RibbonElement = ribbon;
            }
            catch (Exception ex) {
                // Only the message is traced, and the ribbon stays partly built and unassigned.
                Trace.WriteLine("Exception details:" + ex.Message);
            }

        }

        #endregion

        #region command handler
        void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                RibbonMenuButton rmButton = sender as RibbonMenuButton;

                if (rmButton != null) {
                    // An empty menu means it has not been built yet. For example, the direct call
                    // during construction builds the items, and each later left-button release
                    // takes the else branch and only refreshes IsEnabled.
                    if (rmButton.Items.Count == 0) {
                        GuiStaticLibrary.BuildRibbonDropDown (_appServices,"GalaxyOutputAddin", typeof (GalaxyOutputLite).FullName, rmButton);
                    }

                    else {
                        foreach (object ribbonItem in rmButton.Items) {
                            RibbonMenuItem rmItem = ribbonItem as RibbonMenuItem;
                            if (rmItem != null) {
                                // Items whose Tag is not an AddInVerb keep their current enabled
                                // state.
                                AddInVerb verb = rmItem.Tag as AddInVerb;
                                if (verb != null) {
                                    rmItem.IsEnabled = verb.CanExecute (_appServices);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                Trace.WriteLine("Exception details:" + ex.Message);
            }


        }

        /// <summary>
        /// Same fill-or-refresh logic as the handler above, but it uses the "Object" key and has no
        /// try/catch, so exceptions from the library or from CanExecute reach the caller.
        /// </summary>
        void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            RibbonMenuButton rmButton = sender as RibbonMenuButton;

            if (rmButton != null) {
                if (rmButton.Items.Count == 0) {
                    GuiStaticLibrary.BuildRibbonDropDown (_appServices,"Object", typeof (GalaxyOutputLite).FullName, rmButton);
                }

                else {
                    foreach (object ribbonItem in rmButton.Items) {
                        RibbonMenuItem rmItem = ribbonItem as RibbonMenuItem;
                        if (rmItem != null) {
                            AddInVerb verb = rmItem.Tag as AddInVerb;
                            if (verb != null) {
                                rmItem.IsEnabled = verb.CanExecute (_appServices);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Command Binding
        private void WireUpCommands() {
            // Null means this add-in contributes no command bindings to the host.
            bindings = null;
        }
        #endregion

        #region ISystemClient Members

        /// <summary>
        /// The services must be stored before the ribbon is built, because building the ribbon
        /// fills the drop-down through _appServices.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs) {
            _appServices = appServices;
            // Kept for the host to read back; optionalArgs is not used.
            InstanceId = uniqueInstance;
            // Create the ribbon elements
            CreateRibbonElements();
            // Runs after the ribbon is built, so a failed build still leaves bindings null.
            WireUpCommands();
        }

        #endregion

        #region ISystemClient Members


        /// <summary>
        /// Does nothing; the ribbon and its mouse handler are not detached here.
        /// </summary>
        public void Shutdown() {
        }

        #endregion

        #region ISystemClient Members


        public void Startup() {
        }
        public string InstanceId { get; private set; }


        #endregion
    }
}
