/*
 * Provides a WPF UserControl base class for add-in views. Nearly every host service call is
 * forwarded to a SystemClient helper built around the derived control's own assembly. The
 * constructor checks for designer mode once; in the designer no helper exists, and most members
 * return a neutral default instead of calling it. The life cycle runs construction, then
 * Initialize, which hands host services and the instance id to the helper and then calls the
 * derived class's PublishEventsAndMethods. Startup follows and subscribes to host skin and culture
 * changes, and Shutdown comes last. Derived controls customise behaviour by overriding the virtual
 * members in the last region, and talk to other instances through FireEvent, CallMethod and
 * CallAsyncMethod.
 */
namespace JALBERIO.Unified.Client.Framework.AddIn {
    using JALBERIO.Unified.Client.Framework.AddInView;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Reflection;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xml.XPath;
    using SelbeTix;
    using JALBERIO.Unified.Client.Framework.Interfaces;

    /// <summary>
    /// Implements ISystemClient, IUserControlBase and IAppServices mostly by delegating to _helper,
    /// so the control can itself be passed wherever an IAppServices is expected.
    /// </summary>
    public class UserControlBase : UserControl, ISystemClient, IUserControlBase, IAppServices {
        #region Private Members
        /// <summary>
        /// Captured once in the constructor from the WPF designer check; every guarded member reads
        /// this flag instead of asking the designer again.
        /// </summary>
        private bool _isInDesignMode;
        /// <summary>
        /// Created only outside design mode and kept for the control's lifetime; it carries the
        /// instance id, settings, resources and event and method routing.
        /// </summary>
        private SystemClient _helper;
        /// <summary>
        /// Assembly of the runtime type returned by GetType(), so it names the derived add-in's
        /// assembly rather than the assembly that defines this base class.
        /// </summary>
        private Assembly _realAssembly;
        /// <summary>
        /// Cache for AddInName, set explicitly through the setter or filled lazily by the getter's
        /// lookup.
        /// </summary>
        private string _AddInName;
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Both properties are object-typed dependency properties with a null default, so they
        /// accept any bound value; this class stores them but never reads them itself.
        /// </summary>
        public static readonly DependencyProperty RouterSwitchContextProperty =
            DependencyProperty.Register("RouterSwitchContext", typeof(object), typeof(UserControlBase), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedObjectContextProperty =
            DependencyProperty.Register("SelectedObjectContext", typeof(object), typeof(UserControlBase), new PropertyMetadata(null));
        #endregion

        #region Local Helpers and Properties

        /// <summary>
        /// Resources, service provider and GUI arguments all come from the helper; in the designer
        /// they are null, so derived code that must render at design time needs a null check.
        /// </summary>
        protected ManagedResources LocalResources {
            get {
                if (_isInDesignMode) {
                    return null;
                }
                return _helper.LocalResources;
            }
        }

        protected IAppServices ServiceProvider {
            get {
                if (_isInDesignMode) {
                    return null;
                }
                return _helper.ServiceProvider;
            }
        }

        /// <summary>
        /// Returns the helper's OptionalArgs; Initialize is where the helper is handed an
        /// optionalArgs DataSet.
        /// </summary>
        protected DataSet GuiArgs {
            get {
                if (_isInDesignMode) {
                    return null;
                }
                return _helper.OptionalArgs;
            }
        }

        #endregion

        public object RouterSwitchContext {
            get { return GetValue(RouterSwitchContextProperty); }
            set { SetValue(RouterSwitchContextProperty, value); }
        }

        public object SelectedObjectContext {
            get { return GetValue(SelectedObjectContextProperty); }
            set { SetValue(SelectedObjectContextProperty, value); }
        }

        /// <summary>
        /// Resolves the name lazily: first from an AddInBase behind ServiceProvider, otherwise by
        /// trimming the derived assembly name. A non-empty result is kept; an empty one is
        /// recomputed on every read.
        /// </summary>
        public string AddInName {
            get {
                if (string.IsNullOrEmpty(_AddInName)) {
                    Utilities.DebugTrace("seek for: {0} [by: {1}]", DerivedAssembly.GetName().Name, this.GetType().FullName);
                    // Only a ServiceProvider that passes the Implements check for AddInBase is
                    // asked for its AddInName; a null ServiceProvider skips straight to the
                    // assembly-name guess.
                    if (ServiceProvider != null && ServiceProvider.Implements(typeof(AddInBase))) {
                        Utilities.DebugTrace("seek via: {0}", ServiceProvider.GetType().Name);
                        _AddInName = (ServiceProvider as AddInBase).AddInName;
                        Utilities.DebugTrace("from parent AddIn: {0}", _AddInName);
                    }
                    // Fallback guess: keep the segment after the last dot, then drop a trailing
                    // "AddIn" matched case-insensitively. Example: "My.Tools.ChartAddIn" becomes
                    // "ChartAddIn" and then "Chart"; "Reports.addin" becomes "addin" and then an
                    // empty string.
                    if (string.IsNullOrEmpty(_AddInName)) {
                        var assyName = DerivedAssembly.GetName().Name;
                        Utilities.WarningTrace("guess based on AssemblyName: {0}", assyName);
                        if (assyName.Contains(".")) {
                            var pieces = assyName.Split('.');
                            assyName = pieces[pieces.Length - 1];
                            Utilities.WarningTrace("refine guess: {0}", assyName);
                        }
                        if (assyName.EndsWith("AddIn", System.StringComparison.OrdinalIgnoreCase)) {
                            // Removes exactly five characters, the length of "AddIn".
                            assyName = assyName.Substring(0, assyName.Length - 5);
                            Utilities.WarningTrace("refine guess: {0}", assyName);
                        }
                        _AddInName = assyName;
                    }

                    // Reached when every step yields nothing, e.g. an assembly named just "AddIn"
                    // or ending in a dot; the error is only traced, nothing is thrown, the empty
                    // value is returned and the next read runs the lookup again.
                    if (string.IsNullOrEmpty(_AddInName)) {
                        Utilities.ErrorTrace("AddInName not found for: {0}", this.GetType().FullName);
                    }
                }

                return _AddInName;
            }
            set {
                _AddInName = value;
            }
        }

        /// <summary>
        /// Null in the designer; otherwise the derived type's assembly captured in the constructor.
        /// </summary>
        public Assembly DerivedAssembly {
            get {
                if (_isInDesignMode) {
                    return null;
                }
                return _realAssembly;
            }
        }

        /// <summary>
        /// The instance id comes from the helper; the short overloads further down use it as this
        /// control's own identity when sending and registering.
        /// </summary>
        public string InstanceId {
            get {
                return _helper.InstanceId;
            }
        }

        /// <summary>
        /// Decides design mode before anything else; only at run time is the helper built around
        /// the derived assembly and this control.
        /// </summary>
        public UserControlBase()
            : base() {
            _isInDesignMode = DesignerProperties.GetIsInDesignMode(this);

            if (!_isInDesignMode) {
                _realAssembly = this.GetType().Assembly;
                _helper = new SystemClient(_realAssembly, this);
            }
        }

        /// <summary>
        /// Runs before Startup in the life cycle. After the helper is initialised,
        /// PublishEventsAndMethods is called; because the base version throws, a derived class that
        /// does not override it makes Initialize fail at this step.
        /// </summary>
        public virtual void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs) {
            if (!_isInDesignMode) {
                _helper.Initialize(appServices, uniqueInstance, optionalArgs);
                PublishEventsAndMethods();
            }
        }

        /// <summary>
        /// Starts the helper first, then reads EventSubscriptions. That getter both builds the
        /// subscription table and registers the host skin and culture handlers, so an override that
        /// skips base.EventSubscriptions leaves those handlers unregistered.
        /// </summary>
        public virtual void Startup() {
            _helper.Startup();

            var eventSubscriptions = EventSubscriptions;
            // The subscription table is sent under this control's own InstanceId.
            _helper.ChangeEventSubscriptions(InstanceId, eventSubscriptions);
        }

        /// <summary>
        /// Does nothing when the helper is missing or not initialised, so calling Shutdown after a
        /// skipped Initialize has no effect. Otherwise it removes the two host handlers added
        /// through EventSubscriptions before shutting the helper down.
        /// </summary>
        public virtual void Shutdown() {
            if (_helper?.Initialized != true) return;
            Utilities.DebugTrace("Shutdown: AddIn: {0} Instance: {1}", DerivedAssembly.GetName().Name, InstanceId);
            UnregisterEventHandler("Host", "SkinChanged", new ACVSEventHandler(OnHostSkinChanged));
            UnregisterEventHandler("Host", "CultureChanged", new ACVSEventHandler(OnHostCultureChanged));

            _helper.Shutdown();
        }

        /// <summary>
        /// Always true here; derived controls may override it to return false.
        /// </summary>
        public virtual bool CanShutdown() {
            return true;
        }

        /// <summary>
        /// Example: assembly "Chart" and instance "c1" look up the key "Chart_DisplayName" and fall
        /// back to "Chart.c1" when no such resource exists.
        /// </summary>
        public virtual string DisplayName {
            get {
                if (_isInDesignMode) {
                    return string.Empty;
                }

                return LocalResources.LocalResource<string>(DisplayNameResource, DerivedAssembly.GetName().Name + "." + InstanceId);
            }
        }

        public virtual string DisplayNameResource {
            get { return DerivedAssembly.GetName().Name + "_DisplayName"; }
        }

        public virtual string ShapePreference {
            get {
                if (_isInDesignMode) {
                    return "";
                }

                // Resource "ShapePreference", with "Box" as the default value.
                return LocalResources.LocalResource<string>("ShapePreference", "Box");
            }
        }

        /// <summary>
        /// Host handlers registered by EventSubscriptions. The "SkinAssembly" argument, with "" as
        /// default, is read only for the trace; the whole DataSet is passed to the helper.
        /// </summary>
        public void OnHostSkinChanged(DataSet eventArgs) {
            var skinName = Utilities.GetArgValue<string>(eventArgs, "SkinAssembly", "");
            Utilities.DebugTrace("OnHostSkinChanged( {0} ) for: {1}", skinName, InstanceId);

            _helper.OnHostSkinChanged(eventArgs);
        }

        public void OnHostCultureChanged(DataSet eventArgs) {
            _helper.OnHostCultureChanged(eventArgs);
        }

        /// <summary>
        /// Base returns null for any document; derived controls override it to write their state.
        /// </summary>
        public virtual IXPathNavigable Serialize(IXPathNavigable doc) {
            return null;
        }

        /// <summary>
        /// Shorthand for the non-subset comparison.
        /// </summary>
        public virtual bool Compare(DataSet args) {
            return Compare(args, false);
        }

        /// <summary>
        /// Base returns false for every input; derived controls override it.
        /// </summary>
        public virtual bool Compare(DataSet args, bool subset) {
            return false;
        }

        /// <summary>
        /// In the designer the caller's default comes back and writes are dropped, so settings code
        /// runs without a helper.
        /// </summary>
        public T GetSetting<T>(string itemName, T defaultValue) {
            if (_isInDesignMode) {
                return defaultValue;
            }

            return _helper.GetSetting<T>(itemName, defaultValue);
        }

        public void SetSetting<T>(string itemName, T itemValue) {
            if (!_isInDesignMode) {
                _helper.SetSetting<T>(itemName, itemValue);
            }
        }

        /// <summary>
        /// At design time the key itself is returned, so the designer shows resource names where
        /// text would appear.
        /// </summary>
        public virtual string LocalResource(string resourceName) {
            if (_isInDesignMode) {
                return resourceName;
            }

            return LocalResources[resourceName];
        }

        public virtual T LocalResource<T>(string resourceName, T defaultValue) {
            if (_isInDesignMode) {
                return defaultValue;
            }

            return LocalResources.LocalResource<T>(resourceName, defaultValue);
        }

        public void SetSkin(string skinAssembly) {
            Utilities.DebugTrace("Control: '{0}' requesting skin change to: '{1}'", InstanceId, skinAssembly);
            _helper.SetSkin(skinAssembly);
        }

        public string CurrentSkin {
            get {
                if (_isInDesignMode) {
                    return "";
                }

                return LocalResources.CurrentSkin;
            }
        }

        /// <summary>
        /// List properties return null in the designer rather than an empty collection, so callers
        /// that iterate them need a null check.
        /// </summary>
        public ReadOnlyCollection<string> SkinNameList {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.SkinNameList;
            }
        }

        public void SetCulture(string cultureName) {
            _helper.SetCulture(cultureName);
        }

        /// <summary>
        /// Both cultures are read from static ManagedResources members, not from this instance's
        /// helper, so every control sees the same values.
        /// </summary>
        public CultureInfo CurrentUICulture {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return ManagedResources.CurrentUICulture;
            }
        }

        public CultureInfo CurrentCulture {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return ManagedResources.CurrentCulture;
            }
        }

        public ReadOnlyCollection<CultureInfo> CultureInfoList {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.CultureInfoList;
            }
        }

        public bool LoggingEnabled {
            get {
                if (_isInDesignMode) {
                    return false;
                }

                return _helper.LoggingEnabled;
            }
        }

        public bool LoggingForTypeEnabled(string typeName) {
            if (_isInDesignMode) {
                return false;
            }

            return _helper.LoggingForTypeEnabled(typeName);
        }

        /// <summary>
        /// The logging calls do nothing in the designer; otherwise they pass their arguments to the
        /// helper unchanged.
        /// </summary>
        public void Log(string uniqueInstance, string logFormat, params object[] logArgs) {
            if (_isInDesignMode) {
                return;
            }

            _helper.Log(uniqueInstance, logFormat, logArgs);
        }

        public void LogEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs) {
            if (_isInDesignMode) {
                return;
            }

            _helper.LogEvent(senderInstance, typeName, eventName, eventArgs);
        }

        public void LogMethodPreCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) {
            if (_isInDesignMode) {
                return;
            }

            _helper.LogMethodPreCall(callerInstance, uniqueInstance, typeName, methodName, methodArgs);
        }

        public void LogMethodPostCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) {
            if (_isInDesignMode) {
                return;
            }

            _helper.LogMethodPostCall(callerInstance, uniqueInstance, typeName, methodName, methodArgs);
        }

        public IEnumerable StartupAddinList {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.StartupAddinList;
            }
        }

        /// <summary>
        /// Returns null in the designer; otherwise whatever string the helper returns for the
        /// requested load.
        /// </summary>
        public string LoadAddIn(string addinAssemblyName, string uniqueInstance) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.LoadAddIn(addinAssemblyName, uniqueInstance);
        }

        public bool UnloadAddIn(string uniqueInstance) {
            if (_isInDesignMode) {
                return false;
            }

            return _helper.UnloadAddIn(uniqueInstance);
        }

        public DataSet AllAddInInfo {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.AllAddInInfo;
            }
        }

        public ReadOnlyCollection<string> AllAddInNames {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.AllAddInNames;
            }
        }

        public ReadOnlyCollection<string> AllAddInFullNames {
            get {
                if (_isInDesignMode) {
                    return null;
                }

                return _helper.AllAddInFullNames;
            }
        }

        public ReadOnlyCollection<string> AllInstanceOfAddIn(string addinName) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.AllInstanceOfAddIn(addinName);
        }

        public DataSet AvailableAddIns(string guiVerb) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.AvailableAddIns(guiVerb);
        }

        public void PublishEventsAndMethods(string uniqueInstance, DataSet publicationDescriptions) {
            if (_isInDesignMode) {
                return;
            }

            _helper.PublishEventsAndMethods(uniqueInstance, publicationDescriptions);
        }

        public DataTable GetEventTypeTable(string typeName) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.GetEventTypeTable(typeName);
        }

        public DataTable GetMethodTypeTable(string typeName) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.GetMethodTypeTable(typeName);
        }

        public void ChangeEventSubscriptions(string uniqueInstance, DataTable eventSubscribeTable) {
            if (_isInDesignMode) {
                return;
            }

            _helper.ChangeEventSubscriptions(uniqueInstance, eventSubscribeTable);
        }

        /// <summary>
        /// Each short overload fills in this control's own InstanceId and forwards to the full
        /// overload, which holds the design-mode guard.
        /// </summary>
        public void RegisterEventHandler(string typeName, string eventName, ACVSEventHandler eventHandler) {
            RegisterEventHandler(InstanceId, typeName, eventName, eventHandler);
        }

        public void RegisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.RegisterEventHandler(uniqueInstance, typeName, eventName, eventHandler);
        }

        public void UnregisterEventHandler(string typeName, string eventName, ACVSEventHandler eventHandler) {
            UnregisterEventHandler(InstanceId, typeName, eventName, eventHandler);
        }

        public void UnregisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.UnregisterEventHandler(uniqueInstance, typeName, eventName, eventHandler);
        }

        public void RegisterMethodHandler(string typeName, string methodName, ACVSMethodHandler methodHandler) {
            RegisterMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        public void RegisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.RegisterMethodHandler(uniqueInstance, typeName, methodName, methodHandler);
        }

        public void UnregisterMethodHandler(string typeName, string methodName, ACVSMethodHandler methodHandler) {
            UnregisterMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        public void UnregisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.UnregisterMethodHandler(uniqueInstance, typeName, methodName, methodHandler);
        }

        public void RegisterAsyncMethodHandler(string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) {
            RegisterAsyncMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        public void RegisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.RegisterAsyncMethodHandler(uniqueInstance, typeName, methodName, methodHandler);
        }

        public void UnregisterAsyncMethodHandler(string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) {
            UnregisterAsyncMethodHandler(InstanceId, typeName, methodName, methodHandler);
        }

        public void UnregisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) {
            if (_isInDesignMode) {
                return;
            }

            _helper.UnregisterAsyncMethodHandler(uniqueInstance, typeName, methodName, methodHandler);
        }

        /// <summary>
        /// Raw routing calls with explicit sender and target ids; FireEvent, CallMethod and
        /// CallAsyncMethod below wrap them using this control's InstanceId.
        /// </summary>
        public void MulticastEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs) {
            if (_isInDesignMode) {
                return;
            }

            _helper.MulticastEvent(senderInstance, typeName, eventName, eventArgs);
        }

        public DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) {
            if (_isInDesignMode) {
                return null;
            }

            return _helper.InvokeMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs);
        }

        public bool InvokeAsyncMethod(
                string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs,
                string callbackInstance, string callbackTypeName, string callbackMethod
            ) {
            if (_isInDesignMode) {
                return false;
            }

            return _helper.InvokeAsyncMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs,
                    callbackInstance, callbackTypeName, callbackMethod);
        }

        public bool IsMethodPublished(string typeName, string methodName) {
            return _helper.IsMethodPublished(typeName, methodName);
        }

        public DataSet AllPublishedEvents {
            get { return _helper.AllPublishedEvents; }
        }

        /// <summary>
        /// Published events are held as one DataTable per instance, named by its id; an unknown id
        /// yields null instead of an exception.
        /// </summary>
        public DataTable GetPublishedEvents(string uniqueInstance) {
            var publishedEvents = _helper.AllPublishedEvents;

            if (!publishedEvents.Tables.Contains(uniqueInstance)) {
                return null;
            }

            return publishedEvents.Tables[uniqueInstance];
        }

        public DataSet AllPublishedMethods {
            get { return _helper.AllPublishedMethods; }
        }

        /// <summary>
        /// Same lookup for methods: an id "c1" with no table named "c1" returns null.
        /// </summary>
        public DataTable GetPublishedMethods(string uniqueInstance) {
            var publishedMethods = _helper.AllPublishedMethods;

            if (!publishedMethods.Tables.Contains(uniqueInstance)) {
                return null;
            }

            return publishedMethods.Tables[uniqueInstance];
        }

        public bool GuiExists(string guiType, string guiVerb) {
            return GuiExists(guiType, guiVerb, true);
        }

        /// <summary>
        /// Asks the helper's ServiceProvider whether a GUI of this type and verb exists;
        /// allowDontCare is passed through and is true in the two-argument overload. Before
        /// initialisation it traces and throws ACVSException instead of returning false.
        /// </summary>
        public bool GuiExists(string guiType, string guiVerb, bool allowDontCare) {
            if (!_helper.Initialized) {
                Utilities.ErrorTrace("UserControlBase not properly initialized! derived: {0}", DerivedAssembly.FullName);
                throw new ACVSException("UserControlBase not properly initialized! derived: " + DerivedAssembly.FullName);
            }

            return _helper.ServiceProvider.GuiExists(guiType, guiVerb, allowDontCare);
        }

        /// <summary>
        /// The UI factory methods return null in the designer, and outside it require an
        /// initialised helper, throwing ACVSException otherwise.
        /// </summary>
        public object CreateUIElement(string guiType, string guiVerb, DataSet guiArgs) {
            if (_isInDesignMode) {
                return null;
            }

            if (!_helper.Initialized) {
                Utilities.ErrorTrace("UserControlBase not properly initialized! derived: {0}", DerivedAssembly.FullName);
                throw new ACVSException("UserControlBase not properly initialized! derived: " + DerivedAssembly.FullName);
            }

            return _helper.ServiceProvider.CreateUIElement(guiType, guiVerb, guiArgs);
        }

        public object CreateUIElement(string addinName, string uniqueInstance, string guiVerb, DataSet guiArgs) {
            if (_isInDesignMode) {
                return null;
            }

            if (!_helper.Initialized) {
                Utilities.ErrorTrace("UserControlBase not properly initialized! derived: {0}", DerivedAssembly.FullName);
                throw new ACVSException("UserControlBase not properly initialized! derived: " + DerivedAssembly.FullName);
            }

            return _helper.ServiceProvider.CreateUIElement(addinName, uniqueInstance, guiVerb, guiArgs);
        }

        /// <summary>
        /// Hands an existing element to the service provider under uniqueInstance, with the same
        /// guards as CreateUIElement.
        /// </summary>
        public string ManageUIElement(FrameworkElement theUI, string uniqueInstance, DataSet guiArgs) {
            if (_isInDesignMode) {
                return null;
            }

            if (!_helper.Initialized) {
                Utilities.ErrorTrace("UserControlBase not properly initialized! derived: {0}", DerivedAssembly.FullName);
                throw new ACVSException("UserControlBase not properly initialized! derived: " + DerivedAssembly.FullName);
            }

            return _helper.ServiceProvider.ManageUIElement(theUI, uniqueInstance, guiArgs);
        }

        #region Helper Functions waiting for user controls to override

        /// <summary>
        /// Each read creates a fresh table for InstanceId with two "Host" rows, one per event, each
        /// marked "Add", and registers the matching handlers again. Overrides should start from
        /// base.EventSubscriptions to keep skin and culture handling.
        /// </summary>
        public virtual DataTable EventSubscriptions {
            get {
                var eventSubscriptions = Utilities.CreateSubscribeEventTable(InstanceId);
                eventSubscriptions.Rows.Add(new object[] { "Host", "SkinChanged", "Add" });
                eventSubscriptions.Rows.Add(new object[] { "Host", "CultureChanged", "Add" });
                RegisterEventHandler("Host", "SkinChanged", new ACVSEventHandler(OnHostSkinChanged));
                RegisterEventHandler("Host", "CultureChanged", new ACVSEventHandler(OnHostCultureChanged));
                return eventSubscriptions;
            }
        }

        /// <summary>
        /// Acts as an abstract member: the base traces the derived assembly and type names and then
        /// throws. Initialize calls it, so every derived control must override it without calling
        /// base.
        /// </summary>
        public virtual void PublishEventsAndMethods() {
            Utilities.DebugTrace("DerivedAssembly: {0}", this.DerivedAssembly.GetName().Name);
            Utilities.DebugTrace("DerivedClass   : {0}", this.GetType().Name);

            throw new ACVSException("This is really an abstract method.  Derived class MUST implement it.");
        }

        /// <summary>
        /// Builds an empty publication set named after InstanceId with three tables: "Events" from
        /// the event-publication layout, and "Methods" and "AsyncMethods" sharing the method
        /// layout. Each read returns a new DataSet, so derived code should fill one copy and pass
        /// that on.
        /// </summary>
        public virtual DataSet Publications {
            get {
                // Invariant locale keeps string comparison and formatting inside the tables
                // independent of the current culture.
                var result = new DataSet(InstanceId) {
                    Locale = CultureInfo.InvariantCulture,
                    Tables = {
                        Utilities.CreateEventPublicationTable("Events"),
                        Utilities.CreateMethodPublicationTable("Methods"),
                        Utilities.CreateMethodPublicationTable("AsyncMethods")
                    }
                };

                return result;
            }
        }

        /// <summary>
        /// Does nothing in the designer or before the helper is initialised; otherwise varPairs is
        /// turned into an argument DataSet by Utilities.GenerateArgs and multicast with this
        /// control as sender.
        /// </summary>
        public void FireEvent(string typeName, string eventName, params object[] varPairs) {
            if (_isInDesignMode) {
                return;
            }

            if (!_helper.Initialized) {
                return;
            }

            MulticastEvent(InstanceId, typeName, eventName, Utilities.GenerateArgs(varPairs));
        }

        /// <summary>
        /// Returns null both in the designer and before initialisation, so a null result can come
        /// from either of those cases as well as from the invoked method.
        /// </summary>
        public DataSet CallMethod(string uniqueInstance, string typeName, string methodName, params object[] varPairs) {
            if (_isInDesignMode) {
                return null;
            }

            if (!_helper.Initialized) {
                return null;
            }

            var methodArgs = Utilities.GenerateArgs(varPairs);
            return InvokeMethod(InstanceId, uniqueInstance, typeName, methodName, methodArgs);
        }

        /// <summary>
        /// Callback type and method come first in the parameter list. This control's InstanceId is
        /// used both as caller and as callback instance. False means design mode, no
        /// initialisation, or a false result from the helper.
        /// </summary>
        public bool CallAsyncMethod(
                string callbackType, string callbackMethod, string uniqueInstance, string typeName, string methodName, params object[] varPairs
            ) {
            if (_isInDesignMode) {
                return false;
            }

            if (!_helper.Initialized) {
                return false;
            }

            return
                InvokeAsyncMethod(InstanceId, uniqueInstance, typeName, methodName, Utilities.GenerateArgs(varPairs),
                    InstanceId, callbackType, callbackMethod);
        }

        #endregion
    }
}
