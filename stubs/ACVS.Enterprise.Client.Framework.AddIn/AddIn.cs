// Stand-in for TORLEVO.Enterprise.Client.Framework.AddIn: the add-in base (publication, method
// dispatch, calls to the host) and the screen base. Plain: a dispatch map and calls forwarded to
// the host given at Initialize.
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using System.Xml.XPath;
using TORLEVO.Enterprise.Client.Framework.AddInView;
using TORLEVO.Enterprise.Client.Framework.Contracts;
using TORLEVO.Enterprise.Client.Framework.Interfaces;

namespace TORLEVO.Enterprise.Client.Framework.AddIn
{
    public abstract class AddInBase : IAddIn
    {
        private readonly Dictionary<string, ACVSMethodHandler> _methods = new Dictionary<string, ACVSMethodHandler>();

        protected IHost HostSystem { get; private set; }

        public string InstanceId { get; private set; }

        public virtual void Initialize(IHost hostSystem, string uniqueInstance, DataSet initArgs)
        {
            HostSystem = hostSystem;
            InstanceId = uniqueInstance;
            PublishEventsAndMethods();
        }

        public virtual void Startup() { }

        public virtual void Shutdown() { }

        public virtual void PublishEventsAndMethods() { }

        /// <summary>Sends the publication to the host.</summary>
        public void PublishEventsAndMethods(string uniqueInstance, DataSet publicationDescriptions)
        {
            InvokeMethod(uniqueInstance, "*", "Host", "PublishEventsAndMethods", publicationDescriptions);
        }

        public void RegisterMethodHandler(string typeName, string methodName, ACVSMethodHandler methodHandler)
        {
            _methods[typeName + "_" + methodName] = methodHandler;
        }

        /// <summary>Called by the host: runs the handler registered for the type and method, or returns null.</summary>
        public DataSet MethodHandler(string typeName, string methodName, DataSet methodArgs)
        {
            ACVSMethodHandler handler;
            return _methods.TryGetValue(typeName + "_" + methodName, out handler) ? handler(methodArgs) : null;
        }

        public DataSet InvokeMethod(string callerInstance, string uniqueInstance, string typeName, string methodName, DataSet methodArgs)
        {
            return HostSystem == null ? null : HostSystem.InvokeMethod(callerInstance, uniqueInstance, typeName, methodName, methodArgs);
        }

        /// <summary>Rows Type/Verb/Assembly/Class naming the UI class for a lite type and verb.</summary>
        public virtual DataSet UITypeNames
        {
            get
            {
                DataSet uiTypes = Interfaces.Utilities.GenerateArgs();
                DataTable table = uiTypes.Tables[Interfaces.Utilities.ArgsTableName];
                table.Columns.Add("Type", typeof(object));
                table.Columns.Add("Verb", typeof(object));
                table.Columns.Add("Assembly", typeof(object));
                table.Columns.Add("Class", typeof(object));
                return uiTypes;
            }
        }

        public virtual DataSet AddInInfo { get { return new DataSet("AddInInfo"); } }
    }

    /// <summary>Base of the add-ins' screens.</summary>
    public class UserControlBase : UserControl, ISystemClient
    {
        protected IAppServices ServiceProvider { get; private set; }

        public string InstanceId { get; private set; }

        public virtual void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            ServiceProvider = appServices;
            InstanceId = uniqueInstance;
            PublishEventsAndMethods();
        }

        public virtual void Startup() { }

        public virtual void Shutdown() { }

        public virtual void PublishEventsAndMethods() { }

        public virtual bool Compare(DataSet args, bool subset) { return false; }

        public virtual IXPathNavigable Serialize(IXPathNavigable doc) { return null; }
    }
}
