using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using TORLEVO.Enterprise.Client.Framework.Utilities;

namespace BRAVEBEX.Enterprise.Elevator.TK.CLMAddin
{
    /// <summary>
    /// Supplies the ribbon tab, group and drop-down button for the record type.
    /// </summary>
    public class RibbonBarElements : IRibbonAddin, ISystemClient
    {
        IAppServices _appServices;

        #region IRibbonAddin Members
        public DependencyObject RibbonElement { get; set; }
        public List<CommandBinding> bindings { get; set; }

        void CreateRibbonElements()
        {
            //Create entire ribbon object
            Ribbon ribbon = new Ribbon();

            // only create a single tab here but you will need to create something beyond this
            RibbonTab tab = new RibbonTab();
            // The tab and group Name values come from localized resources. WPF requires Name to be
            // a valid identifier, so the resource text must be one.
            tab.Name = ManagedResources.FindResourceString(@"TKCLMAddin_Setup");
            tab.Header = ManagedResources.FindResourceString(@"TKCLMAddin_Setup");
            ribbon.Items.Add(tab);
            
            // create a new group
            RibbonGroup group = new RibbonGroup();
            group.Name = ManagedResources.FindResourceString(@"TKCLMAddin_Header");
            group.Header = ManagedResources.FindResourceString(@"TKCLMAddin_Header");
            AutomationProperties.SetAutomationId(group, group.Name);
            tab.Items.Add(group);

            // create a button. Give it a tag to allow later lookups
            RibbonMenuButton addinDropDown = new RibbonMenuButton();
            // The Tag carries the record type's full name so that the button can be looked up
            // later.
            addinDropDown.Tag = typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite).FullName;
            addinDropDown.Name = @"TkClmAddinDropDownMenuButton";
            addinDropDown.Label = ManagedResources.FindResourceString(@"TKCLMAddin_MessageBoxCaption");
            addinDropDown.LargeImageSource = ManagedResources.FindResourceImageSource(@"4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.LargeIconSize);
            addinDropDown.SmallImageSource = ManagedResources.FindResourceImageSource(@"4615-ElevatorClearanceLandingMatrix", GuiStaticLibrary.SmallIconSize);
            addinDropDown.ToolTipTitle = ManagedResources.FindResourceString(@"TKCLMAddin_MessageBoxCaption");
            addinDropDown.ToolTipDescription = ManagedResources.FindResourceString(@"TKCLMAddin_Tooltip");
            addinDropDown.PreviewMouseLeftButtonUp += new MouseButtonEventHandler(button_PreviewMouseLeftButtonUp);
            // Calling the handler with null event args fills the drop-down once, at creation,
            // before any click happens.
            button_PreviewMouseLeftButtonUp(addinDropDown, null);
            AutomationProperties.SetAutomationId(addinDropDown, addinDropDown.Label);
            group.Items.Add(addinDropDown);
                        
            RibbonElement = ribbon;
        }

        /// <summary>
        /// The first call builds the menu. Later clicks only recompute each verb's enabled state
        /// against current permissions.
        /// </summary>
        void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            RibbonMenuButton addinDropDown = sender as RibbonMenuButton;
            if (addinDropDown != null && addinDropDown.Items.Count == 0)
            {
                GuiStaticLibrary.BuildRibbonDropDown(_appServices, @"TKClearanceLandingMatrixAddin", typeof(BRAVEBEX.Enterprise.Elevator.TK.LiteObjects.BelreRenESClearanceLandingMatrixLite).FullName, addinDropDown);
            }
            else if (addinDropDown != null && addinDropDown.Items.Count > 0)
            {
                foreach (object obj in addinDropDown.Items)
                {
                    RibbonMenuItem ribMI = obj as RibbonMenuItem;
                    if (ribMI != null)
                    {
                        AddInVerb adv = ribMI.Tag as AddInVerb;
                        if (adv != null)
                        {
                            ribMI.IsEnabled = adv.CanExecute(_appServices);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// At this point you could create the verbs needed by the user. The idea being that
        /// on the context/module change the addin is created and this functios is called to
        /// create the list of verbs for that entity, now up to the ribbon to update its buttons.
        /// </summary>
        void WireUpCommands()
        {
            
            // The ribbon supplies no command bindings, so this is null rather than an empty list.
            bindings = null;
        }

        #endregion

        #region ISystemClient Members
        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            _appServices = appServices;
            this.InstanceId = uniqueInstance;

            // _appServices must be assigned before this call, because building the ribbon fills
            // the drop-down straight away.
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

        #region ISystemClient Implementation
        /// <summary>
        /// This is a unique number given by the system whenever this Ribbon AddIn has been created.
        /// </summary>
        public string InstanceId { get; private set; }
        #endregion
    }
}
