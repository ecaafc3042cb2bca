// Stand-in for the JALBERIO client core's object extensions (JALBERIO.Unified.Client.Core.Objects) the ITV2 actions
// add-in (123) calls: the data-service values behind a lite or a CoreDSO.
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>The lite over the stored object of that data-service type with that GUID, or null.</summary>
        public static object GetCoreDSO(string dsoTypeFullName, Guid guid)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetCoreDSO(dsoTypeFullName, guid);
        }
    }
}

namespace JALBERIO.Unified.Client.Core.Objects
{
    public static class ObjectExtensions
    {
        /// <summary>The data-service values behind an object: a lite's CoreDSO, or the CoreDSO itself.</summary>
        public static CoreDSO GetDataObject(this object dataObject)
        {
            return TORLEVO.Enterprise.Client.Framework.Utilities.CoreExtensions.GetDataObject(dataObject);
        }

        /// <summary>Same as GetDataObject, under the name the device picker uses for a found device.</summary>
        public static CoreDSO GetDso(this object dataObject)
        {
            return TORLEVO.Enterprise.Client.Framework.Utilities.CoreExtensions.GetDataObject(dataObject);
        }
    }
}
