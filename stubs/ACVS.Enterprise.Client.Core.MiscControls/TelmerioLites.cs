// Stand-in for the lite members the Telmerio lite objects and add-ins (096, 034, 045, 094) name beyond
// the DSC and Galaxy ones: on every lite (TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase) the wrapped
// object's id and values (GetDso) and a one-argument MarkForDeletion; device lites are disposable
// (TORLEVO.Enterprise.Client.Core.Objects.CoreDeviceLite; nothing is held here).
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Client.Core.Misc
{
    public abstract partial class DsoLiteBase
    {
        /// <summary>The wrapped object's id (0 while unsaved).</summary>
        public int ObjectID { get { return _dataObject.ObjectID; } }

        /// <summary>The wrapped object's values (as GetCoreDso).</summary>
        public CoreDSO GetDso()
        {
            return GetCoreDso();
        }

        /// <summary>Marks the lite (alone) for deletion, or clears the mark.</summary>
        public void MarkForDeletion(bool markForDeletion)
        {
            MarkForDeletion(markForDeletion, false);
        }
    }
}

namespace TORLEVO.Enterprise.Client.Core.Objects
{
    public abstract partial class CoreDeviceLite : System.IDisposable
    {
        /// <summary>Releases the lite (the stand-in holds nothing).</summary>
        public void Dispose() { }
    }
}
