/*
 * Builds the WPF ribbon for an intrusion-panel add-in: a tab holding one group, which holds one
 * drop-down menu button. Initialize stores the app services, builds the ribbon, then clears the
 * command bindings. The button's preview mouse-up handler fills the drop-down on first use and
 * afterwards re-checks, on each click, whether each verb item can run. Exceptions in building and
 * in that handler are written to the trace output.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework;
using TORLEVO.Enterprise.Client.Framework.Interfaces;
using IntrusionLiteObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;

namespace IntrusionPanelAddin
{
	public class RibbonBarElements : IRibbonAddin, ISystemClient
	{
		private RibbonMenuButton itv2PanelDropDownMenuButton;
		private IAppServices appServices;

		public RibbonBarElements()
		{
		}

		public DependencyObject RibbonElement
		{
			get; set;
		}

		public List<CommandBinding> bindings
		{
			get; set;
		}

		private void CreateRibbonElements()
		{
			try
			{
				var ribbonElement = new Ribbon();
				var ribbonTab = new RibbonTab { Name = "Setup", Header = ManagedResources.FindResourceString("PanelAddin_AddInDisplayName") };
				ribbonElement.Items.Add(ribbonTab);
				var setupGroup = new RibbonGroup { Name = "Setup", Header = ManagedResources.FindResourceString("PanelAddin_AddInDisplayName") };
				AutomationProperties.SetAutomationId(setupGroup, setupGroup.Name);
				ribbonTab.Items.Add(setupGroup);

				// DROP DOWN
				itv2PanelDropDownMenuButton = new RibbonMenuButton
				{
					Name = "itv2PanelDropDownMenuButton",
					Label = ManagedResources.FindResourceString("PanelAddin_Label"),
					LargeImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.LargeIconSize),
					SmallImageSource = ManagedResources.FindResourceImageSource("_4233_IntrusionPanel", GuiStaticLibrary.SmallIconSize),
					ToolTipTitle = ManagedResources.FindResourceString("PanelAddin_Tooltip"),
					ToolTipDescription = ManagedResources.FindResourceString("PanelAddin_TooltipDescription")
				};
				AutomationProperties.SetAutomationId(itv2PanelDropDownMenuButton, itv2PanelDropDownMenuButton.Label);

				itv2PanelDropDownMenuButton.PreviewMouseLeftButtonUp += ButtonPreviewMouseLeftButtonUp;
				// Invoked directly with null event args, which the handler never reads, so the
				// drop-down is filled before first display because Items is still empty.
				ButtonPreviewMouseLeftButtonUp(itv2PanelDropDownMenuButton, null);

				// Replaces the label-based automation id set above with this fixed id.
				AutomationProperties.SetAutomationId(itv2PanelDropDownMenuButton, "Intrusion.Panel.ToolBarCollection.itv2PanelDropDownMenuButton");
				setupGroup.Items.Add(itv2PanelDropDownMenuButton);

				// Assigned last, so if any step above throws, RibbonElement keeps its previous
				// value.
				RibbonElement = ribbonElement;
			}
			catch (Exception exception)
			{
				Trace.WriteLine(@"Exception details:" + exception.Message);
			}
		}

		/// <summary>
		/// Fills the menu only when it has no items; otherwise enables each RibbonMenuItem whose
		/// Tag is an AddInVerb by asking that verb's CanExecute. Items with other tags keep their
		/// state.
		/// </summary>
		private void ButtonPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			try
			{
				if (sender is RibbonMenuButton button)
				{
					if (button.Items.Count == 0)
					{
						GuiStaticLibrary.BuildRibbonDropDown(appServices, @"ITV2PanelAddin", typeof(Itv2PanelLite).FullName, button);
					}
					else
					{
						foreach (var item in button.Items)
						{
							if (item is RibbonMenuItem ribbonMenuItem)
							{
								if (ribbonMenuItem.Tag is AddInVerb verb)
								{
									ribbonMenuItem.IsEnabled = verb.CanExecute(appServices);
								}
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				Trace.WriteLine(@"Exception details:" + exception.Message);
			}
		}

		/// <summary>
		/// Same flow as the handler above but with the "Panel" key, and without a try/catch, so
		/// exceptions reach the caller.
		/// </summary>
		private void ButtonZonePreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (sender is RibbonMenuButton button)
			{
				if (button.Items.Count == 0)
				{
					GuiStaticLibrary.BuildRibbonDropDown(appServices, "Panel", typeof(Itv2PanelLite).FullName, button);
				}
				else
				{
					foreach (var item in button.Items)
					{
						if (item is RibbonMenuItem ribbonMenuItem)
						{
							if (ribbonMenuItem.Tag is AddInVerb verb)
							{
								ribbonMenuItem.IsEnabled = verb.CanExecute(appServices);
							}
						}
					}
				}
			}
		}

		private void WireUpCommands()
		{
			// No command bindings are exposed to the host.
			bindings = null;
		}

		public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			// Must be set before CreateRibbonElements, because building the drop-down passes
			// appServices.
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

		public string InstanceId
		{
			get; private set;
		}
	}
}
