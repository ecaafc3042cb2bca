#define CODE_ANALYSIS

using System;
using System.AddIn;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Ribbon;
using SelbeTix;
using JALBERIO.Unified.Client.Framework.Contracts;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace JALBERIO.Unified.Client.Framework.AddIn
{
    /// <summary>
    /// This class supplies the base for AddIn classes with the additional
    /// goals of simplifiying development, such as automatic inter-AddIn
    /// event subscript as well as service (method) request support.  A new
    /// AddIn class may use this class as a base by adding the line:
    ///   public class MyAddIn : JALBERIO.Unified.Client.Framework.AddIn.AddInBase
    /// </summary>
    public abstract class AddInBase : IAddIn, IAppServices
    {
        private bool _shuttingDown = false;
        private IHost _hostSystem = null;
        private string _assignedInstance = null;
        private string _AddInName = null;
        private Assembly _realAssembly = null;
        private ManagedResources _currentResources = null;
        private DataSet _optionalArgs = null;
        private Dictionary<string, ACVSEventHandler> _eventDispatchMap = new Dictionary<string, ACVSEventHandler>();
        private Dictionary<string, ACVSMethodHandler> _methodDispatchMap = new Dictionary<string, ACVSMethodHandler>();
        private Dictionary<string, ACVSAsyncMethodHandler> _asyncMethodDispatchMap = new Dictionary<string, ACVSAsyncMethodHandler>();
        private Dictionary<string, object> _managedUserControls = new Dictionary<string, object>();
        private string _guiIdList = null;

        /// <summary>
        /// Call here to determine if this class should be loaded to host.
        /// This will only be called if the AddIn class is found by the host.
        /// </summary>
        /// <returns>True</returns>
        public static bool ShouldLoad()
        {
            return true;
        }

        /// <summary>
        /// Property to get the host system.
        /// </summary>
        protected IHost HostSystem
        {
            get { return _hostSystem; }
        }

        /// <summary>
        /// Property to get the managed resources of the derived assembly.
        /// </summary>
        protected ManagedResources LocalResources
        {
            get { return _currentResources; }
        }

        /// <summary>
        /// Property to get the initialization argument data.
        /// </summary>
        protected DataSet InitArgs
        {
            get { return _optionalArgs; }
        }

        /// <summary>
        /// Property holding the command bindings of the AddIn.
        /// </summary>
        public List<CommandBinding> bindings { get; protected set; }

        /// <summary>
        /// Property holding the ribbon element of the AddIn.
        /// </summary>
        public Ribbon RibbonElement { get; protected set; }

        /// <summary>
        /// Property to get the unique instance identifier.
        /// </summary>
        public string InstanceId
        {
            get { return _assignedInstance; }
        }

        /// <summary>
        /// Property to get the AddIn name, taken from the AddIn attribute or
        /// guessed from the assembly name.
        /// </summary>
        public string AddInName
        {
            get
            {
                if (string.IsNullOrEmpty(_AddInName))
                {
                    Utilities.DebugTrace("seek for: {0} [by: {1}]", DerivedAssembly.GetName().Name, GetType().FullName);
                    object[] attributes = GetType().GetCustomAttributes(typeof(AddInAttribute), true);
                    if (null != attributes && attributes.Length != 0)
                    {
                        AddInAttribute addInAttribute = (AddInAttribute)attributes[0];
                        _AddInName = addInAttribute.Name;
                        Utilities.DebugTrace("based on Attribute: {0}", _AddInName);
                    }
                    if (string.IsNullOrEmpty(_AddInName))
                    {
                        string guess = DerivedAssembly.GetName().Name;
                        Utilities.WarningTrace("guess based on AssemblyName: {0}", guess);
                        if (guess.Contains("."))
                        {
                            string[] parts = guess.Split(new char[] { '.' });
                            guess = parts[parts.Length - 1];
                            Utilities.WarningTrace("refine guess: {0}", guess);
                        }
                        if (guess.EndsWith("AddIn", StringComparison.OrdinalIgnoreCase))
                        {
                            guess = guess.Substring(0, guess.Length - 5);
                            Utilities.WarningTrace("refine guess: {0}", guess);
                        }
                        _AddInName = guess;
                    }
                }
                if (string.IsNullOrEmpty(_AddInName))
                {
                    Utilities.ErrorTrace("AddInName not found for: {0}", GetType().FullName);
                }
                return _AddInName;
            }
            set
            {
                _AddInName = value;
            }
        }

        /// <summary>
        /// Property to get the assembly of the derived AddIn class.
        /// </summary>
        public Assembly DerivedAssembly
        {
            get { return _realAssembly; }
        }

        /// <summary>
        /// Saves the derived assembly, loads its resources and assigns the default instance identifier.
        /// </summary>
        protected AddInBase()
        {
            // GetCallingAssembly returns the assembly whose code called this constructor, which is
            // the derived AddIn's assembly when a derived constructor chains here. Resources, the
            // default instance id and the name guess in AddInName all depend on this, so the base
            // constructor must not be reached through a helper in another assembly.
            _realAssembly = Assembly.GetCallingAssembly();
            _currentResources = new ManagedResources(DerivedAssembly);
            // The default instance id is the simple assembly name; Initialize replaces it with the
            // id the host assigns.
            _assignedInstance = DerivedAssembly.GetName().Name;
        }

        /// <summary>
        /// This should be called by all derived classes with, in the case of the
        /// host, the base call will save the HostSytem pointer, assign the unique
        /// instance identifier, and save the initialization argument data.
        /// </summary>
        /// <param name="hostSystemDirector">The heart of the Common Viewing System</param>
        /// <param name="uniqueInstance">The unique identifier</param>
        /// <param name="initArgs">AddIn custom initialization arguments</param>
        public virtual void Initialize(IHost hostSystemDirector, string uniqueInstance, DataSet initArgs)
        {
            // The fields are assigned before the null check, so a null host still overwrites the
            // instance id and init args before the exception is thrown.
            _hostSystem = hostSystemDirector;
            _assignedInstance = uniqueInstance;
            _optionalArgs = initArgs;
            if (null == _hostSystem)
            {
                throw new ACVSException("All AddIns need the IHost!",
                     new ArgumentNullException("hostSystemDirector", "Argument must not be null."));
            }
            else
            {
                DataSet hostInfo = _hostSystem.HostInfo;
            }
            // PublishEventsAndMethods runs only after the host is stored, so an override may call
            // the host in it.
            PublishEventsAndMethods();
        }

        /// <summary>
        /// This should be called by all derived classes.  Called before the
        /// GUI is requested.  Providers must register as events providers
        /// and methods providers for their events, methods, and async methods.
        /// </summary>
        public virtual void Startup()
        {
            Utilities.DebugTrace("Startup: AddIn: {0} Instance: {1}", DerivedAssembly.GetName().Name, InstanceId);
            // Each managed control that implements IUserControlBase sends its own subscription
            // table, but under this AddIn's InstanceId rather than the control's own gui id.
            foreach (string guiInstance in _managedUserControls.Keys)
            {
                IUserControlBase icUser = _managedUserControls[guiInstance] as IUserControlBase;
                if (null != icUser)
                {
                    Utilities.DebugTrace("Startup: UI: {0}", guiInstance);
                    DataTable eventInfo = icUser.EventSubscriptions;
                    // ChangeEventSubscriptions adds the table to a new DataSet, and a DataTable
                    // can belong to only one DataSet, so EventSubscriptions must return a fresh
                    // table on each call.
                    ChangeEventSubscriptions(InstanceId, eventInfo);
                }
            }
        }

        /// <summary>
        /// This should be called by all derived classes.  Called when the
        /// AddIn is shut down; shuts down the managed GUI and releases the host.
        /// </summary>
        public virtual void Shutdown()
        {
            Utilities.DebugTrace("Shutdown: AddIn: {0} Instance: {1}", DerivedAssembly.GetName().Name, InstanceId);
            // These two unregister calls run while _shuttingDown is still false; once it is set,
            // every Unregister call returns without doing anything.
            UnregisterEventHandler("Host", "SkinChanged", OnHostSkinChanged);
            UnregisterEventHandler("Host", "CultureChanged", OnHostCultureChanged);
            foreach (string guiInstance in _managedUserControls.Keys)
            {
                ISystemClient sysUser = _managedUserControls[guiInstance] as ISystemClient;
                if (null != sysUser)
                {
                    // The controls are shut down before the host reference is dropped, so they can
                    // still call back through IAppServices while they close.
                    sysUser.Shutdown();
                }
            }
            // This runs before the flag is set and the host is released, so the report still has
            // InstanceId and the handler targets it lists.
            ReportShutdownIssues();
            // Once this is set, most host-facing members return defaults (null, false, empty)
            // instead of calling the host, which is null from the next line on.
            _shuttingDown = true;
            _hostSystem = null;
            _realAssembly = null;
            _currentResources = null;
        }

        /// <summary>
        /// Called by the shutdown method (prior to unloading) to report any _obvious_ shutdown issues.
        /// </summary>
        protected void ReportShutdownIssues()
        {
            if (_eventDispatchMap.Count > 0)
            {
                string eventInfoString = string.Format(CultureInfo.InvariantCulture,
                    "AddIn {0} has the following events still registered:\n\n", InstanceId);
                // Keys have the form "Type_Name". Appending "_?" makes sure the split gives at
                // least two parts. A key with no underscore, such as "Ping", splits into ["Ping",
                // "?"], and that flags the mistake.
                foreach (string eventName in _eventDispatchMap.Keys)
                {
                    ACVSEventHandler eventHandler = _eventDispatchMap[eventName];
                    // RemoveEmptyEntries also drops the empty part of a key like "_GetAddInName",
                    // giving ["GetAddInName", "?"]. Only the first two parts are shown, so in
                    // "A_B_C" the "C" is left out.
                    string[] names = (eventName+"_?").Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string eventType = names[0];
                    string eventId = names[1];
                    eventInfoString += string.Format(CultureInfo.InvariantCulture,
                        "'{0}' '{1}'\n  by {2}\n   in {3}\n",
                        eventType, eventId, eventHandler.Target.GetType().Name, eventHandler.Target.GetType().Assembly.GetName().Name);
                    if ("?" == eventId)
                    {
                        eventInfoString += string.Format(CultureInfo.InvariantCulture,
                         "   error: '{0}' is probably the eventName in '{1}'!\n", eventType, eventName);
                    }
                }
                Utilities.DebugMessageBox(eventInfoString);
                // The maps are cleared once reported, so a second Shutdown reports nothing again.
                _eventDispatchMap.Clear();
            }
            if (_methodDispatchMap.Count > 0)
            {
                string methodInfoString = string.Format(CultureInfo.InvariantCulture,
                    "AddIn {0} has the following methods still registered:\n\n", InstanceId);
                foreach (string methodName in _methodDispatchMap.Keys)
                {
                    ACVSMethodHandler methodHandler = _methodDispatchMap[methodName];
                    string[] names = (methodName + "_?").Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string methodType = names[0];
                    string methodId = names[1];
                    methodInfoString += string.Format(CultureInfo.InvariantCulture,
                         "'{0}' '{1}'\n  by {2}\n   in {3}\n",
                         methodType, methodId, methodHandler.Target.GetType().Name, methodHandler.Target.GetType().Assembly.GetName().Name);
                    if ("?" == methodId)
                    {
                        methodInfoString += string.Format(CultureInfo.InvariantCulture,
                            "   error: '{0}' is probably the methodName in '{1}'!\n", methodType, methodName);
                    }
                }
                Utilities.DebugMessageBox(methodInfoString);
                _methodDispatchMap.Clear();
            }
            if (_asyncMethodDispatchMap.Count > 0)
            {
                string asyncMethodInfoString = string.Format(CultureInfo.InvariantCulture,
                    "AddIn {0} has the following asynchronous methods still registered:\n\n", InstanceId);
                foreach (string asyncMethodName in _asyncMethodDispatchMap.Keys)
                {
                    ACVSAsyncMethodHandler asyncMethodHandler = _asyncMethodDispatchMap[asyncMethodName];
                    string[] names = (asyncMethodName + "_?").Split("_".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string asyncMethodType = names[0];
                    string asyncMethodId = names[1];
                    asyncMethodInfoString += string.Format(CultureInfo.InvariantCulture,
                         "'{0}' '{1}'\n  by {2}\n   in {3}\n",
                         asyncMethodType, asyncMethodId,
                         asyncMethodHandler.Target.GetType().Name, asyncMethodHandler.Target.GetType().Assembly.GetName().Name);
                    if ("?" == asyncMethodId)
                    {
                        asyncMethodInfoString += string.Format(CultureInfo.InvariantCulture,
                            "   error: '{0}' is probably the methodName in '{1}'!\n", asyncMethodType, asyncMethodName);
                    }
                }
                Utilities.DebugMessageBox(asyncMethodInfoString);
                _asyncMethodDispatchMap.Clear();
            }
        }

        /// <summary>
        /// Property to return AddIn specific information.
        /// </summary>
        public virtual DataSet AddInInfo
        {
            get
            {
                // The collection initializer adds one table named by InstanceId, which Tables[0]
                // then picks up. Derived classes fill in the row; the base returns only the
                // columns.
                DataSet info = new DataSet("AddInInfo") { Locale = CultureInfo.InvariantCulture, Tables = { InstanceId } };
                DataTable infoTable = info.Tables[0]; infoTable.Locale = CultureInfo.InvariantCulture;
                infoTable.Columns.Add("AddInName", "".GetType());
                infoTable.Columns.Add("AddInInstance", "".GetType());
                infoTable.Columns.Add("DisplayName", "".GetType());
                infoTable.Columns.Add("TypeList", typeof(Type[]));
                infoTable.Columns.Add("MultiInstance", true.GetType());
                infoTable.Columns.Add("Unloadable", true.GetType());
                return info;
            }
        }

        /// <summary>
        /// Private method to create a unique identifier for a given GUI object based on a suggestion.
        /// </summary>
        /// <param name="suggestion">String</param>
        /// <returns>String</returns>
        private string GetUniqueGuiId(string suggestion)
        {
            int i = 0;
            string unique = suggestion;
            // The loop adds numeric suffixes until the id is not in _guiIdList. For "App.Main", if
            // both "App.Main" and "App.Main.0" are taken, the result is "App.Main.1".
            while (Utilities.IsInList(_guiIdList, unique))
            {
                // The suffix is always added to the original suggestion, never to the last
                // candidate, so ids grow by one part only.
                unique = suggestion + "." + (i++);
            }
            return unique;
        }

        /// <summary>
        /// This should be called by all derived classes.  Called when the GUI is
        /// requested.  The base class will search the UITypeNames dataset for a
        /// match.  The guiVerb argument is compared to the items in the
        /// UITypeNames dataset.
        /// If found, the class will be located in the derived assembly and a new
        /// element created and passed to ManageUIElement.
        /// A null is returned if no valid solutions are found.
        /// </summary>
        /// <param name="guiVerb">string</param>
        /// <param name="guiArgs">argrment data containing guiVerb, and others</param>
        /// <returns>WPF FrameworkElement or null on failure</returns>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public virtual System.Windows.FrameworkElement GetUI(string guiVerb, DataSet guiArgs)
        {
            DataSet committedUITypeNames = UITypeNames;
            // This id serves only for the trace comparison below. ManageUIElement builds its own
            // id from InstanceId plus guiVerb, which yields "Inst.Inst.verb" rather than
            // "Inst.verb", so the two differ and the trace fires on every created element.
            string suggestedUniqueInstance = GetUniqueGuiId(InstanceId + "." + guiVerb);
            DataTable argsTable = committedUITypeNames.Tables["Args"];
            for (int index = 0; index < argsTable.Rows.Count; index++)
            {
                string verb = Utilities.GetArgValue<string>(argsTable, index, "Verb", "");
                // Rows are checked in table order, and a "*" row matches any verb. A wildcard row
                // placed before a specific row therefore takes over that verb.
                if ((verb == "*") || (verb == guiVerb))
                {
                    string className = Utilities.GetArgValue<string>(argsTable, index, "Class", "");
                    if (string.IsNullOrEmpty(className))
                    {
                        // A matching row with no class is logged, and the search goes on to later
                        // rows.
                        Utilities.WarningTrace("Instance: '{0}' doesn't have a '{1}' GUI.", InstanceId, guiVerb);
                    }
                    else
                    {
                        // CreateInstance looks the class name up only in the derived assembly and
                        // needs a public parameterless constructor. It returns null when the type
                        // is not found, and the loop then goes on.
                        object ui = DerivedAssembly.CreateInstance(className);
                        if (null != ui)
                        {
                            FrameworkElement uiElement = ui as FrameworkElement;
                            if (null == uiElement)
                            {
                                Utilities.ErrorTrace("Instance: '{0}' verb '{1}' is NOT a FrameworkElement!", InstanceId, guiVerb);
                                return null;
                            }
                            // The verb is passed as the uniqueInstance argument, so the stored gui
                            // id is based on InstanceId plus the verb.
                            string uniqueInstance = ManageUIElement(uiElement, guiVerb, guiArgs);
                            if (uniqueInstance != suggestedUniqueInstance)
                            {
                                Utilities.DebugTrace("Instance: '{0}' verb '{1}' GUI Instance ID changed from {2} to {3}",
                                    InstanceId, guiVerb, suggestedUniqueInstance, uniqueInstance);
                            }
                            return uiElement;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Property to return the UI type names and related information.
        /// </summary>
        public virtual DataSet UITypeNames
        {
            get
            {
                DataSet uiTypes = Utilities.GenerateArgs();
                DataTable argsTable = uiTypes.Tables["Args"];
                // A table is created here only when GenerateArgs returned a set without an "Args"
                // table. Either way the four UI columns are added to it, so an override should
                // call base and then add rows.
                if (argsTable == null) { argsTable = new DataTable("Args"); argsTable.Locale = uiTypes.Locale; uiTypes.Tables.Add(argsTable); }
                argsTable.Columns.Add("Type", "".GetType());
                argsTable.Columns.Add("Verb", "".GetType());
                argsTable.Columns.Add("Assembly", "".GetType());
                argsTable.Columns.Add("Class", "".GetType());
                return uiTypes;
            }
        }

        /// <summary>
        /// Property to return the events published.
        /// </summary>
        public virtual DataSet Publications
        {
            get
            {
                return new DataSet(InstanceId)
                {
                    Locale = CultureInfo.InvariantCulture,
                    Tables = {
                Utilities.CreateEventPublicationTable("Events"),
                Utilities.CreateMethodPublicationTable("Methods"),
                Utilities.CreateMethodPublicationTable("AsyncMethods")
            }
                };
            }
        }

        /// <summary>
        /// Property to return the events subscribed to.
        /// </summary>
        public virtual DataTable EventSubscriptions
        {
            get
            {
                DataTable subscriptions = Utilities.CreateSubscribeEventTable(InstanceId);
                // The first row goes through AddRowToTable with name/value pairs. The second row
                // is added by position, so its values must follow the table's column order: type,
                // event, disposition.
                Utilities.AddRowToTable(ref subscriptions,
                    "Type", "Host", "Event", "SkinChanged", "Subscribe", "Add");
                subscriptions.Rows.Add(new object[] { "Host", "CultureChanged", "Add" });
                // Reading this property registers the two host handlers as a side effect.
                // Registering the same delegate again is harmless, because Register removes it
                // before adding it back.
                RegisterEventHandler("Host", "SkinChanged", new ACVSEventHandler(OnHostSkinChanged));
                RegisterEventHandler("Host", "CultureChanged", new ACVSEventHandler(OnHostCultureChanged));
                return subscriptions;
            }
        }

        /// <summary>
        /// This method is called by the host when this addin is subscribed to an event and
        /// that event occurs.  This should not be called by any derived classes.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="eventName"></param>
        /// <param name="eventArgs"></param>
        public void EventHandler(string typeName, string eventName, DataSet eventArgs)
        {
            ACVSEventHandler handler;
            // Dispatch keys are typeName and eventName joined by "_". With underscores inside
            // names, different pairs can give the same key: "A_B" + "C" and "A" + "B_C" both give
            // "A_B_C".
            string eventKey = typeName + "_" + eventName;
            if (_eventDispatchMap.TryGetValue(eventKey, out handler))
            {
                // A multicast handler runs each registered delegate in turn. An exception thrown
                // by one stops the ones after it and reaches the host.
                handler(eventArgs);
            }
            else
            {
                Utilities.DebugTrace("EventsHandler( '{0}', ... ) but no func for {1}", eventKey, DerivedAssembly.GetName().Name);
            }
        }

        /// <summary>
        /// This method is called by the host when a method request is made
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="methodName"></param>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public DataSet MethodHandler(string typeName, string methodName, DataSet methodArgs)
        {
            ACVSMethodHandler handler;
            string methodKey = typeName + "_" + methodName;
            // Standard "_*" handlers
            if (0 == string.Compare(methodKey, "_GetAddInName", StringComparison.OrdinalIgnoreCase))
                return Utilities.GenerateArgs("AddInName", AddInName,
                                              "AddInFullName", GetType().Name,
                                              "InstanceId", InstanceId);
            // Type specific handlers
            if (_methodDispatchMap.TryGetValue(methodKey, out handler))
            {
                // For a multicast handler, only the DataSet returned by the last delegate comes
                // back to the caller.
                return handler(methodArgs);
            }
            Utilities.DebugTrace("MethodHandler( '{0}', ... ) but no func for {1}", methodKey, DerivedAssembly.GetName().Name);
            // Null tells the host that no handler was found, the same value a handler returns on
            // failure.
            return null;
        }

        /// <summary>
        /// This method is called by the host when an asynchronous method is
        /// requested.  The callbackInstance will be this InstanceId, and the
        /// callbackType and callbackMethod should be understood by this
        /// AddIn.
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="methodName"></param>
        /// <param name="methodArgs"></param>
        /// <param name="callbackInstance"></param>
        /// <param name="callbackType"></param>
        /// <param name="callbackMethod"></param>
        /// <returns></returns>
        public bool AsyncMethodHandler(string typeName, string methodName, DataSet methodArgs,
            string callbackInstance, string callbackType, string callbackMethod)
        {
            ACVSAsyncMethodHandler handler;
            string methodKey = typeName + "_" + methodName;
            if (_asyncMethodDispatchMap.TryGetValue(methodKey, out handler))
            {
                // For a multicast async handler, only the last delegate's bool is returned.
                return handler(methodArgs, callbackInstance, callbackType, callbackMethod);
            }
            Utilities.DebugTrace("MethodsCallbackHandler( '{0}', ... ) but no func for {1}", methodKey, DerivedAssembly.GetName().Name);
            return false;
        }

        /// <summary>
        /// This should return the current value for a property by name >> itemName <<.
        /// </summary>
        public T GetSetting<T>(string itemName, T defaultValue)
        {
            // During shutdown the default is returned without calling the host, whose reference is
            // cleared.
            if (_shuttingDown) return defaultValue;
            DataSet setting = Utilities.GenerateArgs(
                "Name", itemName, "Default", defaultValue, "Value", defaultValue);

            // "*" as the target instance leaves the choice of handler to the host's routing of the
            // "Host" type.
            DataSet settingsValue = HostSystem.InvokeMethod(InstanceId, "*", "Host", "GetSetting", setting);
            if (null != settingsValue)
            {
                // A null reply means the host gave no answer, and the default is used.
                return Utilities.GetArgValue<T>(settingsValue, "Value", defaultValue);
            }
            return defaultValue;
        }

        /// <summary>
        /// This should set the value for a property by name >> itemName <<.
        /// </summary>
        public void SetSetting<T>(string itemName, T itemValue)
        {
            if (!_shuttingDown)
            {
                DataSet updateSetting = Utilities.GenerateArgs("Name", itemName, "Value", itemValue);
                HostSystem.InvokeMethod(InstanceId, "*", "Host", "SetSetting", updateSetting);
            }
        }

        /// <summary>
        /// This should return resource as an object from resx using the specified name.
        /// </summary>
        /// <param name="resourceName">Name of the resource</param>
        /// <returns>Resource as an object</returns>
        public virtual string LocalResource(string resourceName)
        {
            return LocalResources[resourceName];
        }

        /// <summary>
        /// This should return the localized resource as a specified type using the provided name.
        /// </summary>
        /// <param name="resourceName">Name of the resource</param>
        /// <returns>Resource as a specified type</returns>
        public virtual T LocalResource<T>(string resourceName, T defaultValue)
        {
            return LocalResources.LocalResource<T>(resourceName, defaultValue);
        }

        /// <summary>
        /// This method is used to change the Skin of the whole application.
        /// </summary>
        /// <param name="skinAssembly"></param>
        public void SetSkin(string skinAssembly)
        {
            if (!_shuttingDown)
            {
                DataSet setSkin = Utilities.GenerateArgs("SkinAssembly", skinAssembly);
                Utilities.DebugTrace("AddIn: '{0}' requesting skin change to: '{1}'", InstanceId, skinAssembly);
                HostSystem.InvokeMethod(InstanceId, "*", "Host", "SetSkin", setSkin);
            }
        }

        /// <summary>
        /// Property to get the name of the active skin.
        /// </summary>
        public string CurrentSkin { get { return _shuttingDown ? string.Empty : LocalResources.CurrentSkin; } }

        /// <summary>
        /// Property to get the list of skin names.
        /// </summary>
        public ReadOnlyCollection<string> SkinNameList { get { return LocalResources.SkinNameList; } }

        /// <summary>
        /// This method is used to change to the localized resources for a specified culture if it is available.
        /// </summary>
        public void SetCulture(string cultureName)
        {
            if (!_shuttingDown)
            {
                DataSet setCulture = Utilities.GenerateArgs("CultureName", cultureName);
                HostSystem.InvokeMethod(InstanceId, "*", "Host", "SetCulture", setCulture);
            }
        }

        /// <summary>
        /// Property to get the current UI culture.
        /// </summary>
        public CultureInfo CurrentUICulture
        {
            // The culture comes from the static ManagedResources while running and from the thread
            // during shutdown, so values read before and after Shutdown may differ.
            get { return _shuttingDown ? Thread.CurrentThread.CurrentUICulture : ManagedResources.CurrentUICulture; }
        }

        /// <summary>
        /// Property to get the current culture.
        /// </summary>
        public CultureInfo CurrentCulture
        {
            get { return _shuttingDown ? Thread.CurrentThread.CurrentCulture : ManagedResources.CurrentCulture; }
        }

        /// <summary>
        /// This method is used to retrieve the list of cultures in which the available cultures.
        /// </summary>
        public ReadOnlyCollection<CultureInfo> CultureInfoList
        {
            // During shutdown a new empty list is returned rather than null, so callers can always
            // enumerate it.
            get { return _shuttingDown ? new List<CultureInfo>().AsReadOnly() : ManagedResources.CultureInfoList; }
        }

        /// <summary>
        /// This method is used to determine if logging is enabled.
        /// </summary>
        public bool LoggingEnabled { get { return true; } }

        /// <summary>
        /// This method is used to determine if logging is enabled for a type.
        /// </summary>
        public bool LoggingForTypeEnabled(string typeName)
        {
            return true;
        }

        /// <summary>
        /// This method is used to log a string.
        /// </summary>
        public void Log(string uniqueInstance, string logFormat, params object[] logArgs)
        {
            // logArgs are taken as name/value pairs, as elsewhere in GenerateArgs, and the format
            // string is added under "Format".
            DataSet actions = Utilities.GenerateArgs(logArgs);
            Utilities.AddToArgs(ref actions, "Format", logFormat);
            // uniqueInstance is passed as the caller, so the log call is made on behalf of that
            // instance; "*" lets the host route it to any "Log" provider.
            InvokeMethod(uniqueInstance, "*", "Log", "LogString", actions);
        }

        /// <summary>
        /// This method is used to log events.
        /// </summary>
        public void LogEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs)
        {
        }

        /// <summary>
        /// This method is used to log method pre-calls.
        /// </summary>
        public void LogMethodPreCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs)
        {
        }

        /// <summary>
        /// This method is used to log method post-calls.
        /// </summary>
        public void LogMethodPostCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs)
        {
        }

        /// <summary>
        /// This method is used to retrieve a list of instances from the pre-set startup list.
        /// </summary>
        public IEnumerable StartupAddinList
        {
            get
            {
                if (!_shuttingDown)
                {
                    DataSet getStarupAddins = Utilities.GenerateArgs("AddInName", "");
                    DataSet startupRows = HostSystem.InvokeMethod(InstanceId, "*", "Host", "GetStartupAddInList", getStarupAddins);
                    if (null != startupRows)
                    {
                        // This returns the rows of the reply's "Args" table, and returns null when
                        // shutting down or when the host does not reply.
                        return startupRows.Tables["Args"].Rows;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// This method is used to request a new instance with the >> addinAssemblyName <<.
        /// </summary>
        public string LoadAddIn(string addinAssemblyName, string uniqueInstance)
        {
            // During shutdown the result is an empty string, the same value the host-failure path
            // below gives, so an empty result does not tell the two apart.
            if (_shuttingDown) return string.Empty;
            DataSet loadAddInArgs = Utilities.GenerateArgs("AssemblyName", addinAssemblyName, "InstanceID", uniqueInstance);
            DataSet loadAddInRequest = HostSystem.InvokeMethod(InstanceId, "*", "Host", "LoadAddIn", loadAddInArgs);
            if (null != loadAddInRequest)
            {
                // The host may assign a different instance id, so the id it returns is preferred
                // over the one requested.
                return Utilities.GetArgValue<string>(loadAddInRequest, "InstanceID", uniqueInstance);
            }
            return "";
        }

        /// <summary>
        /// This method is used to request the unloading of a instance by >> uniqueInstance <<.
        /// </summary>
        public bool UnloadAddIn(string uniqueInstance)
        {
            if (_shuttingDown) return false;
            DataSet unloadAddInArgs = Utilities.GenerateArgs("InstanceID", uniqueInstance);
            // Success means only that the host returned a non-null reply; the reply itself is not
            // read.
            return (null != HostSystem.InvokeMethod(InstanceId, "*", "Host", "UnloadAddIn", unloadAddInArgs));
        }

        /// <summary>
        /// This method is used to retrieve a list of all available addin info
        /// </summary>
        public DataSet AllAddInInfo
        {
            get
            {
                if (_shuttingDown) return null;
                DataSet getAddInInfo = Utilities.GenerateArgs("InstanceID", InstanceId);
                return HostSystem.InvokeMethod(InstanceId, "*", "Host", "AllAddInInfo", getAddInInfo);
            }
        }

        /// <summary>
        /// This method is used to retrieve a list of all available addin names
        /// </summary>
        public ReadOnlyCollection<string> AllAddInNames
        {
            get
            {
                if (_shuttingDown) return new List<string>().AsReadOnly();
                DataSet getNames = Utilities.GenerateArgs("FullNames", false, "Names", null);
                DataSet addinNames = HostSystem.InvokeMethod(InstanceId, "*", "Host", "AllAddInNames", getNames);
                // Without a host reply GetArgValue is given a null set, so the result depends on
                // that helper's null handling and is not the empty list used during shutdown.
                return Utilities.GetArgValue<ReadOnlyCollection<string>>(addinNames, "Names", null);
            }
        }
        public ReadOnlyCollection<string> AllAddInFullNames
        {
            get
            {
                if (_shuttingDown) return new List<string>().AsReadOnly();
                DataSet getNames = Utilities.GenerateArgs("FullNames", true, "Names", null);
                DataSet addinNames = HostSystem.InvokeMethod(InstanceId, "*", "Host", "AllAddInNames", getNames);
                return Utilities.GetArgValue<ReadOnlyCollection<string>>(addinNames, "Names", null);
            }
        }

        /// <summary>
        /// This method is used to retrieve a list of instances of a specific addin >> addinName <<.
        /// </summary>
        public ReadOnlyCollection<string> AllInstanceOfAddIn(string addinName)
        {
            if (_shuttingDown) return new List<string>().AsReadOnly();
            DataSet getInstanceNames = Utilities.GenerateArgs("AddinName", addinName, "InstanceNames", null);
            DataSet instanceNames = HostSystem.InvokeMethod(InstanceId, "*", "Host", "AllInstanceOfAddIn", getInstanceNames);
            return Utilities.GetArgValue<ReadOnlyCollection<string>>(instanceNames, "InstanceNames", null);
        }

        /// <summary>
        /// This method is used to retrieve a list of name pairs from the available addins.
        /// Listing each AddIn class name, instance name, display name, types, and
        /// the supported ui types.
        /// </summary>
        public DataSet AvailableAddIns(string guiVerb)
        {
            if (_shuttingDown) return null;
            DataSet getAddIns = Utilities.GenerateArgs("guiVerb", guiVerb, "AvailableAddIns", null);
            DataSet availableAddIns = HostSystem.InvokeMethod(InstanceId, "*", "Host", "AvailableAddIns", getAddIns);
            return Utilities.GetArgValue<DataSet>(availableAddIns, "AvailableAddIns", null);
        }

        /// <summary>
        /// This should be called by all derived classes.  This method
        /// is called to publish an updated list of events and methods
        /// supported by this addin.  This can happen post Startup() so
        /// new events/methods may be supported dynamically.
        /// </summary>
        public virtual void PublishEventsAndMethods()
        {
        }

        /// <summary>
        /// This method is called to publish the supplied >> uniqueInstance <<
        /// events and methods.
        /// </summary>
        public void PublishEventsAndMethods(string uniqueInstance, DataSet publicationDescriptions)
        {
            if (!_shuttingDown)
            {
                // The instance id is added to the caller's DataSet itself, through ref, before it
                // is sent.
                Utilities.AddToArgs(ref publicationDescriptions, "InstanceID", uniqueInstance);
                HostSystem.InvokeMethod(InstanceId, "*", "Host", "PublishEventsAndMethods", publicationDescriptions);
            }
        }

        /// <summary>
        /// This method returns a publication data table of known events for the
        /// particular >> typeName << definition requested.
        /// </summary>
        public DataTable GetEventTypeTable(string typeName)
        {
            DataTable result = new DataTable() { Locale = CultureInfo.InvariantCulture };
            if (!_shuttingDown)
            {
                // The empty table goes along as the default value under "EventTable"; the host may
                // fill it in or send back another one.
                DataSet typeNameArg = Utilities.GenerateArgs("TypeName", typeName, "EventTable", result);
                DataSet dataResult = HostSystem.InvokeMethod(InstanceId, "*", "Host", "GetEventTypeTable", typeNameArg);
                if (null != dataResult)
                {
                    result = Utilities.GetArgValue<DataTable>(dataResult, "EventTable", result);
                    // Allow using alternate names for finding table
                    if (null == result && dataResult.Tables.Contains("Events")) { result = dataResult.Tables["Events"]; }
                    if (null == result && dataResult.Tables.Contains(typeName)) { result = dataResult.Tables[typeName]; }
                }
            }
            return result;
        }

        /// <summary>
        /// This method returns a publication data table of known methods for the
        /// particular >> typeName << definition requested.
        /// </summary>
        public DataTable GetMethodTypeTable(string typeName)
        {
            DataTable result = new DataTable() { Locale = CultureInfo.InvariantCulture };
            if (!_shuttingDown)
            {
                // This works like GetEventTypeTable, but with "MethodTable" and the "Methods"
                // table name.
                DataSet typeNameArg = Utilities.GenerateArgs("TypeName", typeName, "MethodTable", result);
                DataSet dataResult = HostSystem.InvokeMethod(InstanceId, "*", "Host", "GetMethodTypeTable", typeNameArg);
                if (null != dataResult)
                {
                    result = Utilities.GetArgValue<DataTable>(dataResult, "MethodTable", result);
                    // Allow using alternate names for finding table
                    if (null == result && dataResult.Tables.Contains("Methods")) { result = dataResult.Tables["Methods"]; }
                    if (null == result && dataResult.Tables.Contains(typeName)) { result = dataResult.Tables[typeName]; }
                }
            }
            return result;
        }

        /// <summary>
        /// This method allows the changing of event subscriptions on the fly if desired.
        /// The eventSubscribeTable argument contains the following columns:
        ///   TypeName - string naming the type of the event
        ///   Event - string naming the specific event
        ///   Subscribe - string naming the specific event
        ///   Disposition - must contain one of Add, Replace, Remove, or Clear
        /// </summary>
        public void ChangeEventSubscriptions(string uniqueInstance, DataTable eventSubscribeTable)
        {
            if (!_shuttingDown)
            {
                // The table name is sent as an argument so the host can find the added table among
                // the other tables in the set.
                DataSet eventArgs = Utilities.GenerateArgs("InstanceID", uniqueInstance, "Table", eventSubscribeTable.TableName);
                // This throws if the table already belongs to another DataSet, so callers must
                // pass a table that is not attached to one.
                eventArgs.Tables.Add(eventSubscribeTable);
                HostSystem.InvokeMethod(uniqueInstance, "*", "Host", "ChangeEventSubscriptions", eventArgs);
            }
        }

        /// <summary>
        /// This method is used to request dispatch of fired events to eventHandler(DataSet).
        /// </summary>
        public void RegisterEventHandler(string typeName, string eventName, ACVSEventHandler eventHandler)
        {
            if (!_shuttingDown)
            {
                RegisterEventHandler(InstanceId, typeName, eventName, eventHandler);
            }
        }

        /// <summary>
        /// This method is used to request dispatch of fired events to eventHandler(DataSet).
        /// </summary>
        public void RegisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, eventName, InstanceId);
                // Unlike the method and async overloads, this does not check uniqueInstance, which
                // is used only in the trace.
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to register a null typeName!"); }
                if (string.IsNullOrEmpty(eventName)) { throw new ArgumentNullException("eventName", "Not allowed to register a null eventName!"); }
                if (null == eventHandler) { throw new ArgumentNullException("eventHandler", "Not allowed to register a null event handler!"); }
                // Registration is stored only in this local map, by type and event; the host
                // learns of subscriptions separately through ChangeEventSubscriptions.
                string eventKey = typeName + "_" + eventName;
                ACVSEventHandler handler;
                if (_eventDispatchMap.TryGetValue(eventKey, out handler))
                {	// handle unlisted multi-dispatch for singleton AddInBase.EventHandler()
                    #region multi-dispatch mechanisim
                    // Removing before adding keeps any one delegate in the invocation list only
                    // once, so registering the same handler twice does not make it run twice.
                    _eventDispatchMap[eventKey] -= eventHandler; _eventDispatchMap[eventKey] += eventHandler;
                    #endregion multi-dispatch mechanisim
                }
                else
                {	// AddIn event dispatcher is the default multi-dispatcher
                    _eventDispatchMap.Add(eventKey, eventHandler);
                }
            }
        }

        /// <summary>
        /// This method is used to request removing dispatch of fired events to eventHandler(DataSet).
        /// </summary>
        public void UnregisterEventHandler(string typeName, string eventName, ACVSEventHandler eventHandler)
        {
            UnregisterEventHandler(InstanceId, typeName, eventName, eventHandler);
        }

        /// <summary>
        /// This method is used to request removing dispatch of fired events to eventHandler(DataSet).
        /// </summary>
        public void UnregisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, eventName, InstanceId);
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to unregister a null typeName!"); }
                if (string.IsNullOrEmpty(eventName)) { throw new ArgumentNullException("eventName", "Not allowed to unregister a null eventName!"); }
                if (null == eventHandler) { throw new ArgumentNullException("eventHandler", "Not allowed to unregister a null event handler!"); }
                string eventKey = typeName + "_" + eventName;
                ACVSEventHandler handler;
                if (_eventDispatchMap.TryGetValue(eventKey, out handler))
                {	// forgiving support for multi-dispatch for singleton AddInBase.EventHandler()
                    #region multi-dispatch mechanisim
                    // Removing the last delegate sets the stored value to null. The entry is then
                    // deleted so that the dispatch map and the shutdown report hold only live
                    // keys.
                    _eventDispatchMap[eventKey] -= eventHandler;
                    // A key that was never registered is ignored without an error.
                    if (_eventDispatchMap.TryGetValue(eventKey, out handler) && (null == handler))
                    {
                        _eventDispatchMap.Remove(eventKey);
                    }
                    #endregion multi-dispatch mechanisim
                }
            }
        }

        /// <summary>
        /// This method is used to request dispatch of method requests to
        /// methodHandler(DataSet) and to return DataSet with results or
        /// null indicating failure.
        /// </summary>
        public void RegisterMethodHandler(string typeName, string methodName, ACVSMethodHandler methodHandler)
        {
            RegisterMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        /// <summary>
        /// This method is used to request dispatch of method requests to
        /// methodHandler(DataSet) and to return DataSet with results or
        /// null indicating failure.
        /// </summary>
        public void RegisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, methodName, InstanceId);
                if (string.IsNullOrEmpty(uniqueInstance)) { throw new ArgumentNullException("uniqueInstance", "Not allowed to register with a null uniqueInstance!"); }
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to register a null typeName!"); }
                if (string.IsNullOrEmpty(methodName)) { throw new ArgumentNullException("methodName", "Not allowed to register a null methodName!"); }
                if (null == methodHandler) { throw new ArgumentNullException("methodHandler", "Not allowed to register a null method handler!"); }
                string methodKey = typeName + "_" + methodName;
                ACVSMethodHandler handler;
                if (_methodDispatchMap.TryGetValue(methodKey, out handler))
                {   // fail silently for multi-dispatch for singleton AddInBase.MethodHandler()
                    #region multi-dispatch mechanisim
                    // The same remove-then-add rule as for events keeps one copy of each delegate;
                    // several distinct handlers form a multicast, and the last one supplies the
                    // result.
                    _methodDispatchMap[methodKey] -= methodHandler; _methodDispatchMap[methodKey] += methodHandler;
                    #endregion multi-dispatch mechanisim
                }
                else
                {
                    _methodDispatchMap.Add(methodKey, methodHandler);
                }
            }
        }

        /// <summary>
        /// This method is used to request removing dispatch of events to eventHandler(DataSet).
        /// </summary>
        public void UnregisterMethodHandler(string typeName, string methodName, ACVSMethodHandler methodHandler)
        {
            UnregisterMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        /// <summary>
        /// This method is used to request removing dispatch of events to eventHandler(DataSet).
        /// </summary>
        public void UnregisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, methodName, InstanceId);
                if (string.IsNullOrEmpty(uniqueInstance)) { throw new ArgumentNullException("uniqueInstance", "Not allowed to unregister with a null uniqueInstance!"); }
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to unregister a null typeName!"); }
                if (string.IsNullOrEmpty(methodName)) { throw new ArgumentNullException("methodName", "Not allowed to unregister a null methodName!"); }
                if (null == methodHandler) { throw new ArgumentNullException("methodHandler", "Not allowed to unregister a null method handler!"); }
                string methodKey = typeName + "_" + methodName;
                ACVSMethodHandler handler;
                if (_methodDispatchMap.TryGetValue(methodKey, out handler))
                {   // fail silently for multi-dispatch for singleton AddInBase.MethodHandler()
                    #region multi-dispatch mechanisim
                    _methodDispatchMap[methodKey] -= methodHandler;
                    if (_methodDispatchMap.TryGetValue(methodKey, out handler) && (null == handler))
                    {
                        _methodDispatchMap.Remove(methodKey);
                    }
                    #endregion multi-dispatch mechanisim
                }
            }
        }

        /// <summary>
        /// This method is used to request dispatch of method calls to
        /// asyncMethodHandler(DataSet) and to return DataSet with results or
        /// null indicating failure.
        /// </summary>
        public void RegisterAsyncMethodHandler(string typeName, string methodName, ACVSAsyncMethodHandler methodHandler)
        {
            RegisterAsyncMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        /// <summary>
        /// This method is used to request dispatch of method calls to
        /// methodHandler(DataSet) and to return DataSet with results or
        /// null indicating failure.
        /// </summary>
        public void RegisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, methodName, InstanceId);
                if (string.IsNullOrEmpty(uniqueInstance)) { throw new ArgumentNullException("uniqueInstance", "Not allowed to register with a null uniqueInstance!"); }
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to register a null typeName!"); }
                if (string.IsNullOrEmpty(methodName)) { throw new ArgumentNullException("methodName", "Not allowed to register a null methodName!"); }
                if (null == methodHandler) { throw new ArgumentNullException("methodHandler", "Not allowed to register a null method handler!"); }
                string methodKey = typeName + "_" + methodName;
                ACVSAsyncMethodHandler handler;
                if (_asyncMethodDispatchMap.TryGetValue(methodKey, out handler))
                {   // multi-dispatch for singleton AddInBase.AsyncMethodHandler()
                    #region multi-dispatch mechanisim
                    _asyncMethodDispatchMap[methodKey] -= methodHandler; _asyncMethodDispatchMap[methodKey] += methodHandler;
                    #endregion multi-dispatch mechanisim
                }
                else
                {
                    _asyncMethodDispatchMap.Add(methodKey, methodHandler);
                }
            }
        }


        /// <summary>
        /// This method is used to request removing dispatch of events to methodHandler(DataSet).
        /// </summary>
        public void UnregisterAsyncMethodHandler(string typeName, string methodName, ACVSAsyncMethodHandler methodHandler)
        {
            UnregisterAsyncMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        /// <summary>
        /// This method is used to request removing dispatch of events to asyncMethodHandler(DataSet).
        /// </summary>
        public void UnregisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler)
        {
            if (!_shuttingDown)
            {
                Utilities.DebugTrace("( {0}, {1}, {2}, ... ) via {3}", uniqueInstance, typeName, methodName, InstanceId);
                if (string.IsNullOrEmpty(uniqueInstance)) { throw new ArgumentNullException("uniqueInstance", "Not allowed to unregister with a null uniqueInstance!"); }
                if (string.IsNullOrEmpty(typeName)) { throw new ArgumentNullException("typeName", "Not allowed to unregister a null typeName!"); }
                if (string.IsNullOrEmpty(methodName)) { throw new ArgumentNullException("methodName", "Not allowed to unregister a null methodName!"); }
                if (null == methodHandler) { throw new ArgumentNullException("methodHandler", "Not allowed to unregister a null method handler!"); }
                string methodKey = typeName + "_" + methodName;
                ACVSAsyncMethodHandler handler;
                if (_asyncMethodDispatchMap.TryGetValue(methodKey, out handler))
                {	// forgiving support for multi-dispatch for singleton AddInBase.MethodHandler()
                    #region multi-dispatch mechanisim
                    _asyncMethodDispatchMap[methodKey] -= methodHandler;
                    if (_asyncMethodDispatchMap.TryGetValue(methodKey, out handler) && (null == handler))
                    {
                        _asyncMethodDispatchMap.Remove(methodKey);
                    }
                    #endregion multi-dispatch mechanisim
                }
            }
        }

        /// <summary>
        /// This method is used to generate an event and distribute it.
        /// </summary>
        public void FireEvent(string typeName, string eventName, params object[] varPairs)
        {
            // varPairs become the event DataSet as name/value pairs, and this AddIn's instance is
            // named as the sender.
            MulticastEvent(InstanceId, typeName, eventName, Utilities.GenerateArgs(varPairs));
        }

        /// <summary>
        /// This method is used to generate an event and distribute it.
        /// </summary>
        public void MulticastEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs)
        {
            // Unlike InvokeMethod, this does not check _shuttingDown; after Shutdown HostSystem is
            // null.
            HostSystem.MulticastEvent(senderInstance, typeName, eventName, eventArgs);
        }

        /// <summary>
        /// This method is used to generate a method call on >> uniqueInstance << and distribute it.
        /// </summary>
        public DataSet CallMethod(string uniqueInstance, string typeName, string methodName, params object[] varPairs)
        {
            DataSet methodArgs = Utilities.GenerateArgs(varPairs);
            // This AddIn is always named as the caller, whatever uniqueInstance is targeted.
            return InvokeMethod(InstanceId, uniqueInstance, typeName, methodName, methodArgs);
        }

        /// <summary>
        /// This method is used to generate a method call on >> uniqueInstance << and distribute it.
        /// </summary>
        public DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs)
        {
            if (_shuttingDown) return null;
            return HostSystem.InvokeMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs);
        }

        /// <summary>
        /// This method is used to generate an asynchronous method call on >> uniqueInstance << and distribute it.
        /// </summary>
        public bool CallAsyncMethod(string callbackType, string callbackMethod,
            string uniqueInstance, string typeName, string methodName,
            params object[] varPairs)
        {
            DataSet methodArgs = Utilities.GenerateArgs(varPairs);
            // The callback instance is always this AddIn, so the reply returns through its
            // AsyncMethodHandler, which looks up callbackType_callbackMethod.
            return InvokeAsyncMethod(InstanceId, uniqueInstance, typeName, methodName, methodArgs,
                InstanceId, callbackType, callbackMethod);
        }

        /// <summary>
        /// This method is used to generate an asynchronous method call from a
        /// callerInstance on behalf of this instance.  When the result is
        /// calculated, the callbackInstance, callbackType,
        /// and callbackMethod arguments shall be used to determine what
        /// event/method to invoke upon generation of the result.
        /// </summary>
        public bool InvokeAsyncMethod(
            string callerInstance,
            string uniqueInstance,
            string typeName,
            string methodName,
            DataSet methodArgs,
            string callbackInstance,
            string callbackTypeName,
            string callbackMethod)
        {
            if (_shuttingDown) return false;
            // The callerInstance argument is not passed on; the host is always given this AddIn's
            // InstanceId as the caller.
            return HostSystem.InvokeAsyncMethod(
                InstanceId,
                uniqueInstance,
                typeName,
                methodName,
                methodArgs,
                callbackInstance,
                callbackTypeName,
                callbackMethod);
        }

        /// <summary>
        /// This method allows an external check for availability of a method prior to
        /// actually calling it.  Will return True if method exists or False if not.
        /// </summary>
        public bool IsMethodPublished(string typeName, string methodName)
        {
            // Like the members below, this calls the host without checking _shuttingDown.
            return HostSystem.DoesMethodExist(typeName, methodName);
        }

        /// <summary>
        /// This method is used to retrieve all the known / published events.
        /// </summary>
        public DataSet AllPublishedEvents { get { return HostSystem.AllPublishedEvents; } }

        /// <summary>
        /// This method is used to retrieve the known / published events for a specific >> uniqueInstance <<.
        /// </summary>
        public DataTable GetPublishedEvents(string uniqueInstance)
        {
            DataSet publications = HostSystem.AllPublishedEvents;
            // Published events are kept in one table per instance, named by the instance id.
            if (!publications.Tables.Contains(uniqueInstance)) { return null; }
            else { return publications.Tables[uniqueInstance]; }
        }

        /// <summary>
        /// This method is used to retrieve all the known / published methods.
        /// </summary>
        public DataSet AllPublishedMethods { get { return HostSystem.AllPublishedMethods; } }

        /// <summary>
        /// This method is used to retrieve the known / published methods for a specific >> uniqueInstance <<.
        /// </summary>
        public DataTable GetPublishedMethods(string uniqueInstance)
        {
            DataSet publications = HostSystem.AllPublishedMethods;
            if (!publications.Tables.Contains(uniqueInstance)) { return null; }
            else { return publications.Tables[uniqueInstance]; }
        }

        /// <summary>
        /// This method is used to determine if a specific >> guiType << and a specific
        /// >> guiVerb << exist on the specified element.
        /// </summary>
        public bool GuiExists(string guiType, string guiVerb)
        {
            return GuiExists(guiType, guiVerb, true);
        }

        /// <summary>
        /// This method is used to determine if a specific >> guiType << and a specific
        /// >> guiVerb << exist on the specified element.
        /// </summary>
        public bool GuiExists(string guiType, string guiVerb, bool allowDontCare)
        {
            if (_shuttingDown) return false;
            // An empty guiType matches any AddIn; otherwise it must equal the assembly name or
            // AddInName.
            if (!string.IsNullOrEmpty(guiType) && (guiType != DerivedAssembly.GetName().Name) && (guiType != AddInName)) return false;
            DataSet committedUITypeNames = UITypeNames;
            string suggestedUniqueInstance = GetUniqueGuiId(InstanceId + "." + guiVerb);
            DataTable argsTable = committedUITypeNames.Tables["Args"];
            for (int index = 0; index < argsTable.Rows.Count; index++)
            {
                string verb = Utilities.GetArgValue<string>(argsTable, index, "Verb", "");
                // With allowDontCare false, a "*" row does not count; only a row with exactly this
                // verb does. The first row that matches decides the result.
                if (((allowDontCare) && (verb == "*")) || (verb == guiVerb))
                {
                    // A matching row with an empty class gives false here, while GetUI would go on
                    // looking at later rows.
                    return !string.IsNullOrEmpty(Utilities.GetArgValue<string>(argsTable, index, "Class", ""));
                }
            }
            return false;
        }

        /// <summary>
        /// This is a public method to request GUI creation using a specified >> guiType << and a specified >> guiVerb <<.
        /// </summary>
        public object CreateUIElement(string guiType, string guiVerb, DataSet guiArgs)
        {
            if (_shuttingDown) return null;
            if (!string.IsNullOrEmpty(guiType) && (guiType != DerivedAssembly.GetName().Name) && (guiType != AddInName)) return null;
            return GetUI(guiVerb, guiArgs);
        }

        /// <summary>
        /// This method is an overloaded public method to create
        /// an add-in GUI if the AddIn Name and UniqueInstance match.
        /// </summary>
        /// <param name="addinName">the typename of the instance add-in</param>
        /// <param name="uniqueInstance">the unique instance of this add-in</param>
        /// <param name="guiVerb">a verb describing the desired effect of the gui</param>
        /// <param name="guiArgs">any data the client needs to properly fulfill the gui request</param>
        /// <returns>the gui object or null if there is a problem</returns>
        public object CreateUIElement(string addinName, string uniqueInstance, string guiVerb, DataSet guiArgs)
        {
            if (_shuttingDown) return null;
            if (!string.IsNullOrEmpty(addinName) && (addinName != DerivedAssembly.GetName().Name) && (addinName != AddInName)) return null;
            if (!string.IsNullOrEmpty(uniqueInstance) && (uniqueInstance != InstanceId)) return null;
            // addinName has already passed the same name check, so it serves as the guiType for
            // the overload below.
            return CreateUIElement(addinName, guiVerb, guiArgs);
        }

        /// <summary>
        /// This is a public method to have the host manage any UI that was created
        /// by a means not derived with >> GetUI <<, or if >> GetUI <<, it returns
        /// a VisualElement that was not previously initialized, or if >> GetUI <<
        /// returned this AddIn's UIManger it may dispose its managed UI.
        /// </summary>
        public string ManageUIElement(System.Windows.FrameworkElement theUI, string uniqueInstance, DataSet guiArgs)
        {
            if (_shuttingDown) { return null; }
            if (null == theUI)
            {
                Utilities.WarningTrace("ManageUIElement( null, {1}, ... )", theUI, uniqueInstance, guiArgs);
                return null;
            }
            // An empty id falls back to InstanceId, which gives the base id "Inst.Inst".
            if (string.IsNullOrEmpty(uniqueInstance)) { uniqueInstance = InstanceId; }

            // prevent duplicate InstanceID per AddIn
            string uniqueGuiId = GetUniqueGuiId(InstanceId + "." + uniqueInstance);
            // The id is added to the list before the control is initialized, so a later request
            // for the same suggestion gets a numbered suffix.
            _guiIdList = Utilities.AddToList(_guiIdList, uniqueGuiId);

            // The control is given this AddIn as its service provider and the final gui id before
            // any properties are applied.
            if (theUI.Implements(typeof(ISystemClient)))
            {
                (theUI as ISystemClient)?.Initialize(this, uniqueGuiId, guiArgs);
            }
            if (null != guiArgs)
            {
                // Properties from guiArgs are applied after Initialize, so they override whatever
                // Initialize set up.
                Utilities.ApplyProperties(theUI, guiArgs);
            }
            Utilities.DebugTrace("ManageUIElement( {0}, {1}, ... ) = {3}", theUI.GetType().Name, uniqueInstance, guiArgs, uniqueGuiId);
            // The id stays in _guiIdList even after DelManagedUserControl, so ids once used are
            // not handed out again.
            AddManagedUserControl(uniqueGuiId, theUI);
            // Return the hosts knowledge of the guiElements instance ID
            return uniqueGuiId;
        }

        /// <summary>
        /// This method is called to add a user control to the managed user control list.
        /// </summary>
        public void AddManagedUserControl(string guiInstance, object guiElement)
        {
            if (null != guiElement)
            {
                // A null element is ignored; a non-null element replaces any earlier control under
                // the same id.
                _managedUserControls[guiInstance] = guiElement;
            }
        }

        /// <summary>
        /// This method is called to delete a user control from the managed user control list.
        /// </summary>
        public void DelManagedUserControl(string guiInstance)
        {
            _managedUserControls[guiInstance] = null;
            // Removing a key that is not present does nothing; the line above adds the entry
            // before removing it, so it never throws for an unknown id.
            _managedUserControls.Remove(guiInstance);
        }

        /// <summary>
        /// This method is called to retrieve a user control from the managed user control list.
        /// </summary>
        public object ManagedUserControl(string guiInstance)
        {
            object uiControl = null;
            if (_managedUserControls.TryGetValue(guiInstance, out uiControl))
            {
                return uiControl;
            }
            return null;
        }

        /// <summary>
        /// Handles the host skin changed event and passes it on to the managed user controls.
        /// </summary>
        public void OnHostSkinChanged(DataSet eventArgs)
        {
            string hostSkin = Utilities.GetArgValue<string>(eventArgs, "SkinAssembly", "");
            Utilities.DebugTrace("OnHostSkinChanged( {0} ) for: {1}", hostSkin, InstanceId);
            // Controls are notified in the dictionary's order. A handler that adds or removes
            // managed controls during this loop makes the enumeration throw.
            foreach (string guiInstance in _managedUserControls.Keys)
            {
                IUserControlBase icUser = _managedUserControls[guiInstance] as IUserControlBase;
                if (null != icUser)
                {
                    icUser.OnHostSkinChanged(eventArgs);
                }
            }
        }

        /// <summary>
        /// Handles the host culture changed event, loads the culture and passes it on to the managed user controls.
        /// </summary>
        public void OnHostCultureChanged(DataSet eventArgs)
        {
            string hostCulture = Utilities.GetArgValue<string>(eventArgs, "CultureName", "");
            // The resources load the new culture before the controls are told, so controls that
            // read resources in their handler get the new values.
            LocalResources.LoadCulture(hostCulture);
            foreach (string guiInstance in _managedUserControls.Keys)
            {
                IUserControlBase icUser = _managedUserControls[guiInstance] as IUserControlBase;
                if (null != icUser)
                {
                    icUser.OnHostCultureChanged(eventArgs);
                }
            }
        }

        /// <summary>
        /// Call from derived class to publish new GCIS method for retrieving class ImageSource from specific argument data.  The Argument data
        /// will be a client type, full client type name, or something understood by the client that can be used to associate state image choice.
        /// </summary>
        /// <param name="methodPublishTable">Method publicatio info.</param>
        /// <param name="handler">Method handler for GetClassImageSourceFromClientType()</param>
        protected void PublishGetClassImageSourceMethod(DataTable methodPublishTable, ACVSMethodHandler handler)
        {
            PublishGetClassImageSourceMethod(string.Empty, methodPublishTable, handler);
        }

        /// <summary>
        /// Same as alternate form except with "TypeName" being other than the AddInName
        /// </summary>
        /// <param name="typeName">Typename</param>
        /// <param name="methodPublishTable">Method Publications</param>
        /// <param name="handler">This handler should return from its method handler DataSet with a field "ClassImageSource"</param>
        protected void PublishGetClassImageSourceMethod(string typeName, DataTable methodPublishTable, ACVSMethodHandler handler)
        {
            if (string.IsNullOrEmpty(typeName)) { typeName = AddInName; }
            // The row values are positional and must match the column order of the method
            // publication table: type, method, directions, types, argument names, description.
            methodPublishTable.Rows.Add(new object[] { typeName, "GetClassImageSource", "in,out", "object,JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase",
                "Argument, ClassImageSource", "Get class image source for given argument data" });
            // The handler is registered as given, so unpublishing with the same handler removes
            // it, because delegate equality compares target and method.
            RegisterMethodHandler(typeName, "GetClassImageSource", handler);
        }

        /// <summary>
        /// Call from derived class implementing custom version of GetClassImageSourceFromClientType() to unregister handler, if registered with PublishGetClassImageSourceMethod().
        /// </summary>
        /// <param name="handler"></param>
        protected void UnpublishGetClassImageSourceMethod(ACVSMethodHandler handler)
        {
            UnpublishGetClassImageSourceMethod(string.Empty, handler); ;
        }

        /// <summary>
        /// Call from derived class implementing custom version of GetClassImageSourceFromClientType() to unregister handler, if registered with PublishGetClassImageSourceMethod().
        /// Same as alternate form except with "TypeName" being other than the AddInName
        /// </summary>
        /// <param name="typeName">Typename</param>
        /// <param name="handler"></param>
        protected void UnpublishGetClassImageSourceMethod(string typeName, ACVSMethodHandler handler)
        {
            if (string.IsNullOrEmpty(typeName)) { typeName = AddInName; }
            UnregisterMethodHandler(typeName, "GetClassImageSource", handler);
        }

        /// <summary>
        /// Core method version to get a class image source object from generic argument data.  The argument
        /// supplied may be a type instance, type name, object instance, or something derived from interface
        /// suplied when the method is published.
        /// </summary>
        /// <typeparam name="IT">The type specific ImageSource, if any</typeparam>
        /// <param name="methodArgs">Generic argument data</param>
        /// <returns>Original generic argument data with additional member "ClassImageSource".  Contains IT or null.</returns>
        protected DataSet GetClassImageSourceCore<IT>(DataSet methodArgs) where IT : class
        {
            object argument = Utilities.GetArgValue<object>(methodArgs, "Argument", null);
            IT imageSource = null;
            // Lookups run in order: Type, then type-name string, then any object. The first
            // non-null result that casts to IT is used.
            if ((argument is Type) && (null != (imageSource = GetClassImageSourceFromClientType(argument as Type) as IT)))
            {
                Utilities.SetArgValue(ref methodArgs, "ClassImageSource", imageSource);
            }
            else if ((argument is string) && (null != (imageSource = GetClassImageSourceFromClientTypeName(argument as string) as IT)))
            {
                Utilities.SetArgValue(ref methodArgs, "ClassImageSource", imageSource);
            }
            else if (null != (imageSource = GetClassImageSourceFromDataObject(argument) as IT))
            {
                Utilities.SetArgValue(ref methodArgs, "ClassImageSource", imageSource);
            }
            else
            {
                // If nothing matched, the default image is stored, and that may be null when the
                // default is not an IT. "ClassImageSource" is always set, so callers can read it
                // without checking for it.
                Utilities.SetArgValue(ref methodArgs, "ClassImageSource", GetDefaultClassImageSource() as IT);
            }
            // The caller's argument DataSet is returned, with the result added to it.
            return methodArgs;
        }

        /// <summary>
        /// Core method to get class image source object, or null, from specific data object.
        /// </summary>
        /// <param name="dataObject">The data object</param>
        /// <returns>The ImageSource image.</returns>
        protected virtual object GetClassImageSourceFromDataObject(object dataObject)
        {
            return null;
        }

        /// <summary>
        /// Core method to get class image source object, or null, from given Type instance.
        /// </summary>
        /// <param name="type">A client Type instance</param>
        /// <returns>ImageSource image or null.</returns>
        protected virtual object GetClassImageSourceFromClientType(Type type)
        {
            return null;
        }

        /// <summary>
        /// Core method to get class image source object, or null, from given string with type name.
        /// </summary>
        /// <param name="typeName">A client type name string</param>
        /// <returns>ImageSource image or null.</returns>
        protected virtual object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return null;
        }

        /// <summary>
        /// Core method to get class image source object, or null, for current instance.
        /// </summary>
        /// <returns>The ImageSource image.</returns>
        protected virtual object GetDefaultClassImageSource()
        {
            return null;
        }

    } // class AddInBase
} // namespace
