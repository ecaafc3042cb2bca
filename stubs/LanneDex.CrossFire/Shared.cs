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
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = true)]
    public class UserSelectableAttribute : Attribute
    {
        public UserSelectableAttribute() { }
        public UserSelectableAttribute(UserSelectableParams options) { Options = options; }
        public UserSelectableParams UserSelectableParam { get { return Options; } }
        public UserSelectableAttribute(UserSelectableParams[] options) { foreach (var o in options) Options |= o; }
        public UserSelectableParams Options { get; private set; }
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
