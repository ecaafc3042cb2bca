/*
 * Builds a WPF ribbon with one "Setup" tab, one group and one menu button for the elevator-action
 * lite type, and exposes it through RibbonElement. Initialize stores the host services and
 * instance id, builds the ribbon, then runs WireUpCommands, so it must run before RibbonElement is
 * read. The button's drop-down is filled once while the ribbon is built. Later left-button
 * releases only refresh whether each menu item is enabled. Startup and Shutdown do nothing.
 */
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using Microsoft.Windows.Controls.Ribbon;
using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

namespace BRAVEBEX.Enterprise.Elevator.TK.ElevatorActionAddin
{
	public class RibbonBarElements : ISystemClient, IRibbonAddin
	{
		/// <summary>
		/// Host services from Initialize, null until then. Both filling the drop-down and the
		/// per-item CanExecute checks pass it on.
		/// </summary>
		private IAppServices _appServices;

		public RibbonBarElements()
		{
		}

		/// <summary>
		/// Holds the Ribbon root once CreateRibbonElements finishes; null before Initialize.
		/// </summary>
		public DependencyObject RibbonElement { get; set; }
		public List<CommandBinding> bindings { get; set; }

		#region Buid the ribbon elements
		/// <summary>
		/// build up the elements of the ribbon that are not part of the initial creation of the toolbar
		/// </summary>
		private void CreateRibbonElements()
		{
			bindings = new List<CommandBinding>();

			//create new ribbon
			var addinRibbon = new Ribbon();

			const string tabName = "Setup";
			var addinRibbonTab = new RibbonTab
			{
				Name = tabName,
				Header = tabName
			};

			//Tabs Collection
			addinRibbon.Items.Add(addinRibbonTab);

			//create group
			var belreRenElevatorActionGroup = new RibbonGroup
			{
				Name = ManagedResources.FindResourceString("TKDLMAddin_Header"),
				Header = ManagedResources.FindResourceString("TKDLMAddin_Header")
			};
			// The automation id is the localized group name, so it changes with the resource
			// language.
			AutomationProperties.SetAutomationId(belreRenElevatorActionGroup, belreRenElevatorActionGroup.Name);

			//add the group to the ribbon
			addinRibbonTab.Items.Add(belreRenElevatorActionGroup);

			// MAIN REFERENCE FOR CONTROL ATTRIBUTES http://www.codeplex.com/wpfribbon/Wiki/View.aspx?title=Ribbon%20User%20Guide
			var belreRenElevatorActionRibbonMenuButton = new RibbonMenuButton
			{
				Tag = typeof(BelreRenElevatorActionLite).FullName,
				Name = @"TkActionRibbonMenuButton",
				Label = ManagedResources.FindResourceString(typeof(BelreRenElevatorActionLite).FullName),
				LargeImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.LargeIconSize),
				SmallImageSource = ManagedResources.FindResourceImageSource("gpiaction", GuiStaticLibrary.SmallIconSize),
				ToolTipTitle = ManagedResources.FindResourceString("TkPanelDeviceTooltip"),
				ToolTipDescription = ManagedResources.FindResourceString("TkPanelDeviceTooltipDescription")
			};
			belreRenElevatorActionRibbonMenuButton.PreviewMouseLeftButtonUp += button_PreviewMouseLeftButtonUp;
			// Calls the handler directly so the drop-down is filled at build time; the handler
			// never reads its event args, so passing null is acceptable here.
			button_PreviewMouseLeftButtonUp(belreRenElevatorActionRibbonMenuButton, null);

			AutomationProperties.SetAutomationId(belreRenElevatorActionRibbonMenuButton, belreRenElevatorActionRibbonMenuButton.Label);
			belreRenElevatorActionGroup.Items.Add(belreRenElevatorActionRibbonMenuButton);

            this.RibbonElement = addinRibbon;
		}

		private void button_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			var ribbonButton = sender as RibbonMenuButton;
			if (ribbonButton != null)
			{
				// An empty item list means the drop-down has not been built yet. Otherwise the
				// existing items are only re-enabled or disabled.
				if (ribbonButton.Items.Count == 0)
					GuiStaticLibrary.BuildRibbonDropDown(this._appServices, "TkElevatorActionAddin", typeof(BelreRenElevatorActionLite).FullName, ribbonButton);
				else
				{
					foreach (var item in ribbonButton.Items)
					{
						var menuItem = item as RibbonMenuItem;
						if (menuItem != null)
						{
							// Requires each RibbonMenuItem's Tag to hold an AddInVerb. The item
							// stays enabled only while that verb reports it can run against the
							// current services.
							menuItem.IsEnabled = (menuItem.Tag as AddInVerb).CanExecute(this._appServices);
						}
					}
				}

				}
		}

		public void ExecPaneAddinButton(object sender, ExecutedRoutedEventArgs e)
		{
			MessageBox.Show("SystemValues command executed by " + e.Source);
		}

		public void PaneAddinButtonCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Always allows the command, so the binding never disables its source.
			e.CanExecute = true;
		}

		private static RoutedCommand PaneAddinButtonCommand =
		   new RoutedCommand("PaneAddinButtonCommand", typeof(RibbonBarElements));

		#endregion //Build the ribbon elements

		#region Wire up commands
		private void WireUpCommands()
		{
			// Replaces the list created in CreateRibbonElements, so bindings is null once
			// Initialize returns.
			bindings = null;
		}
		#endregion

		#region ISystemClient Members


		public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			// Assigned before CreateRibbonElements because building the drop-down during
			// construction already needs the services.
			this._appServices = appServices;
			this.InstanceId = uniqueInstance;

			//before the ribbon is built, perform any element creation that is not part of the initial toolbar structure
			CreateRibbonElements();

			//wire up any inline commands (not commands that are defined as classes that use and implement the ICommand interface)
			WireUpCommands();
		}

		public void Shutdown()
		{
		}

		public void Startup()
		{
		}

		#region Properties
		/// <summary>
		/// Set only by Initialize; null before it runs.
		/// </summary>
		public string InstanceId
		{
			get;
			private set;
		}
		#endregion
		#endregion
	}
}
