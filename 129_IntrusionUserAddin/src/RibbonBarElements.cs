/*
 * Builds a ribbon with one tab, one group and one drop-down menu button for the intrusion user
 * add-in, and exposes it through RibbonElement for the host to show. Initialize stores the
 * services and instance id, then builds the ribbon and sets the command bindings to null. The
 * drop-down is filled lazily by the mouse-up handler: its first run builds the items, and later
 * runs refresh each item's enabled state from its verb. The handler is also called once directly
 * while the ribbon is built, so the items exist before any click. Exceptions while building or
 * refreshing are written to trace output and not rethrown.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.MiscControls;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using IntrusionLiteObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Threading;

namespace IntrusionUserAddin
{
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        public RibbonBarElements()
        {
            //nothing to do
        }

        /// <summary>
        /// Stays unset if CreateRibbonElements throws, because the ribbon is assigned only after
        /// every control has been added.
        /// </summary>
        public DependencyObject RibbonElement
        {
            get;
            set;
        }

        public List<CommandBinding> bindings { get; set; }
        /// <summary>
        /// Held as a field so the built button can still be reached after CreateRibbonElements
        /// returns.
        /// </summary>
        System.Windows.Controls.Ribbon.RibbonMenuButton itv2UserDropDownMenuButton;
        private void CreateRibbonElements()
        {
            try
            {
                var ribbon = new System.Windows.Controls.Ribbon.Ribbon();

                //Create the IX setup tab
                var ribbonTab = new System.Windows.Controls.Ribbon.RibbonTab()
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("UserAddin_AddInDisplayName")
                };
                ribbon.Items.Add(ribbonTab);

                //Create the add-in button group
                System.Windows.Controls.Ribbon.RibbonGroup ribbonGroup = new System.Windows.Controls.Ribbon.RibbonGroup()
                {
                    Name = "Intrusion",
                    Header = ManagedResources.FindResourceString("UserAddin_AddInDisplayName"),
                };
                // The group's automation id is its Name, "Intrusion", not the localized header.
                AutomationProperties.SetAutomationId(ribbonGroup, ribbonGroup.Name);
                ribbonTab.Items.Add(ribbonGroup);


                //Create the drop down button
                itv2UserDropDownMenuButton = new System.Windows.Controls.Ribbon.RibbonMenuButton()
                {
                    Name = "itv2UserDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("UserAddin_Label"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4242_User", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4242_User", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("UserAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("UserAddin_TooltipDescription")
                };
                // Uses the localized label as id, but the fixed id set further down overwrites
                // this value, so the later one is what automation sees.
                AutomationProperties.SetAutomationId(itv2UserDropDownMenuButton, itv2UserDropDownMenuButton.Label);

                //Add event handlers for PreviewMouseLeftButtonUp to refresh enabled statuses and populate drop down items initially if required
                itv2UserDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
                //Can't use event handler on objects that cannot be resolved at ribbon creation time, event manually call instead
                ButtonPreviewMouseLeftButtonUp(itv2UserDropDownMenuButton, null);

                // Wire up automation id for QA test automation
                AutomationProperties.SetAutomationId(itv2UserDropDownMenuButton, "Intrusion.User.ToolBarCollection.itv2UserDropDownMenuButton");


                //Add the buttons
                ribbonGroup.Items.Add(itv2UserDropDownMenuButton);

                // Reached only if every step above succeeded; after an exception RibbonElement
                // keeps whatever value it had before.
                this.RibbonElement = ribbon;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        /// <summary>
        /// The event args are never read, which is why the direct call during ribbon creation can
        /// pass null.
        /// </summary>
        void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //Populate the drop down list when it's clicked
                System.Windows.Controls.Ribbon.RibbonMenuButton button = sender as System.Windows.Controls.Ribbon.RibbonMenuButton;
                if (button != null)
                {
                    // An empty item list marks the drop-down as not yet built; if the build adds
                    // no items, the next click tries the build again instead of refreshing.
                    if (button.Items.Count == 0)
                    {
                        // Add the drop down items
                        GuiStaticLibrary.BuildRibbonDropDown(appServices, "ITV2UserAddin", typeof(Itv2UserLite).FullName, button);
                    }
                    else
                    {
                        foreach (var item in button.Items)
                        {
                            System.Windows.Controls.Ribbon.RibbonMenuItem menuItem = item as System.Windows.Controls.Ribbon.RibbonMenuItem;
                            if (menuItem != null)
                            {
                                // Only items tagged with an AddInVerb are touched; any other item
                                // keeps its current enabled state.
                                AddInVerb verbButton = menuItem.Tag as AddInVerb;
                                if (verbButton != null)
                                {
                                    // A verb whose CanExecute returns false leaves its item
                                    // disabled until a later click re-evaluates it.
                                    menuItem.IsEnabled = verbButton.CanExecute(appServices);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception details:" + ex.Message);
            }
        }

        private void WireUpCommands()
        {
            // No command bindings are offered to the host.
            this.bindings = null;
        }

        #region ISystemClient members

        /// <summary>
        /// appServices must be stored before CreateRibbonElements runs, because the direct call to
        /// the click handler passes it on to build the drop-down.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this.appServices = appServices;
            InstanceId = uniqueInstance;

            // The ribbon is built within Initialize, so RibbonElement has no value before
            // Initialize has run.
            CreateRibbonElements();
            WireUpCommands();
        }

        public void Shutdown()
        {
            /* nothing to do */
        }

        public void Startup()
        {
            /* nothing to do */
        }

        /// <summary>
        /// Null until Initialize runs; the click handler passes it both to the drop-down builder
        /// and to each verb's CanExecute.
        /// </summary>
        IAppServices appServices;

        public string InstanceId
        {
            get;
            private set;
        }
        #endregion
    }

}
