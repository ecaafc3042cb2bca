using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        // Fields
        private RibbonMenuButton _galaxyPartitionAddinDropDownMenuButton;

        #region Implementation of IRibbonAddin

        public DependencyObject RibbonElement
        {
            get;
            set;
        }

        public List<CommandBinding> bindings { get; set; }

        #endregion
        #region Private Methods

        private void CreateRibbonElements()
        {
            try
            {
                var ribbon = new Ribbon();

                // Add a Ribbon Tab (Called "Setup")
                var ribbonTab = new RibbonTab();
                {
                    ribbonTab.Name = "Setup";
                    ribbonTab.Header = ManagedResources.FindResourceString("GalaxyPartitionAddin_Tab");
                    // Add the new "tab" to the Ribbon Control.
                    ribbon.Items.Add(ribbonTab);
                }

                // Create a group (Called "Intrusion")
                var ribbonGroup = new RibbonGroup();
                {
                    ribbonGroup.Name = "Intrusion";
                    ribbonGroup.Header = ManagedResources.FindResourceString("GalaxyPartitionAddin_Group");
                    // The group's automation id is its Name, "Intrusion".
                    AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);
                    // Add the group to the RibbonTab
                    ribbonTab.Items.Add(ribbonGroup);
                }

                // Create our addin's button, which when clicked opens a dropdown menu, which lists each verb registered with our system
                _galaxyPartitionAddinDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "GalaxyPartitionAddinDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("GalaxyPartitionAddin_AddInDisplayName"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4230_Partition", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4230_Partition", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("GalaxyPartitionAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("GalaxyPartitionAddin_TooltipDescription")
                };
                // Overwritten below. Only the last SetAutomationId call on the button takes
                // effect.
                AutomationProperties.SetAutomationId(_galaxyPartitionAddinDropDownMenuButton, _galaxyPartitionAddinDropDownMenuButton.Label);

                // Add the preview mouse button handler to our main ribbon button
                _galaxyPartitionAddinDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
                // Called once with a null event argument so the drop-down is built before the
                // button is shown. Because Items is empty at this point, this call always takes
                // the build branch and never reads the event argument.
                ButtonPreviewMouseLeftButtonUp(_galaxyPartitionAddinDropDownMenuButton, null);

                // This replaces the automation id set from Label above, so the button's final
                // automation id is this fixed string.
                AutomationProperties.SetAutomationId(_galaxyPartitionAddinDropDownMenuButton, "Addins.ToolBarCollection.Addin");

                // Add our main ribbon "button" to the "Intrusion" group
                ribbonGroup.Items.Add(_galaxyPartitionAddinDropDownMenuButton);

                // Assigned last, so RibbonElement is only set once the tab, group and button have
                // all been built.
                RibbonElement = ribbon;
            }
            catch (Exception ex)
            {
                // Only the message is traced. The stack trace and inner exceptions are dropped.
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var button = sender as RibbonMenuButton;
                if (button != null)
                {
                    // The first click, or the priming call, fills the menu. Later clicks only
                    // refresh each item's enabled state, so verbs are never registered twice.
                    if (button.Items.Count == 0)
                    {
                        // The button has no dropdown items attached to it, so build the dropdown, based on all of our registered addin verbs
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "GalaxyPartitionAddin", typeof(GalaxyPartitionLite).FullName, button);
                    }
                    else
                    {
                        // Determine whether each addin verb from our button's drowndown list can be executed in its current context
                        foreach (var item in button.Items)
                        {
                            var ribbonMenuItem = item as RibbonMenuItem;
                            if (ribbonMenuItem != null)
                            {
                                // Items whose Tag is not an AddInVerb keep their current IsEnabled
                                // value.
                                var addInVerb = ribbonMenuItem.Tag as AddInVerb;
                                // CanExecute is evaluated on every mouse-up, so the enabled state
                                // follows the current context rather than the context at build
                                // time.
                                if (addInVerb != null) ribbonMenuItem.IsEnabled = addInVerb.CanExecute(_appServices);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        /// <summary>
        /// Same as ButtonPreviewMouseLeftButtonUp, but it builds from the "Object" group name and
        /// has no exception guard, so a failure here reaches the caller.
        /// </summary>
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var button = sender as RibbonMenuButton;
            if (button != null)
            {
                if (button.Items.Count == 0)
                {
                    // The button has no dropdown items attached to it, so build the dropdown, based on all of our registered addin verbs
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object", typeof(GalaxyPartitionLite).FullName, button);
                }
                else
                {
                    // Determine whether each addin verb from our button's drowndown list can be executed in its current context
                    foreach (var item in button.Items)
                    {
                        var ribbonMenuItem = item as RibbonMenuItem;
                        if (ribbonMenuItem != null)
                        {
                            var addInVerb = ribbonMenuItem.Tag as AddInVerb;
                            if (addInVerb != null) ribbonMenuItem.IsEnabled = addInVerb.CanExecute(_appServices);
                        }
                    }
                }
            }
        }

        private void WireUpCommands()
        {
            // No command bindings are supplied. Menu items act through the verbs attached by
            // BuildRibbonDropDown.
            bindings = null;
        }

        #endregion

        #region Implementation of ISystemClient

        private IAppServices _appServices;
        /// <summary>
        /// Order matters. _appServices must be set before CreateRibbonElements, because the priming
        /// call passes it to BuildRibbonDropDown and CanExecute.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;
            // If creation throws, the exception is only traced, and RibbonElement stays null or
            // keeps its earlier value.
            CreateRibbonElements();
            WireUpCommands();
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
        }

        public string InstanceId { get; private set; }
        #endregion
    }
}
