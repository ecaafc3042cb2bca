// Stands in for LanneDex.CrossFire host types that the BelreRen/TK ("ElleTia") parts (064, 074, 085, 114) name.
namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Stands in for the typed data-service collection (objects of one type).</summary>
    public class DataServiceCollection<T> : DataServiceCollection where T : DataServiceObject
    {
    }
}

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>Stands in for the client's generated-UI control names (UserInterfaceProperty.ControlType).</summary>
    public static class XFUIGenerator
    {
        public const string TextBox = "TextBox";
        public const string CheckBox = "CheckBox";
        public const string SelectionControl = "SelectionControl";
    }
}
