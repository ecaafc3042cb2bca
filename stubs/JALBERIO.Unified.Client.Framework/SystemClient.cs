// Stand-in for JALBERIO.Unified.Client.Framework.AddInView.SystemClient: the helper behind each
// screen (029's UserControlBase). It keeps the screen's instance id, arguments and resources and
// forwards every service call to the IAppServices (the owning add-in) given at Initialize.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Reflection;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace JALBERIO.Unified.Client.Framework.AddInView
{
    public class SystemClient
    {
        private readonly Assembly _assembly;

        public SystemClient(Assembly derivedAssembly, object owner)
        {
            _assembly = derivedAssembly;
            Owner = owner;
            LocalResources = new ManagedResources(derivedAssembly);
        }

        public object Owner { get; private set; }
        public bool Initialized { get; private set; }
        public string InstanceId { get; private set; }
        public DataSet OptionalArgs { get; private set; }
        public IAppServices ServiceProvider { get; private set; }
        public ManagedResources LocalResources { get; private set; }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            ServiceProvider = appServices;
            InstanceId = uniqueInstance;
            OptionalArgs = optionalArgs;
            Initialized = appServices != null;
        }

        public void Startup() { }

        public void Shutdown() { Initialized = false; }

        public void OnHostSkinChanged(DataSet eventArgs) { }

        public void OnHostCultureChanged(DataSet eventArgs)
        {
            LocalResources.LoadCulture(Utilities.GetArgValue(eventArgs, "CultureName", string.Empty));
        }

        public T GetSetting<T>(string itemName, T defaultValue) { return Initialized ? ServiceProvider.GetSetting(itemName, defaultValue) : defaultValue; }
        public void SetSetting<T>(string itemName, T itemValue) { if (Initialized) ServiceProvider.SetSetting(itemName, itemValue); }
        public void SetSkin(string skinAssembly) { if (Initialized) ServiceProvider.SetSkin(skinAssembly); }
        public ReadOnlyCollection<string> SkinNameList { get { return LocalResources.SkinNameList; } }
        public void SetCulture(string cultureName) { if (Initialized) ServiceProvider.SetCulture(cultureName); }
        public ReadOnlyCollection<CultureInfo> CultureInfoList { get { return ManagedResources.CultureInfoList; } }
        public bool LoggingEnabled { get { return Initialized && ServiceProvider.LoggingEnabled; } }
        public bool LoggingForTypeEnabled(string typeName) { return Initialized && ServiceProvider.LoggingForTypeEnabled(typeName); }
        public void Log(string uniqueInstance, string logFormat, params object[] logArgs) { if (Initialized) ServiceProvider.Log(uniqueInstance, logFormat, logArgs); }
        public void LogEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs) { if (Initialized) ServiceProvider.LogEvent(senderInstance, typeName, eventName, eventArgs); }
        public void LogMethodPreCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) { if (Initialized) ServiceProvider.LogMethodPreCall(callerInstance, uniqueInstance, typeName, methodName, methodArgs); }
        public void LogMethodPostCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) { if (Initialized) ServiceProvider.LogMethodPostCall(callerInstance, uniqueInstance, typeName, methodName, methodArgs); }
        public IEnumerable StartupAddinList { get { return Initialized ? ServiceProvider.StartupAddinList : null; } }
        public string LoadAddIn(string addinAssemblyName, string uniqueInstance) { return Initialized ? ServiceProvider.LoadAddIn(addinAssemblyName, uniqueInstance) : string.Empty; }
        public bool UnloadAddIn(string uniqueInstance) { return Initialized && ServiceProvider.UnloadAddIn(uniqueInstance); }
        public DataSet AllAddInInfo { get { return Initialized ? ServiceProvider.AllAddInInfo : null; } }
        public ReadOnlyCollection<string> AllAddInNames { get { return Initialized ? ServiceProvider.AllAddInNames : new List<string>().AsReadOnly(); } }
        public ReadOnlyCollection<string> AllAddInFullNames { get { return Initialized ? ServiceProvider.AllAddInFullNames : new List<string>().AsReadOnly(); } }
        public ReadOnlyCollection<string> AllInstanceOfAddIn(string addinName) { return Initialized ? ServiceProvider.AllInstanceOfAddIn(addinName) : new List<string>().AsReadOnly(); }
        public DataSet AvailableAddIns(string guiVerb) { return Initialized ? ServiceProvider.AvailableAddIns(guiVerb) : null; }
        public void PublishEventsAndMethods(string uniqueInstance, DataSet publicationDescriptions) { if (Initialized) ServiceProvider.PublishEventsAndMethods(uniqueInstance, publicationDescriptions); }
        public DataTable GetEventTypeTable(string typeName) { return Initialized ? ServiceProvider.GetEventTypeTable(typeName) : null; }
        public DataTable GetMethodTypeTable(string typeName) { return Initialized ? ServiceProvider.GetMethodTypeTable(typeName) : null; }
        public void ChangeEventSubscriptions(string uniqueInstance, DataTable eventSubscribeTable) { if (Initialized) ServiceProvider.ChangeEventSubscriptions(uniqueInstance, eventSubscribeTable); }
        public void RegisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler) { if (Initialized) ServiceProvider.RegisterEventHandler(uniqueInstance, typeName, eventName, eventHandler); }
        public void UnregisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler) { if (Initialized) ServiceProvider.UnregisterEventHandler(uniqueInstance, typeName, eventName, eventHandler); }
        public void RegisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler) { if (Initialized) ServiceProvider.RegisterMethodHandler(uniqueInstance, typeName, methodName, methodHandler); }
        public void UnregisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler) { if (Initialized) ServiceProvider.UnregisterMethodHandler(uniqueInstance, typeName, methodName, methodHandler); }
        public void RegisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) { if (Initialized) ServiceProvider.RegisterAsyncMethodHandler(uniqueInstance, typeName, methodName, methodHandler); }
        public void UnregisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler) { if (Initialized) ServiceProvider.UnregisterAsyncMethodHandler(uniqueInstance, typeName, methodName, methodHandler); }
        public void MulticastEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs) { if (Initialized) ServiceProvider.MulticastEvent(senderInstance, typeName, eventName, eventArgs); }
        public DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs) { return Initialized ? ServiceProvider.InvokeMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs) : null; }
        public bool InvokeAsyncMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs,
            string callbackInstance, string callbackTypeName, string callbackMethod)
        {
            return Initialized && ServiceProvider.InvokeAsyncMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs, callbackInstance, callbackTypeName, callbackMethod);
        }
        public bool IsMethodPublished(string typeName, string methodName) { return Initialized && ServiceProvider.IsMethodPublished(typeName, methodName); }
        public DataSet AllPublishedEvents { get { return Initialized ? ServiceProvider.AllPublishedEvents : new DataSet(); } }
        public DataSet AllPublishedMethods { get { return Initialized ? ServiceProvider.AllPublishedMethods : new DataSet(); } }
    }
}
