// Stand-in for JALBERIO.Unified.Client.Framework.Contracts: the host an add-in talks to (IHost)
// and the add-in side the host calls (IAddIn).
using System.Data;
using System.Windows;

namespace JALBERIO.Unified.Client.Framework.Contracts
{
    /// <summary>The host ("Common Viewing System") that routes events and method calls between add-ins.</summary>
    public interface IHost
    {
        DataSet HostInfo { get; }
        DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
        void MulticastEvent(string senderInstance, string typeName, string eventName, DataSet eventArgs);
        bool InvokeAsyncMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs,
            string callbackInstance, string callbackTypeName, string callbackMethod);
        bool DoesMethodExist(string typeName, string methodName);
        DataSet AllPublishedEvents { get; }
        DataSet AllPublishedMethods { get; }
    }

    /// <summary>What the host calls on a loaded add-in.</summary>
    public interface IAddIn
    {
        void Initialize(IHost hostSystemDirector, string uniqueInstance, DataSet initArgs);
        void Startup();
        void Shutdown();
        FrameworkElement GetUI(string guiVerb, DataSet guiArgs);
        DataSet MethodHandler(string typeName, string methodName, DataSet methodArgs);
        void EventHandler(string typeName, string eventName, DataSet eventArgs);
    }
}
