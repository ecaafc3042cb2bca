// Stand-in for TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary and its verb type: the client's
// static helpers (lite <-> data-service type mapping, verbs, menus, message boxes). Plain: verbs go
// to the host as method calls, the type mapping is found from the loaded lite classes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.XPath;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Framework.Contracts;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public enum VerbContext
    {
        RightClick,
        Tabs,
        Dropdown,
        Toolbar,
        // members the TK elevator add-ins (032 103 104 105 108) name
        None, Journal, Null, PrimaryTab, GroupCreate, GroupGeneralEdit, ContextMenu, ClassVerb, NewEditDelete,
        ItemDetails, RightClickInstance, Toolbox, Search, Details
    }

    /// <summary>One action an add-in offers for a lite type (shown in menus, ribbons and toolbars).</summary>
    public partial class AddInVerb
    {
        private readonly ExecuteEventHandler _execute;

        public AddInVerb(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName)
            : this(addInName, dataType, dsos, coreVerbFullName, displayName, null, 0, true, null)
        {
        }

        public AddInVerb(string addInName, string dataType, CoreDSO[] dsos, string coreVerbFullName, string displayName,
            object icon, int groupNumber, bool enabled, ExecuteEventHandler execute)
        {
            AddInName = addInName;
            DataType = dataType;
            DsoList = new List<CoreDSO>(dsos ?? new CoreDSO[0]);
            CoreVerbFullName = coreVerbFullName;
            DisplayName = displayName;
            Icon = icon;
            GroupNumber = groupNumber;
            Enabled = enabled;
            _execute = execute;
        }

        public string AddInName { get; private set; }
        public string DataType { get; private set; }
        public List<CoreDSO> DsoList { get; private set; }
        public string CoreVerbFullName { get; private set; }
        public string DisplayName { get; private set; }
        public object Icon { get; private set; }
        public int GroupNumber { get; private set; }
        public bool Enabled { get; private set; }

        /// <summary>The host checks the operator's privilege; the stand-in allows an enabled verb.</summary>
        public bool CanExecute(IAppServices appServices) { return Enabled; }

        /// <summary>Runs the verb's handler with the verb as sender (wired to menu items' Click).</summary>
        public void Execute(object sender, RoutedEventArgs e)
        {
            if (_execute != null) { _execute(this, e); }
        }
    }

    public static partial class GuiStaticLibrary
    {
        public const double SmallIconSize = 16;
        public const double LargeIconSize = 32;

        /// <summary>The lite class standing for a data-service type: a loaded DsoLiteBase (with a (CoreDSO)
        /// constructor) made for that type, else for its nearest base type.</summary>
        private static Type GetLiteTypeFromDsoType(Type dsoType)
        {
            var lites = LiteTypes().Select(t => new { Type = t, DsoType = DsoTypeOf(t) }).Where(l => l.DsoType != null).ToList();
            for (Type t = dsoType; t != null; t = t.BaseType)
            {
                var match = lites.FirstOrDefault(l => l.DsoType == t.FullName);
                if (match != null) { return match.Type; }
            }
            return null;
        }

        /// <summary>The lite record (of the lite class for the object's type) wrapping the object.</summary>
        public static object GetLiteDsoFromCoreDso(CoreDSO coreDso)
        {
            if (coreDso == null) { return null; }
            Type lite = GetLiteTypeFromDsoType(coreDso.ObjectType);
            return lite == null ? null : Activator.CreateInstance(lite, coreDso);
        }

        /// <summary>The full name of the lite class standing for the data-service type (null when none is loaded).</summary>
        public static string GetClientTypeFromDsoType(string dsoTypeFullName)
        {
            Type lite = LiteTypes().FirstOrDefault(t => DsoTypeOf(t) == dsoTypeFullName);
            return lite == null ? null : lite.FullName;
        }

        /// <summary>The data-service type full name a lite class stands for.</summary>
        public static string GetDsoTypeFromClientType(Type clientType)
        {
            return DsoTypeOf(clientType);
        }

        private static string DsoTypeOf(Type liteType)
        {
            try { return ((DsoLiteBase)Activator.CreateInstance(liteType)).DsoType; }
            catch (Exception) { return null; }
        }

        /// <summary>The name of the stored object of the type with this id.</summary>
        public static string GetNameOfObject(string dsoTypeFullName, int objectId)
        {
            var found = ClientServerConnection.Instance.FindCollection(new LanneDex.CrossFire.Common.Core.CollectionCriteria(dsoTypeFullName, "ObjectID = ?", objectId)) as DataServiceCollection;
            DataServiceObject dso = found == null ? null : found.FirstOrDefault();
            return dso == null ? string.Empty : dso.Name;
        }

        // forms the TK lite objects (107) call: the object found by type and GUID
        /// <summary>The name of the stored object of the type with this GUID.</summary>
        public static string GetNameOfObject(string dsoTypeFullName, Guid guid)
        {
            var found = ClientServerConnection.Instance.FindCollection(new LanneDex.CrossFire.Common.Core.CollectionCriteria(dsoTypeFullName, "GUID = ?", guid)) as DataServiceCollection;
            DataServiceObject dso = found == null ? null : found.FirstOrDefault();
            return dso == null ? string.Empty : dso.Name;
        }

        /// <summary>The lite record of the stored object of the type with this GUID (null when none).</summary>
        public static DsoLiteBase GetCoreDSO(string dsoTypeFullName, Guid guid)
        {
            var found = ClientServerConnection.Instance.FindCollection(new LanneDex.CrossFire.Common.Core.CollectionCriteria(dsoTypeFullName, "GUID = ?", guid)) as DataServiceCollection;
            DataServiceObject dso = found == null ? null : found.FirstOrDefault();
            return dso == null ? null : (DsoLiteBase)GetLiteDsoFromCoreDso(new CoreDSO(dso));
        }

        /// <summary>The host shows a message box; the stand-in traces the message and answers OK.</summary>
        public static MessageBoxResult DisplayMessageBox(string message, string caption, MessageBoxButton button)
        {
            Trace.WriteLine(caption + ": " + message);
            return MessageBoxResult.OK;
        }

        /// <summary>Builds the drop-down (ribbon menu button) of an add-in's verbs for a lite type.</summary>
        public static void BuildRibbonDropDown(IAppServices appServices, string addInName, string dataType, ItemsControl menuButton)
        {
            foreach (AddInVerb verb in GetVerbs(appServices, addInName, dataType, VerbContext.Dropdown))
            {
                // The items are the menu-item type of the button's own ribbon library (RibbonMenuItem beside RibbonMenuButton).
                Type itemType = menuButton.GetType().Assembly.GetType(menuButton.GetType().Namespace + ".RibbonMenuItem", false) ?? typeof(MenuItem);
                var item = (MenuItem)Activator.CreateInstance(itemType);
                item.Header = verb.DisplayName;
                item.Icon = verb.Icon;
                item.Tag = verb;
                item.IsEnabled = verb.CanExecute(appServices);
                item.Click += verb.Execute;
                menuButton.Items.Add(item);
            }
        }

        /// <summary>The host looks up the add-in registered for the lite type; the stand-in answers with the type name it is given.</summary>
        public static string GetAddInFromType(string dataType, IAppServices appServices)
        {
            return dataType;
        }

        /// <summary>The verbs an add-in returns from its published GetVerbs for a context menu, by group.</summary>
        public static List<AddInVerb> GetListVerbsForContextMenu(IAppServices appServices, DataSet optionalArgs, string addInName)
        {
            string dataType = Utilities.GetArgValue(optionalArgs, "Datatype", string.Empty);
            return GetVerbs(appServices, addInName, dataType, VerbContext.RightClick).OrderBy(v => v.GroupNumber).ToList();
        }

        public static bool ProcessNewVerb(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "New"); }
        public static bool ProcessEditVerb(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "Edit"); }
        public static bool ProcessFindInMap(AddInVerb verb, IHost host) { return DisplayContent(verb, host, "FindInMap"); }

        /// <summary>Deletes the verb's objects from the data service.</summary>
        public static bool ProcessDeleteVerb(AddInVerb verb)
        {
            if (verb == null) { return false; }
            foreach (CoreDSO dso in verb.DsoList) { ClientServerConnection.Instance.DeleteObject(dso.ObjectKey); }
            return true;
        }

        /// <summary>Whether the editor shows the object described by the arguments.</summary>
        public static bool EditorCompare(DsoLiteBase dataObject, DataSet args)
        {
            object wanted = Utilities.GetArgValue(args, "DataObject", (object)null);
            return dataObject != null && (ReferenceEquals(wanted, dataObject) || ReferenceEquals(wanted, dataObject.GetCoreDso()));
        }

        /// <summary>The host writes the editor's arguments into the layout document; the stand-in leaves it as it is.</summary>
        public static IXPathNavigable SerializeOptionalArgs(IXPathNavigable doc, object dataObject)
        {
            return doc;
        }

        private static IEnumerable<AddInVerb> GetVerbs(IAppServices appServices, string addInName, string dataType, VerbContext context)
        {
            if (appServices == null) { return new AddInVerb[0]; }
            DataSet result = appServices.InvokeMethod(addInName, "*", addInName, "GetVerbs",
                Utilities.GenerateArgs("Context", context.ToString(), "Datatype", dataType, "ExecuteVerb", string.Empty));
            return Utilities.GetArgValue(result, "Verbs", new List<AddInVerb>());
        }

        private static bool DisplayContent(AddInVerb verb, IHost host, string guiVerb)
        {
            if (verb == null || host == null) { return false; }
            DataSet args = Utilities.GenerateArgs("Type", verb.DataType, "Verb", guiVerb,
                "DataObject", verb.DsoList.Count > 0 ? verb.DsoList[0] : null);
            return host.InvokeMethod(verb.AddInName, "*", "LayoutManager", "DisplayContent", args) != null;
        }

        /// <summary>A concrete lite class with (), (CoreDSO) constructors; false for a type that cannot be
        /// loaded here (e.g. one with WPF-typed members under Mono).</summary>
        private static bool IsLiteType(Type t)
        {
            try
            {
                return !t.IsAbstract && typeof(DsoLiteBase).IsAssignableFrom(t)
                    && t.GetConstructor(Type.EmptyTypes) != null && t.GetConstructor(new[] { typeof(CoreDSO) }) != null;
            }
            catch (TypeLoadException) { return false; }
            catch (System.IO.FileNotFoundException) { return false; }
        }

        private static IEnumerable<Type> LiteTypes()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                catch (Exception) { continue; }
                foreach (Type t in types)
                {
                    if (IsLiteType(t))
                    {
                        yield return t;
                    }
                }
            }
        }
    }
}
