// Stand-in for the JALBERIO client's GuiStaticLibrary lookups the Telmerio lite objects and add-ins
// (096, 034, 042, 045, 092-095) make beyond the DSC ones: the data-service type a lite class stands for
// (by type), an object's name by GUID, the first matching object as a lite, message boxes, and the
// client's shared settings (SharedData: the proxy option of its data-service queries) and the group lite
// the selectors list (GroupLite). Lookups answer
// from the TORLEVO stand-in's lite mapping and the in-memory data service.
using System;
using System.Linq;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>The data-service type full name the lite class stands for.</summary>
        public static string GetDsoTypeFromClientType(Type clientType)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(clientType);
        }

        /// <summary>The host shows a message box; the stand-in traces the message and answers OK.</summary>
        public static System.Windows.MessageBoxResult DisplayMessageBox(string message, string caption, System.Windows.MessageBoxButton button)
        {
            System.Diagnostics.Trace.WriteLine(caption + ": " + message);
            return System.Windows.MessageBoxResult.OK;
        }

        /// <summary>The lite (of the given lite class) over the first stored object of its type matching the where-clause, or null.</summary>
        public static object GetCoreDSO(Type liteType, string whereClause, object[] arguments, bool flag)
        {
            var found = ClientServerConnection.Instance.FindCoreDSO(GetDsoTypeFromClientType(liteType), whereClause, arguments, flag) as CoreDSO;
            return found == null ? null : Activator.CreateInstance(liteType, found);
        }

        /// <summary>The data-service values behind an edited object: a lite's CoreDSO, or the CoreDSO itself.</summary>
        public static CoreDSO GetDataObject(object dataObject)
        {
            return TORLEVO.Enterprise.Client.Framework.Utilities.CoreExtensions.GetDataObject(dataObject);
        }

        /// <summary>Asks the host's layout manager to show the object's edit screen.</summary>
        public static bool DisplayEditor(JALBERIO.Unified.Client.Framework.Contracts.IHost host, CoreDSO dataObject, System.Data.DataSet args = null)
        {
            if (host == null || dataObject == null) { return false; }
            System.Data.DataSet displayArgs = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("Type", GetClientTypeFromDsoType(dataObject.TypeFullName), "Verb", "Edit", "DataObject", dataObject);
            return host.InvokeMethod("*", "*", "LayoutManager", "DisplayContent", displayArgs) != null;
        }

        /// <summary>The name of the stored object of the type with this GUID (empty when none).</summary>
        public static string GetNameOfObject(string dsoTypeFullName, Guid guid)
        {
            var found = ClientServerConnection.Instance.FindCollection(new CollectionCriteria(dsoTypeFullName, "GUID = ?", guid)) as DataServiceCollection;
            DataServiceObject dso = found == null ? null : found.FirstOrDefault();
            return dso == null ? string.Empty : dso.Name;
        }
    }
}

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>Settings the client shares with its add-ins.</summary>
    public static class SharedData
    {
        /// <summary>How the add-ins' data-service queries are answered.</summary>
        public static RemoteProxyOption ProxyOption { get; set; } = RemoteProxyOption.Default;
    }
}

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>A group of objects (e.g. a personnel group), as the unified client's selectors list it.</summary>
    public class GroupLite : TORLEVO.Enterprise.Client.Core.Misc.GroupLite
    {
        public GroupLite() { }
        public GroupLite(CoreDSO dataObject) : base(dataObject) { }
    }
}
