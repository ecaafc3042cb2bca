// Stand-in for JALBERIO.Unified.Client.Framework.Interfaces: the services an add-in offers its
// screens (IAppServices), the screen-side contracts (ISystemClient, IUserControlBase) and the
// handler delegates the host dispatches to.
using System.Collections;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;

namespace JALBERIO.Unified.Client.Framework.Interfaces
{
    public delegate void ACVSEventHandler(DataSet eventArgs);
    public delegate DataSet ACVSMethodHandler(DataSet methodArgs);
    public delegate bool ACVSAsyncMethodHandler(DataSet methodArgs, string callbackInstance, string callbackType, string callbackMethod);

    /// <summary>Services an add-in (or a screen on its behalf) offers to the screens it manages.</summary>
    public interface IAppServices
    {
        T GetSetting<T>(string itemName, T defaultValue);
        void SetSetting<T>(string itemName, T itemValue);
        string LocalResource(string resourceName);
        T LocalResource<T>(string resourceName, T defaultValue);
        void SetSkin(string skinAssembly);
        string CurrentSkin { get; }
        ReadOnlyCollection<string> SkinNameList { get; }
        void SetCulture(string cultureName);
        CultureInfo CurrentUICulture { get; }
        CultureInfo CurrentCulture { get; }
        ReadOnlyCollection<CultureInfo> CultureInfoList { get; }
        bool LoggingEnabled { get; }
        bool LoggingForTypeEnabled(string typeName);
        void Log(string uniqueInstance, string logFormat, params object[] logArgs);
        void LogEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs);
        void LogMethodPreCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
        void LogMethodPostCall(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
        IEnumerable StartupAddinList { get; }
        string LoadAddIn(string addinAssemblyName, string uniqueInstance);
        bool UnloadAddIn(string uniqueInstance);
        DataSet AllAddInInfo { get; }
        ReadOnlyCollection<string> AllAddInNames { get; }
        ReadOnlyCollection<string> AllAddInFullNames { get; }
        ReadOnlyCollection<string> AllInstanceOfAddIn(string addinName);
        DataSet AvailableAddIns(string guiVerb);
        void PublishEventsAndMethods(string uniqueInstance, DataSet publicationDescriptions);
        DataTable GetEventTypeTable(string typeName);
        DataTable GetMethodTypeTable(string typeName);
        void ChangeEventSubscriptions(string uniqueInstance, DataTable eventSubscribeTable);
        void RegisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler);
        void UnregisterEventHandler(string uniqueInstance, string typeName, string eventName, ACVSEventHandler eventHandler);
        void RegisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler);
        void UnregisterMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSMethodHandler methodHandler);
        void RegisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler);
        void UnregisterAsyncMethodHandler(string uniqueInstance, string typeName, string methodName, ACVSAsyncMethodHandler methodHandler);
        void MulticastEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs);
        DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
        bool InvokeAsyncMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs,
            string callbackInstance, string callbackTypeName, string callbackMethod);
        bool IsMethodPublished(string typeName, string methodName);
        DataSet AllPublishedEvents { get; }
        DataSet AllPublishedMethods { get; }
        bool GuiExists(string guiType, string guiVerb, bool allowDontCare);
        object CreateUIElement(string guiType, string guiVerb, DataSet guiArgs);
        object CreateUIElement(string addinName, string uniqueInstance, string guiVerb, DataSet guiArgs);
        string ManageUIElement(FrameworkElement theUI, string uniqueInstance, DataSet guiArgs);
    }

    /// <summary>A UI piece the add-in initialises, starts and shuts down.</summary>
    public interface ISystemClient
    {
        void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs);
        void Startup();
        void Shutdown();
    }

    /// <summary>A managed screen: sends its event subscriptions and follows skin/culture changes.</summary>
    public interface IUserControlBase
    {
        DataTable EventSubscriptions { get; }
        void OnHostSkinChanged(DataSet eventArgs);
        void OnHostCultureChanged(DataSet eventArgs);
    }
}
