// Stand-in for the LanneDex CrossFire server's Shared library (LanneDex.CrossFire.Common.Shared):
// class/property decoration attributes read by the host's client and type system.
using System;

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>How a class or property may be chosen by users.</summary>
    [Flags]
    public enum UserSelectableParams
    {
        None = 0,
        Creation = 1,
        Pinnable = 2,
        AddOnly = 4,
        Admin = 8,
        Configurable = 16,
        Default = 32,
        DisplayInContext = 64,
        DisplayInDetail = 128,
        Edit = 256,
        ExceptionOnChange = 512,
        Mandatory = 1024,
        Never = 2048,
        NoDisplay = 4096,
        ReadOnly = 8192,
        Standard = 16384,
        View = 32768,
        GeneralEditable = 65536,
        Insert = 131072,
        InsertAndUpdate = 262144,
        DefinedAsChild = 524288,
        LabelToTopToRight = 1048576,
        // members the Galaxy objects (038) name
        Custom = 1048577,
        Writeable = 1048578,
        StandardUserSelectable = 1048579,
        SaveRequired = 1048580,
        NotSelectable = 1048581,
        EditDefault = 1048582,
        ConfigAfterAdd = 1048583,
        UiRetrievableReadOnly = 1048584,
        Required = 1048585,
        ClientOnly = 1048586,
        // members the BelreRen objects (114) name (UserSelectableParams)
        AddModify = 1048600,
        All = 1048601,
        AllowRead = 1048602,
        AllowWrite = 1048603,
        Always = 1048604,
        Copy = 1048605,
        Create = 1048606,
        Dependents = 1048607,
        Display = 1048608,
        Duplicate = 1048609,
        Hidden = 1048610,
        NewAndEdit = 1048611,
        NewOrDuplicate = 1048612,
        NonEditableInUpdateMode = 1048613,
        Query = 1048614,
        QuickSearch = 1048615,
        Unique = 1048616,
        UserSelectChecked = 1048617,
        UserSelectDefaultChecked = 1048618,
        WhenBrowsing = 1048619,
        WhenDesigning = 1048620,
        // members the OTIS parts (113, 072, 117) name
        IsSelectable = 1048587,
        New = 1048588,
        Optional = 1048589,
        Readable = 1048590,
        ShowInAddPanel = 1048591,
        ShowInEditPanel = 1048592,
        SystemEditable = 1048593,
        UserSelectable = 1048594,
        // members the Veldadex parts (112) name
        AllowInsert = 1048621,
        AllowUpdate = 1048622,
        AlwaysSelectable = 1048623,
        CreateAndClone = 1048624,
        CreateOnly = 1048625,
        Editable = 1048626,
        IgnoredInEditable = 1048627,
        IgnoredInNewObjectMode = 1048628,
        Indexed = 1048629,
        KeepAlive = 1048630,
        NeverUserSelectable = 1048631,
        NotRequired = 1048632,
        Partition = 1048633,
        Primary = 1048634,
        QuickSearchAndResult = 1048635,
        ResultOnly = 1048636,
        Secondary = 1048637,
        SessionVariable = 1048638,
        Unselectable = 1048639,
        Viewable = 1048640,
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class UserSelectableAttribute : Attribute
    {
        public UserSelectableAttribute() { }
        public UserSelectableAttribute(UserSelectableParams options) { Options = options; }
        public UserSelectableParams UserSelectableParam { get { return Options; } }
        public UserSelectableAttribute(UserSelectableParams[] options) { foreach (var o in options) Options |= o; }
        public UserSelectableParams Options { get; private set; }
        // named form the BelreRen objects (114) use
        public UserSelectableParams SelectableBy { get { return Options; } set { Options = value; } }
    }

    /// <summary>The resource name of a class's description.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClassDescriptionAttribute : Attribute
    {
        public ClassDescriptionAttribute(Type type, string resourceName) { Type = type; ResourceName = resourceName; }
        public Type Type { get; private set; }
        public string ResourceName { get; private set; }
    }

    /// <summary>The resource name of a property's tool tip.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ToolTipTextAttribute : Attribute
    {
        public ToolTipTextAttribute(Type type, string resourceName) { Type = type; ResourceName = resourceName; }
        public Type Type { get; private set; }
        public string ResourceName { get; private set; }
    }

    /// <summary>Which client control edits a property.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UserInterfacePropertyAttribute : Attribute
    {
        public string ControlType { get; set; }
        public bool QuickSearch { get; set; }
    }

    /// <summary>Objects stored as the named base type are read back as this type.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ForceUpcastFromBaseTypeAttribute : Attribute
    {
        public string BaseTypeToUpcast { get; set; }
    }
}
