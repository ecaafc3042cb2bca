/*
 * Builds this add-in's ribbon contribution: a Ribbon holding one tab, one group and one menu
 * button, published through RibbonElement. Initialize keeps the app services and instance id,
 * builds the ribbon, then sets bindings to null. The button's left-button-up preview handler
 * passes an empty drop-down to GuiStaticLibrary.BuildRibbonDropDown. When the drop-down already
 * has items, the handler instead re-evaluates each verb-tagged menu item's enabled state against
 * the stored app services. Startup and Shutdown have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using System.Data;
using System.Diagnostics;
using TORLEVO.Enterprise.Client.Core.Objects;
using BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects;

namespace BRAVEBEX.Enterprise.Client.AlarmFWAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        /// <summary>
        /// Created in CreateRibbonElements; the click handler works on it through the sender
        /// argument, not through this field.
        /// </summary>
        private RibbonMenuButton AlarmFilterDropDownMenuButton;
        private RibbonGroup ribbonGroup;
        /// <summary>
        /// Set by Initialize before the ribbon is built, because the handler run during creation
        /// already passes it to BuildRibbonDropDown.
        /// </summary>
        private IAppServices appServices;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonBarElements"/> class.
        /// </summary>
        public RibbonBarElements()
        {
        }

        /// <summary>
        /// Stays null if ribbon creation throws, since it is assigned only as the final step of the
        /// try block.
        /// </summary>
        public DependencyObject RibbonElement { get; set; }
        public List<CommandBinding> bindings { get; set; }

        //Create the ribbon items
        //---------------------------------------------------------------------
        /// <summary>
        /// Creates the ribbon elements.
        /// </summary>
        private void CreateRibbonElements()
        {
            try
            {
                // A new Ribbon is created on each call, so calling Initialize again replaces
                // RibbonElement and the group and button fields.
                Ribbon rib = new Ribbon();

                RibbonTab rt = new RibbonTab { Name = "Setup", Header = ManagedResources.FindResourceString("AlarmFilterAddin_AddInDisplayName") };
                rib.Items.Add(rt);

                ribbonGroup = new RibbonGroup { Name = "AlarmFilter", Header = ManagedResources.FindResourceString("AlarmFilterAddin_Label") };
                AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);
                rt.Items.Add(ribbonGroup);


                AlarmFilterDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "AlarmFilterDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("AlarmFilterAddin_Label"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("AlarmFilterAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("AlarmFilterAddin_TooltipDescription")
                };
                // This id, taken from the localized label, is replaced by the fixed id assigned
                // just before the button is added to the group.
                AutomationProperties.SetAutomationId(AlarmFilterDropDownMenuButton, AlarmFilterDropDownMenuButton.Label);

                AlarmFilterDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;

                // Runs the handler once with null event args so the drop-down is handed to
                // BuildRibbonDropDown before any click. The handler never reads e, so null is
                // accepted.
                ButtonPreviewMouseLeftButtonUp(AlarmFilterDropDownMenuButton, null);

                AutomationProperties.SetAutomationId(AlarmFilterDropDownMenuButton, "Intrusion.AlarmFilter.ToolBarCollection.AlarmFilters");
                ribbonGroup.Items.Add(AlarmFilterDropDownMenuButton);

                RibbonElement = (DependencyObject)rib;
            }
            catch (Exception ex)
            {
                // Failures are only traced, and Initialize carries on to WireUpCommands as if
                // creation had succeeded.
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }
        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var alarmFilterDropDownMenuButton = sender as RibbonMenuButton;
                if (alarmFilterDropDownMenuButton != null)
                {
                    // An empty drop-down goes to BuildRibbonDropDown under the key
                    // "AlarmFilterAddin" with the AlarmFilterLite type name. Any other count means
                    // the items already exist, so only their enabled state is refreshed.
                    if (alarmFilterDropDownMenuButton.Items.Count == 0)
                    {
                        GuiStaticLibrary.BuildRibbonDropDown(appServices, "AlarmFilterAddin", typeof(AlarmFilterLite).FullName, alarmFilterDropDownMenuButton);
                        return;
                    }
                    else
                    {
                        // Only RibbonMenuItem entries whose Tag is an AddInVerb are touched. Other
                        // items keep whatever IsEnabled they had. For example, with three items of
                        // which one has a string Tag, only the other two are re-evaluated.
                        foreach (var item in alarmFilterDropDownMenuButton.Items)
                        {
                            var ribbonMenuItem = item as RibbonMenuItem;
                            if (ribbonMenuItem != null)
                            {
                                var verb = ribbonMenuItem.Tag as AddInVerb;
                                if (verb != null)
                                    ribbonMenuItem.IsEnabled = verb.CanExecute(appServices);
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
        /// Does the same work as ButtonPreviewMouseLeftButtonUp, but builds with the key
        /// "AlarmFilter" and has no try/catch, so exceptions reach the caller.
        /// </summary>
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var alarmFilterDropDownMenuButton = sender as RibbonMenuButton;
            if (alarmFilterDropDownMenuButton != null)
            {
                if (alarmFilterDropDownMenuButton.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(appServices, "AlarmFilter", typeof(AlarmFilterLite).FullName, alarmFilterDropDownMenuButton);
                    return;
                }
                foreach (var item in alarmFilterDropDownMenuButton.Items)
                {
                    var ribbonMenuItem = item as RibbonMenuItem;
                    if (ribbonMenuItem != null)
                    {
                        var verb = ribbonMenuItem.Tag as AddInVerb;
                        if (verb != null)
                            ribbonMenuItem.IsEnabled = verb.CanExecute(appServices);
                    }
                }
            }
        }


        //---------------------------------------------------------------------
        /// <summary>
        /// Wires up toolbar commands.
        /// </summary>
        private void WireUpCommands()
        {
            // No command bindings are exposed, so the host receives null rather than an empty
            // list.
            bindings = null;
        }
        //---------------------------------------------------------------------

        /// <summary>
        /// Initializes the specified app services.
        /// </summary>
        /// <param name="appServices">The app services.</param>
        /// <param name="uniqueInstance">The unique instance.</param>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Must come before CreateRibbonElements, which triggers the handler that uses these
            // services.
            this.appServices = appServices;
            // InstanceId is assigned before creation, so it is set even if building the ribbon
            // fails.
            InstanceId = uniqueInstance;
            CreateRibbonElements();
            WireUpCommands();
        }

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        public void Shutdown()
        {
        }

        /// <summary>
        /// Startups this instance.
        /// </summary>
        public void Startup()
        {           
        }


        /// <summary>
        /// Gets the instance identifier.
        /// </summary>
        /// <value>The instance identifier.</value>
        public string InstanceId { get; private set; }
    }
}
