/*
 * Builds a ribbon tab for the add-in and publishes it through RibbonElement. The tab holds one
 * group, and the group holds a single drop-down menu button. Initialize stores the app services
 * and instance id before building the ribbon, so the services are ready when the drop-down is
 * first filled. The button's left-button-up preview handler fills the drop-down while it is empty.
 * Otherwise it re-evaluates each menu item's enabled state from the AddInVerb in its Tag. Errors
 * while building or handling are written to the trace output instead of being thrown.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using IntrusionLiteObjects;
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

namespace ITV2ActionsAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        /// <summary>
        /// Assigned only in CreateRibbonElements; null until Initialize runs.
        /// </summary>
        private RibbonMenuButton itv2ActionDropDownMenuButton;
        private IAppServices _appServices;

        public RibbonBarElements()
        {
        }

        /// <summary>
        /// Stays unset if building the ribbon throws, because the assignment is the last step of
        /// CreateRibbonElements.
        /// </summary>
        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// WireUpCommands sets this to null, so the add-in exposes no command bindings.
        /// </summary>
        public List<CommandBinding> bindings { get; set; }

        private void CreateRibbonElements()
        {
            try
            {
                var ribbon = new Ribbon();

                var ribbonTab = new RibbonTab
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("ITV2ActionAddin_AddInDisplayName")
                };

                ribbon.Items.Add(ribbonTab);

                var ribbonGroup = new RibbonGroup
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("ITV2ActionAddin_AddInDisplayName")
                };

                // The group's automation id is its Name, "Setup", the same name the tab uses.
                AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);

                ribbonTab.Items.Add(ribbonGroup);


                itv2ActionDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "itv2ActionDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("ITV2ActionAddin_Title"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("gpiaction",GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("gpiaction",GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("ITV2ActionAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("ITV2ActionAddin_TooltipDescription")
                };
                AutomationProperties.SetAutomationId(itv2ActionDropDownMenuButton, itv2ActionDropDownMenuButton.Label);
                itv2ActionDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
                // Called directly, with null event args, to fill the drop-down at creation time.
                // The handler reads only the sender, so the null args are never dereferenced.
                ButtonPreviewMouseLeftButtonUp(itv2ActionDropDownMenuButton, null);

                // This replaces the label-based id set above. UI automation therefore finds the
                // button by this fixed path, whatever the localized label text is.
                AutomationProperties.SetAutomationId(itv2ActionDropDownMenuButton,
                    "Addins.ToolBarCollection.itv2ActionDropDownMenuButton");
                ribbonGroup.Items.Add(itv2ActionDropDownMenuButton);

                // Because this comes last, a failure anywhere above leaves RibbonElement unset.
                RibbonElement = ribbon;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // With no items yet, the drop-down is built for the "ITV2ActionsAddin" category
                // and the ITV2ActionLite type. Otherwise each item's enabled state is recomputed
                // on every click, so availability reflects the current state of the app services.
                var ribbonMenuButton = sender as RibbonMenuButton;
                //Create the dropdown list
                if (ribbonMenuButton != null)
                    if (ribbonMenuButton.Items.Count == 0)
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "ITV2ActionsAddin",
                            typeof(ITV2ActionLite).FullName, ribbonMenuButton);
                    else
                        foreach (var item in ribbonMenuButton.Items)
                        {
                            var ribbonMenuItem = item as RibbonMenuItem;
                            if (ribbonMenuItem != null)
                            {
                                // An item keeps its current enabled state if it is not a
                                // RibbonMenuItem or its Tag is not an AddInVerb.
                                var addInVerb = ribbonMenuItem.Tag as AddInVerb;
                                if (addInVerb != null) ribbonMenuItem.IsEnabled = addInVerb.CanExecute(_appServices);
                            }
                        }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        /// <summary>
        /// Uses the same build-or-refresh logic as ButtonPreviewMouseLeftButtonUp, but with the
        /// "Object" category and no exception handling, so errors propagate to whoever raised the
        /// event.
        /// </summary>
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var ribbonMenuButton = sender as RibbonMenuButton;
            //Create the dropdown list
            if (ribbonMenuButton != null)
                if (ribbonMenuButton.Items.Count == 0)
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object", typeof(ITV2ActionLite).FullName, ribbonMenuButton);
                else
                    foreach (var item in ribbonMenuButton.Items)
                    {
                        var ribbonMenuItem = item as RibbonMenuItem;
                        if (ribbonMenuItem != null)
                        {
                            var addInVerb = ribbonMenuItem.Tag as AddInVerb;
                            if (addInVerb != null) ribbonMenuItem.IsEnabled = addInVerb.CanExecute(_appServices);
                        }
                    }
        }

        private void WireUpCommands()
        {
            bindings = null;
        }

        /// <summary>
        /// The services must be stored before CreateRibbonElements, because building the drop-down
        /// during creation passes _appServices.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;
            // If ribbon creation fails, the error is only traced, and WireUpCommands still runs
            // afterwards.
            CreateRibbonElements();
            WireUpCommands();
        }

        /// <summary>
        /// Startup and Shutdown do nothing; all setup happens in Initialize.
        /// </summary>
        public void Shutdown()
        {
        }

        public void Startup()
        {
        }

        /// <summary>
        /// Holds the uniqueInstance value passed to Initialize; null before that call.
        /// </summary>
        public string InstanceId { get; private set; }
    }
}
