/*
 * Builds a WPF ribbon with one tab, one group and a single drop-down menu button for partition
 * actions, and hands it to the host through the RibbonElement property. Initialize stores the app
 * services and instance id first, then builds the ribbon and sets the command bindings to null.
 * The button's left-button-release handler fills the drop-down the first time it finds the menu
 * empty. On later releases it only refreshes each verb item's enabled state.
 */
using System;
using System.AddIn;
using System.ComponentModel.Design;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;


using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using IntrusionLiteObjects;
using System.Diagnostics;
using System.Data;
using System.Collections.Generic;

namespace PartitionAddin
{
    /// <summary>
    /// Create Ribbon Bar items for the ITV2 Partition Add-in
    /// </summary>
    [AddIn("Partition Add-in Ribbon Bar 2.0 - ITV2", Version = "1.0.0.0")]
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        private System.Windows.Controls.Ribbon.RibbonMenuButton itv2PartitionDropDownMenuButton = null;
        /// <summary>
        /// Set by Initialize and passed to BuildRibbonDropDown and to each verb's CanExecute, so it
        /// must be assigned before CreateRibbonElements runs.
        /// </summary>
        private IAppServices appServices = null;

        /// <summary>
        /// create our user controls and make them visible to the ClientAppServices
        /// </summary>
        private void CreateRibbonElements()
        {
            // Any failure is only traced, so RibbonElement stays unassigned and the host gets no
            // ribbon from this add-in.
            try
            {
                Ribbon ribbon = new Ribbon();
                
                RibbonTab ribbonTab = new RibbonTab { Name = "Setup", Header = ManagedResources.FindResourceString("PartitionAddin_AddInDisplayName") };
                ribbon.Items.Add(ribbonTab);

                RibbonGroup partitionRibbonGroup = new RibbonGroup { Name = "Setup", Header = ManagedResources.FindResourceString("PartitionAddin_AddInDisplayName") };
                AutomationProperties.SetAutomationId(partitionRibbonGroup, partitionRibbonGroup.Name);
                ribbonTab.Items.Add(partitionRibbonGroup);

                itv2PartitionDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "itv2PartitionDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("PartitionAddin_Label"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4230_Partition", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4230_Partition", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("PartitionAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("PartitionAddin_TooltipDescription")
                };
                AutomationProperties.SetAutomationId(itv2PartitionDropDownMenuButton, itv2PartitionDropDownMenuButton.Label);
                // Together with the direct call below, the drop-down is populated once at
                // creation, and later releases take the refresh branch of the handler.
                itv2PartitionDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
                // set the initial state of menu items
                ButtonPreviewMouseLeftButtonUp(itv2PartitionDropDownMenuButton, null);

                // Overwrites the label-based automation id set above with a fixed string, so the
                // id no longer depends on the localized label text.
                AutomationProperties.SetAutomationId(itv2PartitionDropDownMenuButton, "Intrusion.Partition.ToolBarCollection.itv2PartitionDropDownMenuButton");

                partitionRibbonGroup.Items.Add(itv2PartitionDropDownMenuButton);
                
                RibbonElement = ribbon;
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception details:" + exception.Message);
            }
        }

        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Senders that are not a RibbonMenuButton are ignored.
                var button = sender as RibbonMenuButton;
                if (button != null)
                {
                    // An empty item list means the menu has not been built yet.
                    // BuildRibbonDropDown is given the add-in key and the full type name of
                    // Itv2PartitionLite. If it adds no items, the next release tries to build the
                    // menu again.
                    if (button.Items.Count == 0)
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(appServices, "ITV2PartitionAddin", typeof(Itv2PartitionLite).FullName, button);
                    }
                    else // Just toggle grayed   
                    {
                        // Each menu item is re-evaluated against the current app services on every
                        // release, so enabled states follow the current application state.
                        foreach (var item in button.Items)
                        {
                            var menuItem = item as RibbonMenuItem;
                            if (menuItem != null)
                            {
                                // Items that are not RibbonMenuItem, or whose Tag is not an
                                // AddInVerb, keep whatever enabled state they already have.
                                var verb = menuItem.Tag as AddInVerb;
                                if (verb != null)
                                {
                                    menuItem.IsEnabled = verb.CanExecute(appServices);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception details:" + exception.Message);
            }
        }

        public DependencyObject RibbonElement { get; set; }
        /// <summary>
        /// Command bindings the host may read. WireUpCommands leaves this null, so the add-in
        /// contributes no bindings.
        /// </summary>
        public List<System.Windows.Input.CommandBinding> bindings { get; set; }

        private void WireUpCommands()
        {
            bindings = null;
        }

        public void Initialize(IAppServices appServicesParam, string uniqueInstance, DataSet optionalArgs)
        {
            // This must come before CreateRibbonElements, because building the drop-down and
            // evaluating the verbs both read appServices.
            appServices = appServicesParam;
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
        /// Set only by Initialize, from the uniqueInstance argument.
        /// </summary>
        public string InstanceId { get; private set; }
    }
}
