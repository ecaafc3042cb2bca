using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using IntrusionLiteObjects;

namespace IntrusionZoneAddin
{
    /// <summary>
    /// Ribbon add-in for ITv2 Zone management.
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        private RibbonMenuButton itv2ZoneDropDownMenuButton;
        private IAppServices appServices; 

        public RibbonBarElements() { }

        /// <summary>
        /// Gets or sets the ribbon element.
        /// </summary>
        /// <value>The ribbon element.</value>
        public DependencyObject RibbonElement { get; set; }

        /// <summary>
        /// Gets or sets the bindings.
        /// </summary>
        /// <value>The bindings.</value>
        public List<CommandBinding> bindings { get; set; }

        // Create the ribbon elements.
        private void CreateRibbonElements()
        {
            // If any step throws, RibbonElement is left unset and the add-in shows no ribbon; the
            // exception message alone goes to the trace log.
            try
            {
                //Create a ribbon.
                Ribbon ribbon = new Ribbon();

                //Create a tab control into the ribbon, then make a group and put ribbon dropdown into it.
                RibbonTab tabControl = new RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("ZoneAddin_AddInDisplayName")
                };
                ribbon.Items.Add(tabControl);

                RibbonGroup groupControl = new RibbonGroup()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("ZoneAddin_AddInDisplayName")
                };
                AutomationProperties.SetAutomationId(groupControl, groupControl.Name);
                tabControl.Items.Add(groupControl);

                //Lets make a ribbon dropdown.
                itv2ZoneDropDownMenuButton = new RibbonMenuButton()
                {
                    Name = "itv2ZoneDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("ZoneAddin_Label"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("ZoneAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("ZoneAddin_TooltipDescription"),
                };
                AutomationProperties.SetAutomationId(itv2ZoneDropDownMenuButton, itv2ZoneDropDownMenuButton.Label);

                // Preview fires before the menu opens, so the enabled states are current when the
                // items are shown.
                itv2ZoneDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;

                //Make sure on a UI refresh that the buttons are configured right.
                ButtonPreviewMouseLeftButtonUp(itv2ZoneDropDownMenuButton, null);

                // Overrides the automation id set from the label above, so UI automation sees this
                // fixed id and not one that changes with the resource string.
                AutomationProperties.SetAutomationId(itv2ZoneDropDownMenuButton, "Intrusion.Zone.ToolBarCollection.itv2ZoneDropDownMenuButton");
                groupControl.Items.Add(itv2ZoneDropDownMenuButton);

                //The ribbon element we just created, assign it to our property
                RibbonElement = ribbon;
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Exception details:{ex.Message}");
            }
        }

        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Any failure is only traced, so a faulty verb stops the refresh loop partway and
            // items after it keep their previous enabled state.
            try
            {
                // Make sure the items in this button all have a context that can be executed.
                var button = sender as RibbonMenuButton;
                if (button != null)
                {
                    if (button.Items.Count == 0)
                    {
                        // Fills the menu only while it is empty. On later clicks the existing
                        // items are kept and only their enabled state is refreshed, so items are
                        // never built twice.
                        GuiStaticLibrary.BuildRibbonDropDown(appServices, "ITV2ZoneAddin", typeof(Itv2ZoneLite).FullName, button);
                    }
                    else
                    {
                        foreach (object item in button.Items)
                        {
                            //force a rerelease of commands so they show disabled till we want them.  The cast is another check
                            var ribbon = item as RibbonMenuItem;
                            if (ribbon != null)
                            {
                                var verb = ribbon.Tag as AddInVerb;
                                if (verb != null)
                                {
                                    // An item is enabled only while its verb says it can run now.
                                    // Items with no AddInVerb tag keep whatever state they had.
                                    ribbon.IsEnabled = verb.CanExecute(appServices);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"Exception details:{ex.Message}");
            }
        }

        private void WireUpCommands()
        {
            // This add-in supplies no command bindings; the menu items carry their own verbs.
            bindings = null;
        }


        /// <summary>
        /// Order matters: the services must be stored before the ribbon is built, because building
        /// the dropdown and checking each verb both use appServices.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this.appServices = appServices;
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

        public string InstanceId { get; private set; }
    }
}
