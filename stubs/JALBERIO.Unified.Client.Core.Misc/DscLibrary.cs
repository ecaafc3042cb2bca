// Stand-in for the JALBERIO client's GuiStaticLibrary lookups the DSC lite objects (135) make: the
// data-service type a lite class stands for (by the lite's full name) and an object's name by id.
// Both answer from the TORLEVO stand-in's lite mapping and the in-memory data service.
using System;
using System.Linq;
using System.Reflection;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>The data-service type full name the lite class (given by full name) stands for; null when no such lite is loaded.</summary>
        public static string GetDsoTypeFromClientType(string clientTypeFullName)
        {
            Type liteType = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => { try { return a.GetType(clientTypeFullName, false); } catch (Exception) { return null; } })
                .FirstOrDefault(t => t != null);
            return liteType == null ? null : TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(liteType);
        }

        /// <summary>The name of the stored object of the type with this id (empty when none).</summary>
        public static string GetNameOfObject(string dsoTypeFullName, int objectId)
        {
            return TORLEVO.Enterprise.Client.Core.Misc.GuiStaticLibrary.GetNameOfObject(dsoTypeFullName, objectId);
        }
    }
}
