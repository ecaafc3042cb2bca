// Stand-in for JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary and its verb types: verbs go to
// the host as method calls, deletes to the data service, the lite <-> data-service type mapping is
// found from the loaded lite classes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.XPath;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public enum VerbContext
    {
        Design,
        ContextMenu,
        Host,
        Instance,
        New,
        Tab,
        SearchResults,
        Maps,
        Tree,
        EditScreenWriter,
        Find,
        FindHideShowAll,
        Action,
        ConfigurationTreeView,
        MapObjectManager,
        TreeBlankSpace,
        TreeObject,
        None,
        SingleInstance,
        MultiInstance,
        Toolbar,
        ObjectBlock,
        SearchResult,
        DataChecklist,
        History,
        All,
        Form,
        List,
        Map,
        caRibbon,
        caContextMenu,
        // members the ITV2 actions (123) and output (040) add-ins name
        LocalMenu,
        ModifierMenu,
        GridHeader,
        GridItem,
        GridSummary,
        LocalTaskBar,
        SelectedObject,
        AllInstances,
        ResultContextMenu,
        // members the Galaxy add-ins (030 039 041 050 110) name
        AllChanges, Context, Detail, Display, Dso, Edit, Grid, Home, Module, NonSpecific, Pane, Pivot, RightClick, TopToolbar, VisualizeRegion
        ,
        // members the Veldadex/TK elevator add-ins (018 035 055 058 090 020) name
        Unused, GridContextMenu, Browsing, CreationEditing, ActionPane, Receiver, SystemTree, DirectMode,
        _CoreVerbDenyNoContext, _CoreVerbDenyXtraContext, _CoreVerbDenyContextNew, _CoreVerbDenyContextSelection,
        Ribbon, Settings, ContentPane, Collection, ClassImage, Publish, Panes, Tabs
        ,
        // members the intrusion add-ins (023 127 128 129 131) name
        TreeHost, Navigator, Hardware, Setup, Table, Global, Store, ActionBar, Read, Enterprise, Update, CollectionGrid, Node, Tray
    }

    /// <summary>One action an add-in offers for a lite type (menus, ribbons, toolbars).</summary>
    public class AddInVerb
    {
        /// <summary>Where a verb ranks in a menu (the Galaxy add-ins pass it as an int).</summary>
        public enum PriorityEnum { Low, Medium, High, VeryHigh }

        public AddInVerb(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName, ImageSource icon, int groupNumber)
        {
            AddInName = addInName;
            DataType = dataType;
            DsoList = new List<CoreDSO>(dsos ?? new CoreDSO[0]);
            CoreVerbFullName = coreVerbFullName;
            DisplayName = displayName;
            Icon = icon;
            GroupNumber = groupNumber;
        }

        /// <summary>A verb without icon or handler (what the operator may do, for the privilege lists).</summary>
        public AddInVerb(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, null, 0)
        {
        }

        /// <summary>A verb with its icon element (or image), enabled state and execute handler.</summary>
        public AddInVerb(string addInName, string dataType, CoreDSO[] dsoList, string verbName, string displayName, object imageSource = null,
            int groupNumber = 0, bool enabled = true, ExecuteEventHandler executor = null)
            : this(addInName, dataType, dsoList, verbName, displayName, imageSource as ImageSource ?? (imageSource is System.Windows.Controls.Image ? ((System.Windows.Controls.Image)imageSource).Source : null), groupNumber)
        {
            _verbEnabled = enabled;
            _verbExecute = executor;
        }

        private readonly bool _verbEnabled = true;
        private readonly ExecuteEventHandler _verbExecute;

        /// <summary>The handler a verb runs when chosen (the verb is the sender).</summary>
        public delegate bool ExecuteEventHandler(object sender, EventArgs e);

        public string AddInName { get; private set; }
        public string DataType { get; private set; }
        public List<CoreDSO> DsoList { get; private set; }
        public string CoreVerbFullName { get; private set; }
        public string DisplayName { get; private set; }
        public ImageSource Icon { get; private set; }
        public int GroupNumber { get; private set; }

        /// <summary>The host checks the operator's privilege for CoreVerbFullName; the stand-in allows every verb.</summary>
        public virtual bool CanExecute(IAppServices appServices) { return _verbEnabled; }

        /// <summary>Runs the verb's handler (if it was given one) with the verb as sender.</summary>
        public virtual void Execute(object sender, RoutedEventArgs e) { if (_verbExecute != null) { _verbExecute(this, e); } }
    }

    /// <summary>A verb with an execute handler.</summary>
    public class AddInCommand : AddInVerb
    {
        private readonly Func<object, EventArgs, bool> _execute;

        /// <summary>A command with an icon but no handler (a permission name shown with its image).</summary>
        public AddInCommand(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName, ImageSource icon)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, icon, 0, true, null)
        {
        }

        /// <summary>A command without icon or handler (a permission name for the privilege lists).</summary>
        public AddInCommand(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, null, 0, true, null)
        {
        }

        public AddInCommand(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName, ImageSource icon,
            int groupNumber, bool enabled, Func<object, EventArgs, bool> execute)
            : base(addInName, dataType, dsos, coreVerbFullName, displayName, icon, groupNumber)
        {
            Enabled = enabled;
            _execute = execute;
        }

        /// <summary>A command with a handler and a toggle flag (as the TK kiosk add-in, 106, gives it).</summary>
        public AddInCommand(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName, ImageSource icon,
            int groupNumber, bool enabled, ExecuteEventHandler execute, bool isToggle)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, icon, groupNumber, enabled, execute, isToggle, null)
        {
        }

        /// <summary>A command with a handler, a toggle flag and a tag (as the Veldadex add-ins, 035, give it).</summary>
        public AddInCommand(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName, ImageSource icon,
            int groupNumber, bool enabled, ExecuteEventHandler execute, bool isToggle, object tag)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, icon, groupNumber, enabled,
                execute == null ? null : new Func<object, EventArgs, bool>(execute))
        {
        }

        public bool Enabled { get; private set; }

        public override bool CanExecute(IAppServices appServices) { return Enabled; }

        /// <summary>Runs the handler with the verb as sender.</summary>
        public override void Execute(object sender, RoutedEventArgs e)
        {
            if (_execute != null) { _execute(this, e); }
        }
    }

    public static partial class GuiStaticLibrary
    {
        public const double SmallIconSize = 16;
        public const double LargeIconSize = 32;

        /// <summary>The object identifier an editor argument carries as XML.</summary>
        public static ObjectIdentifier XmlDeserializeObjectIdentifier(string xml)
        {
            return TORLEVO.Enterprise.Client.Framework.Utilities.CoreExtensions.XmlDeserializeObjectIdentifier(xml);
        }

        /// <summary>The lite record (of the lite class for the object's type) wrapping the object.</summary>
        public static object GetLiteDsoFromCoreDso(this CoreDSO coreDso)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(coreDso);
        }

        /// <summary>The full name of the lite class standing for the data-service type.</summary>
        public static string GetClientTypeFromDsoType(this string dsoTypeFullName)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetClientTypeFromDsoType(dsoTypeFullName);
        }

        /// <summary>The host writes the editor's arguments into the layout document; the stand-in leaves it as it is.</summary>
        public static IXPathNavigable SerializeOptionalArgs(this IXPathNavigable doc, object dataObject)
        {
            return doc;
        }

        /// <summary>The host shows a message box; the stand-in traces the message and answers OK.</summary>
        public static MessageBoxResult DisplayMessageBox(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            Trace.WriteLine(caption + ": " + message);
            return MessageBoxResult.OK;
        }

        /// <summary>The host looks up the add-in registered for the lite type; the stand-in answers with the type name it is given.</summary>
        public static string GetAddInFromType(string dataType, IAppServices appServices)
        {
            return dataType;
        }

        /// <summary>The verbs the add-in's published GetVerbs returns for a context menu, by group.</summary>
        public static List<AddInVerb> GetListVerbsForContextMenu(IAppServices appServices, DataSet optionalArgs, string addInName)
        {
            if (appServices == null) { return new List<AddInVerb>(); }
            string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
            DataSet result = appServices.InvokeMethod(addInName, "*", addInName, "GetVerbs",
                Utilities.GenerateArgs("Context", VerbContext.ContextMenu.ToString(), "Datatype", dataType, "ExecuteVerb", string.Empty));
            return Utilities.GetArgValue(result, "Verbs", new List<AddInVerb>()).OrderBy(v => v.GroupNumber).ToList();
        }

        public static bool ProcessNewVerb(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "New"); }
        public static bool ProcessEditVerb(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "Edit"); }
        public static bool ProcessShowAllVerb(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "ShowAll"); }
        public static bool ProcessFindInMap(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "FindInMap"); }

        /// <summary>Deletes the verb's objects from the data service.</summary>
        public static bool ProcessDeleteVerb(AddInVerb verb)
        {
            if (verb == null) { return false; }
            foreach (CoreDSO dso in verb.DsoList) { ClientServerConnection.Instance.DeleteObject(dso.ObjectKey); }
            return true;
        }

        /// <summary>Asks the host's layout manager to show the verb's screen for its first object.</summary>
        private static bool DisplayContent(AddInVerb verb, IHost host, string guiVerb)
        {
            if (verb == null || host == null) { return false; }
            DataSet args = Utilities.GenerateArgs("Type", verb.DataType, "Verb", guiVerb,
                "DataObject", verb.DsoList.Count > 0 ? verb.DsoList[0] : null);
            return host.InvokeMethod(verb.AddInName, "*", "LayoutManager", "DisplayContent", args) != null;
        }
    }
}
