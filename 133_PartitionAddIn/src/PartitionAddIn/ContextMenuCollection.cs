/*
 * Fills a WPF context menu with one item for each verb the host returns for "PartitionAddin", with
 * separators between groups. All items are built in Initialize; Startup and Shutdown do nothing.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;

using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace PartitionAddIn
{
	[AddIn(null, Version = "1.0.0.0")]
	public class ContextMenuCollection : ContextMenu, ISystemClient
	{
		#region[Declaration]
		IAppServices _appServices;
		#endregion[Declaration]
		#region[Constructors]
		public ContextMenuCollection()
	    {
	    }
		#endregion[Constructors]

		#region[Public Methods]
		public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
		{
			this._appServices = appServices;
			this.InstanceId = uniqueInstance;						

			List<AddInVerb> contextMenus = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, "PartitionAddin");

			int groupIndex = 0;
			foreach (AddInVerb contextMenu in contextMenus)
			{
				// A separator is added whenever a verb's GroupNumber rises above the highest seen
				// so far. For example, groups 0,0,1,2 get separators before the first 1 and before
				// the 2, and a lower number that follows a higher one adds none.
				if (contextMenu.GroupNumber > groupIndex)
				{
					Items.Add(new Separator());
					groupIndex = contextMenu.GroupNumber;
				}
				var menuItem = new MenuItem();
				menuItem.Header = contextMenu.DisplayName;
				menuItem.Icon = contextMenu.Icon;
				// The enabled state is computed once, while the menu is built.
				menuItem.IsEnabled = contextMenu.CanExecute(appServices);
				menuItem.Click += contextMenu.Execute;
				menuItem.Tag = contextMenu;
				Items.Add(menuItem);
			}
		}

		public void Shutdown()
		{
		}
		public void Startup()
		{
		}
		#endregion[Public Method/s]
		#region[Properties]
		public string InstanceId { get; private set; }
		#endregion[Properties]
	}
}
