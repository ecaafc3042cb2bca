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

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyZoneAddin
{
    /// <summary>
    /// Supplies the ribbon tab, group and drop-down button for intrusion zone tools, and receives
    /// the host's start-up and shut-down calls.
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        #region Private Variables

        private RibbonMenuButton _galaxyZoneAddinDropDownMenuButton;
        #endregion

        #region Constructor
        public RibbonBarElements()
        {
         
        }
        #endregion

        #region Public Properties

        public DependencyObject RibbonElement { get; set; }
        public List<CommandBinding> bindings { get; set; }
        #endregion

        #region Private Methods
        private void CreateRibbonElements()
        {
            try
            {
                //  Create the top level "Ribbon"
                var ribbon = new Ribbon();

                //  Create a "Tab" that will house all the elements created under the "Ribbon"
                var tabAddIns = new RibbonTab
                {
                    Name = "Setup",
                    Header = ManagedResources.FindResourceString("GalaxyZoneAddin_Tab"),
                };

                //  Add the "Tab" into the "Ribbon"
                ribbon.Items.Add(tabAddIns);


                //  Create the "Group" to house the "Button"
                var groupAddIn = new RibbonGroup 
                { 
                    Name = "Intrusion",
                    Header = ManagedResources.FindResourceString("GalaxyZoneAddin_Group")
                };
                AutomationProperties.SetAutomationId(groupAddIn, groupAddIn.Name);

                //  Add the "Group" into the "Tab"
                tabAddIns.Items.Add(groupAddIn);


                //  Create the "Button" to launch the Add-In
                _galaxyZoneAddinDropDownMenuButton = new RibbonMenuButton
                {
                    Name = "GalaxyZoneAddinDropDownMenuButton",
                    Label = ManagedResources.FindResourceString("GalaxyZoneAddin_AddInDisplayName"),
                    LargeImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.LargeIconSize),
                    SmallImageSource = ManagedResources.FindResourceImageSource("_4232_Zone", GuiStaticLibrary.SmallIconSize),
                    ToolTipTitle = ManagedResources.FindResourceString("GalaxyZoneAddin_Tooltip"),
                    ToolTipDescription = ManagedResources.FindResourceString("GalaxyZoneAddin_TooltipDescription"),
                };
                AutomationProperties.SetAutomationId(_galaxyZoneAddinDropDownMenuButton, _galaxyZoneAddinDropDownMenuButton.Label);

                _galaxyZoneAddinDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;

                //  This is needed because wpf treats the leftmouse button up on a drop down arrow differently. WPF hookup was not working to 
                //  populate the drop down so just doing it manually
                ButtonPreviewMouseLeftButtonUp(_galaxyZoneAddinDropDownMenuButton, null);


                // This replaces the automation id set from the label above; the last call wins, so
                // this fixed id is the one the button carries.
                AutomationProperties.SetAutomationId(_galaxyZoneAddinDropDownMenuButton, "Addins.ToolBarCollection.Addin");

                //  Add the "Button" into the "Group"
                groupAddIn.Items.Add(_galaxyZoneAddinDropDownMenuButton);

                // Set only after the whole tree is complete, so the host never sees a partially
                // built ribbon.
                RibbonElement = ribbon;
            }
            catch (Exception ex)
            {
                // Any failure while building leaves RibbonElement unassigned, because it is only
                // set as the last step; the host then receives no ribbon from this add-in.
                Trace.WriteLine(@"Exception details:" + ex.Message);
            }
        }
        private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var objectTypeButton = sender as RibbonMenuButton;
                if (objectTypeButton != null)
                {
                    // An empty items list means the drop-down has not been built yet; only then is
                    // it built. On every later click the existing items are kept and only their
                    // enabled state is refreshed.
                    if (objectTypeButton.Items.Count == 0)
                    {
                        // _appServices must already be set here. Initialize assigns it before
                        // CreateRibbonElements, so that order must be kept.
                        GuiStaticLibrary.BuildRibbonDropDown(_appServices, "GalaxyZoneAddin", typeof (GalaxyZoneLite).FullName, objectTypeButton);
                    }
                    else
                    {
                        foreach (var item in objectTypeButton.Items)
                        {
                            var menuItem = item as RibbonMenuItem;

                            if (menuItem != null)
                            {
                                // Get the addin verb for this tool and determine whether its command can execute.
                                var addinVerb = menuItem.Tag as AddInVerb;
                                if (addinVerb != null)
                                {
                                    // Checked on every click, so a tool is enabled only while its
                                    // verb reports it can execute. Menu items whose Tag is not an
                                    // AddInVerb keep whatever state they already had.
                                    menuItem.IsEnabled = addinVerb.CanExecute(_appServices);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while building or refreshing is only traced, so a click never throws
                // into WPF input handling.
                Trace.WriteLine(@"Exception details:" + ex.Message);
            }
        }


        /// <summary>
        /// Same pattern as ButtonPreviewMouseLeftButtonUp but builds with the "Object" key and has
        /// no try/catch, so exceptions reach the caller.
        /// </summary>
        private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var objectTypeButton = sender as RibbonMenuButton;
            if (objectTypeButton != null)
            {
                if (objectTypeButton.Items.Count == 0)
                {
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object", typeof (GalaxyZoneLite).FullName, objectTypeButton);
                }
                else
                {
                    foreach (var item in objectTypeButton.Items)
                    {
                        var menuItem = item as RibbonMenuItem;

                        if (menuItem != null)
                        {
                            // Get the addin verb for this tool and determine whether its command can execute.
                            var addinVerb = menuItem.Tag as AddInVerb;
                            if (addinVerb != null)
                            {
                                menuItem.IsEnabled = addinVerb.CanExecute(_appServices);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Command Wire Up

        private void WireUpCommands()
        {
            // This add-in registers no command bindings; the host gets null rather than an empty
            // list.
            bindings = null;
        }
        #endregion

        #region ISystemClient interface
        private IAppServices _appServices;

        /// <summary>
        /// Called when the addin client is loaded into the client application. Should be used to setup anything needed
        /// by the client prior to its being used anywhere.
        /// </summary>
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            // Stored before the ribbon is created because the first drop-down build in
            // CreateRibbonElements reads this field.
            _appServices = appServices;

            InstanceId = uniqueInstance;

            CreateRibbonElements();
            WireUpCommands();
        }

        /// <summary>
        /// Called right before the client is about to be shutdown (usually when the application is about to close). Should be used
        /// to clean up anything that the client allocated in the Startup() or Initialize() methods.
        /// </summary>
        public void Shutdown()
        {

        }

        /// <summary>
        /// Called when the client is about to started (ie, run). This is when you do your constructor logic.
        /// </summary>
        public void Startup()
        {

        }

        /// <summary>
        /// Unique ID for this instance of this client.
        /// </summary>
        public string InstanceId { get; private set; }



        #endregion
    }
}
