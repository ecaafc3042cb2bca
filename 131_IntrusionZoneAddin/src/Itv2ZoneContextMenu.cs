/*
 * Builds a WPF context menu of add-in verbs for a zone. Initialize resolves the add-in type, which
 * defaults to "ITV2ZoneAddin" and is replaced when a non-empty Datatype argument is given. It then
 * fetches the verbs and adds one menu item per verb, in list order. A separator is inserted
 * whenever the group number rises. Verbs named "DenyExecuteClientAction" are collected into one
 * "ClientActions" submenu that goes last. Startup unloads the instance through the app services
 * stored by Initialize, so Initialize must run first.
 */
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace IntrusionZoneAddin
{
    public class Itv2ZoneContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Assigned only in Initialize; Startup dereferences it.
        /// </summary>
        private IAppServices appServices;

        public Itv2ZoneContextMenu()
        {
        }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            this.InstanceId = uniqueInstance;
            this.appServices = appServices;
            string addInFromType = "ITV2ZoneAddin";
            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue<string>(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dataType))
                {
                    addInFromType = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }
            // Separators depend on this list coming back ordered by group number.
            List<AddInVerb> listVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInFromType);
            MenuItem denyExecuteItem = null;
            // currentGroup holds the last group seen. Starting at 0 means a first verb whose group is above
            // 0 also gets a leading separator.
            int currentGroup = 0;
            int index = 0;
            foreach (AddInVerb verb in listVerbs)
            {
                // Separators are added only when the group number increases. Groups 0,0,1,1,2 give
                // separators before the first 1 and the first 2, while a lower group after a
                // higher one adds none.
                if (verb.GroupNumber > currentGroup)
                {
                    base.Items.Add(new Separator());
                    currentGroup = verb.GroupNumber;
                }
                MenuItem item = new MenuItem
                {
                    Header = verb.DisplayName,
                    Icon = verb.Icon,
                    IsEnabled = verb.CanExecute(appServices)
                };
                // Clicking calls the verb's own Execute directly. Tag keeps the verb so it can be
                // reached from the item.
                item.Click += new RoutedEventHandler(verb.Execute);
                item.Tag = verb;
                // index counts every verb, including those moved into the submenu, so automation
                // ids stay distinct when verbs share a name, e.g. ".X.0" and ".X.3".
                AutomationProperties.SetAutomationId(item, "Core.Event.DSCZoneContextMenu." + verb.CoreVerbFullName + "." + index.ToString(CultureInfo.InvariantCulture));
                // The name is compared without regard to case.
                if (string.Compare(verb.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created on the first matching verb only, so it is absent when
                    // no such verb exists.
                    if (denyExecuteItem == null)
                    {
                        denyExecuteItem = new MenuItem
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };
                        denyExecuteItem.Icon = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                    }
                    denyExecuteItem.Items.Add(item);
                }
                else
                {
                    base.Items.Add(item);
                }
                index++;
            }
            // Added after every other item, so it always appears below the last group.
            if (denyExecuteItem != null)
            {
                base.Items.Add(denyExecuteItem);
            }
        }

        public void Shutdown()
        {
        }

        public void Startup() 
        {
            // Needs InstanceId and appServices from Initialize; called earlier it would
            // dereference a null appServices.
            this.appServices.UnloadAddIn(this.InstanceId);
        }

        public string InstanceId { get; private set; }
    }
}
