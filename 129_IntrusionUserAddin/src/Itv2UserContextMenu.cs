// Context menu of an ITV2 panel user: the verbs the user add-in offers, written after the output add-in's (040) menu.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Automation;
using System.Windows.Controls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
namespace IntrusionUserAddin
{
    /// <summary>
    /// Fills its items from the add-in's verbs in Initialize; Startup hands InstanceId to
    /// UnloadAddIn, so Initialize must run before Startup.
    /// </summary>
    public class Itv2UserContextMenu : ContextMenu, ISystemClient
    {
        private IAppServices _appServices;

        public Itv2UserContextMenu() : base()
        {
        }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;
            string addInName = "ITV2UserAddin";

            if (Utilities.HasArg(optionalArgs, "Datatype"))
            {
                string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
                if (!string.IsNullOrEmpty(dataType))
                {
                    // The add-in name comes from the data type when one is given; otherwise it
                    // stays "ITV2UserAddin".
                    addInName = GuiStaticLibrary.GetAddInFromType(dataType, appServices);
                }
            }

            // Verbs come in list order, and that order decides where separators fall.
            List<AddInVerb> addInVerbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, addInName);
            MenuItem executeClientActionMenuItem = null;
            // Starting at 0 means verbs in group 0 get no separator; e.g. groups 0, 0, 1, 2 put a
            // separator before the third and fourth verbs, and a lower group number after a higher
            // one adds none.
            int lastGroupNumber = 0;
            // Counts every verb, including those moved into the client-actions submenu, so two
            // verbs with the same name still get distinct automation ids such as "...X.0" and
            // "...X.1".
            int cntrlInd = 0;

            foreach (AddInVerb av in addInVerbs)
            {
                if (av.GroupNumber > lastGroupNumber)
                {
                    // Create a new group
                    Items.Add(new Separator());
                    lastGroupNumber = av.GroupNumber;
                }
                // IsEnabled is evaluated once while the menu is built, and does not change if the
                // verb's state changes later.
                MenuItem mi = new MenuItem()
                {
                    Header = av.DisplayName,
                    Icon = av.Icon,
                    IsEnabled = av.CanExecute(appServices)
                };
                mi.Click += av.Execute;
                // The Tag keeps the verb so a handler can find which verb a clicked item belongs
                // to.
                mi.Tag = av;
                AutomationProperties.SetAutomationId(mi, string.Concat("Core.Event.RENBELIXUserContextMenu.",
                                                                        av.CoreVerbFullName, ".", cntrlInd.ToString(CultureInfo.InvariantCulture)));

                // Matching verbs (compared case-insensitively) are grouped under one
                // "ClientActions" submenu instead of the top level.
                if (string.Compare(av.CoreVerbFullName, "DenyExecuteClientAction", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The submenu is created only on the first match, so a menu without such verbs
                    // gets no empty entry.
                    if (null == executeClientActionMenuItem)
                    {
                        executeClientActionMenuItem = new MenuItem()
                        {
                            Header = ManagedResources.FindResourceString("ClientActions")
                        };
                        System.Windows.Controls.Image imgSource = ManagedResources.FindResourceImage("_05_Actions_design", GuiStaticLibrary.SmallIconSize);
                        executeClientActionMenuItem.Icon = imgSource;
                    }

                    executeClientActionMenuItem.Items.Add(mi);
                }
                else
                {
                    Items.Add(mi);
                }
                ++cntrlInd;
            }

            // The submenu is appended after every other item, so it always ends the menu whatever
            // group numbers its verbs have.
            if (null != executeClientActionMenuItem)
            {
                Items.Add(executeClientActionMenuItem);
            }
        }

        /// <summary>
        /// Clean up after ourselves
        /// </summary>
        public void Shutdown()
        {
            // nothing to do here
        }

        /// <summary>
        /// Post initialization of the add-in
        /// </summary>
        public void Startup()
        {
            _appServices.UnloadAddIn(InstanceId);
        }

        /// <summary>
        /// Set only by Initialize; it stays null if Startup runs first.
        /// </summary>
        public string InstanceId { get; private set; }
    }
}
