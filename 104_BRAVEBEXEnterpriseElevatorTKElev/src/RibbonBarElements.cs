using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Automation;
using System.Windows.Controls.Ribbon;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework.AddInView;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorAddin
{
    /// <summary>
    /// Adds a setup tab to the ribbon. The tab holds one drop-down button whose items are the verbs
    /// for BelreRenESLite.
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        private IAppServices _appServices;
        #region IRibbonAddin Members
        /// <summary>
        /// gets ribbons element display area. 
        /// </summary>
        public DependencyObject RibbonElement { get; set; }
        /// <summary>
        /// gets list of keys ids. which are same as WPF . .context menu or 
        /// anything declared in the GUI window
        /// </summary>
        public List<CommandBinding> bindings { get; set; }
        /// <summary>
        /// to construct the custom gui.
        /// </summary>
        private void CreateRibbonElements()
        {
            //creating the Main ribbon component..Which will hold the tabs
            System.Windows.Controls.Ribbon.Ribbon ribbon = new System.Windows.Controls.Ribbon.Ribbon();

            //another custom tab for client side stuff
            RibbonTab setupTab = new RibbonTab();
            setupTab.Name = ManagedResources.FindResourceString("LORMETROSystemAddin_Setup");
            setupTab.Header = ManagedResources.FindResourceString("LORMETROSystemAddin_Setup");
            ribbon.Items.Add(setupTab);

            //one more custom group which will
            RibbonGroup esSetupGroup = new RibbonGroup();
            esSetupGroup.Name = ManagedResources.FindResourceString("TKElevatorSystemAddin_Header");
            esSetupGroup.Header = ManagedResources.FindResourceString("TKElevatorSystemAddin_Header");

            // The group name comes from a resource string, so the automation id depends on the
            // current language.
            AutomationProperties.SetAutomationId(esSetupGroup, esSetupGroup.Name);

            //adding the grp into the ribboon..esSetupGroup
            setupTab.Items.Add(esSetupGroup);

            RibbonMenuButton commonTaskDropDownButton = new RibbonMenuButton();
            // The Tag carries the lite type name the drop-down's verbs belong to.
            commonTaskDropDownButton.Tag = typeof(BelreRenESLite).FullName;
            commonTaskDropDownButton.Name = "TkElevatorAddinDropDownMenuButton";
            commonTaskDropDownButton.Label = ManagedResources.FindResourceString("LORMETROSystemAddin_Label"); // "Drop Down";
            commonTaskDropDownButton.LargeImageSource = ManagedResources.FindResourceImageSource("4605-Elevator", GuiStaticLibrary.LargeIconSize);
            commonTaskDropDownButton.SmallImageSource = ManagedResources.FindResourceImageSource("4605-Elevator", GuiStaticLibrary.SmallIconSize);
            commonTaskDropDownButton.ToolTipTitle = ManagedResources.FindResourceString("LORMETROSystemAddin_Label");
            commonTaskDropDownButton.ToolTipDescription = ManagedResources.FindResourceString("TKElevatorSystemAddin_Description");

            //hooking up events
            commonTaskDropDownButton.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(button_PreviewMouseLeftButtonUp);
            // Called directly with no event args to fill the drop-down once before it is first
            // shown. The handler never reads its event args, so null is allowed here.
            button_PreviewMouseLeftButtonUp(commonTaskDropDownButton, null);

            // Uses the localized label as the automation id.
            AutomationProperties.SetAutomationId(commonTaskDropDownButton, commonTaskDropDownButton.Label);

            esSetupGroup.Items.Add(commonTaskDropDownButton);

            //assign the ribbon element, the docking TK Elevator clients has 
            //created with the ribboon.....
            RibbonElement = ribbon;
        }

        /// <summary>
        /// Drop Down Button for setting up elevator number etc
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only a RibbonMenuButton sender is handled. Anything else is ignored.
            var ribbon_menu_button = sender as RibbonMenuButton;
            if (ribbon_menu_button != null)
            {
                //lazy loading check, if we dont have any ribbon in the top level..lets fill it up.
                if (ribbon_menu_button.Items.Count == 0)
                {
                    //will use the server addin for this operation, as the Verb list needs to be cahced
                    GuiStaticLibrary.BuildRibbonDropDown(_appServices, "TKElevatorAddin", typeof(BelreRenESLite).FullName, ribbon_menu_button);
                }
                else
                {
                    //if the verbs are there , then will check if the verbs are enabled..
                    //as when this ribbon items are clicked. the selected device might have changed.
                    //so the verb might belong to another component...

                    foreach (object obj_item in ribbon_menu_button.Items)
                    {
                        var ribbon_menu_item = obj_item as RibbonMenuItem;
                        if (ribbon_menu_item != null)
                        {
                            // Items whose Tag is not an AddInVerb are left in their current
                            // enabled state.
                            var verb = ribbon_menu_item.Tag as AddInVerb;
                            if (verb != null)
                            {
                                //sets teh verb enable flag based on enabled or disabled
                                ribbon_menu_item.IsEnabled = verb.CanExecute(_appServices);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method wires commands & the rest of  controls(if context menu or key press
        /// </summary>
        private void WireUpCommands()
        {
            // No command bindings are supplied by this add-in.
            bindings = null;
        }
        #endregion

        #region ISystemClient Members

        public string InstanceId { get; private set; }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            InstanceId = uniqueInstance;
            // _appServices must be set before this call, because building the drop-down uses it.
            CreateRibbonElements();
            WireUpCommands();
        }

        public void Shutdown()
        {
        }

        public void Startup()
        {
        }
        #endregion
    }
}
