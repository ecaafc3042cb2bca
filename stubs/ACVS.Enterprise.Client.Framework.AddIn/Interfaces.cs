// Stand-in for TORLEVO.Enterprise.Client.Framework.Interfaces (and .Contracts/.AddInView): the
// services an add-in offers its UI pieces, the UI-piece and ribbon contracts, the host, and the
// name/value argument helpers (class Utilities).
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Input;

namespace TORLEVO.Enterprise.Client.Framework.Interfaces
{
    public delegate DataSet ACVSMethodHandler(DataSet methodArgs);

    /// <summary>Services an add-in offers the UI pieces it manages.</summary>
    public interface IAppServices
    {
        object CreateUIElement(string guiType, string guiVerb, DataSet guiArgs);
        DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
        bool UnloadAddIn(string uniqueInstance);
    }

    /// <summary>A UI piece the add-in initialises, starts and shuts down.</summary>
    public interface ISystemClient
    {
        void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs);
        void Startup();
        void Shutdown();
    }

    /// <summary>A ribbon section (and its command bindings) an add-in hands to the host's ribbon.</summary>
    public interface IRibbonAddin
    {
        DependencyObject RibbonElement { get; set; }
        List<CommandBinding> bindings { get; set; }
    }
}

namespace TORLEVO.Enterprise.Client.Framework.Contracts
{
    /// <summary>The host that routes method calls between add-ins.</summary>
    public interface IHost
    {
        DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs);
    }
}

namespace TORLEVO.Enterprise.Client.Framework.AddInView
{
    using TORLEVO.Enterprise.Client.Framework.Contracts;

    /// <summary>The add-in as the host sees it.</summary>
    public interface IAddIn
    {
        void Initialize(IHost hostSystem, string uniqueInstance, DataSet initArgs);
        void Startup();
        void Shutdown();
        DataSet MethodHandler(string typeName, string methodName, DataSet methodArgs);
    }
}
