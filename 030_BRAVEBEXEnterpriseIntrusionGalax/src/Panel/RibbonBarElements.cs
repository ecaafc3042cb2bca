using System;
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

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.Panel
{
	public class RibbonBarElements : IRibbonAddin, ISystemClient
	{
		// File Elements
		private RibbonMenuButton _galaxyPanelAddinDropDownMenuButton;

		#region Public Properties

		public DependencyObject RibbonElement { get; set; }

		/// <summary>
		/// All the command bindings for all the ribbon buttons
		/// </summary>
		public System.Collections.Generic.List<CommandBinding> bindings { get; set; }

		#endregion Public Properties

		#region CreateRibbonElements

		/// <summary>
		/// Creates the RibbonElements that the Ribbon System needs and sets them to RibbonElement
		/// </summary>
		private void CreateRibbonElements()
		{
			try
			{
				// Add a new tab to the Ribbon and add our groups & buttons to it.
				Ribbon this_ribbon = new Ribbon();
				// The tab and group names are fixed identifiers, while their headers come from
				// localised resources.
				RibbonTab bravebex_tab = new RibbonTab() { Name = "Setup", Header = ManagedResources.FindResourceString("GalaxyPanelAddin_Tab") };
				this_ribbon.Items.Add(bravebex_tab);

				RibbonGroup bravebexRibbonGroup = new RibbonGroup() { Name = "Intrusion", Header = ManagedResources.FindResourceString("GalaxyPanelAddin_Group") };
				AutomationProperties.SetAutomationId(bravebexRibbonGroup, bravebexRibbonGroup.Name);
				bravebex_tab.Items.Add(bravebexRibbonGroup);

				_galaxyPanelAddinDropDownMenuButton = new RibbonMenuButton
				{
					Name = "GalaxyPanelAddinDropDownMenuButton",
					Label = ManagedResources.FindResourceString("GalaxyPanelAddin_AddInDisplayName"),
					LargeImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.LargeIconSize),
					SmallImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.SmallIconSize),
					ToolTipTitle = ManagedResources.FindResourceString("GalaxyPanelAddin_Tooltip"),
					ToolTipDescription = ManagedResources.FindResourceString("GalaxyPanelAddin_TooltipDescription")
				};
				AutomationProperties.SetAutomationId(_galaxyPanelAddinDropDownMenuButton, _galaxyPanelAddinDropDownMenuButton.Label);
				_galaxyPanelAddinDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
				// Invoked once here with a null event argument so the menu is filled from the
				// available commands before the button is first shown; without it the first click
				// would only build the list, not refresh enabled states.
				ButtonPreviewMouseLeftButtonUp(_galaxyPanelAddinDropDownMenuButton, null);
				// This replaces the automation id set from the label above, so UI automation finds
				// the button by this fixed id.
				AutomationProperties.SetAutomationId(_galaxyPanelAddinDropDownMenuButton, "Addins.ToolBarCollection.Addin");
				bravebexRibbonGroup.Items.Add(_galaxyPanelAddinDropDownMenuButton);

				// Finished with all the elements we need for the Ribbon, we can set this to our RibbonElement now.
				RibbonElement = this_ribbon;
			}
			catch (Exception ex)
			{
				// Only the message is traced; the stack trace is not kept.
				Trace.WriteLine("Exception details:" + ex.Message);
			}
		}

		#endregion CreateRibbonElements

		#region Event Handlers

		private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				RibbonMenuButton ribbon_dropdown_button = sender as RibbonMenuButton;
				if (ribbon_dropdown_button != null)
				{
					// An empty menu is built once; on later clicks the existing items are kept and
					// only their enabled state is refreshed.
					if (ribbon_dropdown_button.Items.Count == 0)
					{
						GuiStaticLibrary.BuildRibbonDropDown(_appServices, "GalaxyPanelAddin", typeof(GalaxyPanelLite).FullName, ribbon_dropdown_button);
					}
					else
					{
						// this is how we make sure the enabled flag on the dropdownbutton is the same as every verb on its child items.
						foreach (object item in ribbon_dropdown_button.Items)
						{
							RibbonMenuItem menu_item = item as RibbonMenuItem;
							if (menu_item != null)
							{
								// Items whose tag is not an AddInVerb are left with whatever
								// enabled state they already have.
								AddInVerb add_in_verb = menu_item.Tag as AddInVerb;
								if (add_in_verb != null)
								{
									// Each item is re-checked on every click, so a command that
									// became unavailable since the last open shows as disabled.
									menu_item.IsEnabled = add_in_verb.CanExecute(_appServices);
								}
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
		/// Same build-or-refresh logic as the handler above but keyed on "Object", and without a
		/// try/catch, so an exception here reaches the caller.
		/// </summary>
		private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			RibbonMenuButton ribbon_dropdown_button = sender as RibbonMenuButton;
			if (ribbon_dropdown_button != null)
			{
				if (ribbon_dropdown_button.Items.Count == 0)
				{
					GuiStaticLibrary.BuildRibbonDropDown(_appServices, "Object", typeof(GalaxyPanelLite).FullName, ribbon_dropdown_button);
				}
				else
				{
					// this is how we make sure the enabled flag on the dropdownbutton is the same as every verb on its child items.
					foreach (object item in ribbon_dropdown_button.Items)
					{
						RibbonMenuItem menu_item = item as RibbonMenuItem;
						if (menu_item != null)
						{
							AddInVerb add_in_verb = menu_item.Tag as AddInVerb;
							if (add_in_verb != null)
							{
								menu_item.IsEnabled = add_in_verb.CanExecute(_appServices);
							}
						}
					}
				}
			}
		}
		#endregion Event Handlers

		#region WireUpCommands

		private void WireUpCommands()
		{
			// No command bindings are supplied; the menu items carry their own verbs in their
			// tags.
			bindings = null;
		}

		#endregion WireUpCommands

		#region ISystemClient implementation

		IAppServices _appServices;
		public string InstanceId { get; private set; }

		/// <summary>
		/// Initializes the RibbonBarElements by creating all the Ribbon Specific Elements and setting up the command bindings.
		/// </summary>
		/// <param name="appServices">Hook in for all AppServices. String Resource Manager, Image Resource Manager, Project and Command functions.</param>
		/// <param name="uniqueInstance">Each Instance has a unique string, this instances unique id</param>
		/// <param name="optionalArgs">Data set of optional arguments being passed into the Add_In via AddInManager.</param>
		public void Initialize(IAppServices appServices, string uniqueInstance, System.Data.DataSet optionalArgs)
		{
			// set our parameters to our class level objects.
			_appServices = appServices;
			// Must be set before the ribbon is built, because building the drop-down uses the
			// stored services.
			InstanceId = uniqueInstance;

			// Any failure while building is only traced, leaving RibbonElement unset rather than
			// failing initialisation.
			CreateRibbonElements();
			WireUpCommands();
		}

		public void Shutdown()
		{
		}

		public void Startup()
		{
		}

		#endregion ISystemClient implementation
	}
}
