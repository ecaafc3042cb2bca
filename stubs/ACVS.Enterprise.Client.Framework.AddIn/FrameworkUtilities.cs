// Stand-in for TORLEVO.Enterprise.Client.Framework.Utilities: the ClientDisplay attribute lite
// objects carry for dynamic views, and extension helpers on argument sets and exceptions.
using System;
using System.Data;
using System.Diagnostics;

namespace TORLEVO.Enterprise.Client.Framework.Utilities
{
    public enum ColumnSortOrder
    {
        None,
        SortedAscending,
        SortedDescending,
        // the name the TK lite objects (107) use
        Ascending = SortedAscending,
        ASC = SortedAscending
    }

    /// <summary>How a lite class or property is shown in dynamic views and maps.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ClientDisplayAttribute : Attribute
    {
        public bool DisplayInDynamicView { get; set; }
        public bool DisplayInDefaultDynamicView { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowInMaps { get; set; }
        public bool UserSelectable { get; set; }
        public int DefaultDynamicViewDisplayIndex { get; set; }
        public ColumnSortOrder ColumnSortOrder { get; set; }
        public int ColumnSortOrderIndex { get; set; }
        // named by the TK lite objects (107)
        public bool SupportClassFoldersInDeviceList { get; set; }
        public bool DisplayAsFilterInHealthDashboard { get; set; }
        public bool EnableHealthMonitoring { get; set; }
        public bool EnableAlertConfiguration { get; set; }
        public bool ExcludeFromDeviceList { get; set; }
        public bool AllowAssociations { get; set; }
        public bool GroupObjectsforAssociationView { get; set; }
        public bool ExcludeFromObjectSelector { get; set; }
        public bool DisplayAsFilterInDeviceList { get; set; }
    }

    public static class FrameworkExtensions
    {
        /// <summary>The named value of an argument set (see Interfaces.Utilities.GetArgValue).</summary>
        public static T GetArgValue<T>(this DataSet args, string name, T defaultValue)
        {
            return TORLEVO.Enterprise.Client.Framework.Interfaces.Utilities.GetArgValue(args, name, defaultValue);
        }

        /// <summary>The host traces the exception; so does the stand-in.</summary>
        public static void ExceptionTrace(this Exception exception)
        {
            if (exception != null) { Trace.WriteLine("Exception: " + exception); }
        }
    }
}
