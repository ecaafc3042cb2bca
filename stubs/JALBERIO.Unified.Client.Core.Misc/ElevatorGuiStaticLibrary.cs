// Stand-in for the JALBERIO client library's GuiStaticLibrary members the Veldadex/TK elevator add-ins
// (054, 089, ...) call: the children of a lite as a collection.
using System.Collections.ObjectModel;
using TORLEVO.Enterprise.Client.Core.Misc;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>The lite's child lites (its Container) as a collection.</summary>
        public static Collection<TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase> ToCollection(LiteContainer container)
        {
            return container == null ? new Collection<TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase>() : container.ToCollection();
        }

        /// <summary>The lite over the first stored object of the data-service type matching the where-clause, or null (020).</summary>
        public static TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase GetCoreDSO(string dsoTypeFullName, string whereClause, object[] arguments, bool flag)
        {
            var found = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(dsoTypeFullName, whereClause, arguments, flag)
                as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
            return found == null ? null : TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(found) as TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase;
        }

        /// <summary>Runs the action on each item (020).</summary>
        public static void ForEach<T>(System.Collections.Generic.IEnumerable<T> items, System.Action<T> action)
        {
            foreach (T item in items) { action(item); }
        }
    }
}
