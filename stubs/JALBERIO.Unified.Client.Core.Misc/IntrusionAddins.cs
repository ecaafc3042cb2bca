// Stand-in for members of the JALBERIO client's GuiStaticLibrary that the Galaxy and ITV2 intrusion
// add-ins (030 110 127 128 129) call, and the client lites (system variable, time zone) they name.
using System.Windows;

namespace JALBERIO.Unified.Client.Core.Misc
{
    public static partial class GuiStaticLibrary
    {
        /// <summary>An OK message box with a caption.</summary>
        public static MessageBoxResult DisplayMessageBox(string message, string caption)
        {
            return DisplayMessageBox(message, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }
    }
}

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>The client's lite record of a system variable (LanneDex.NextGen's CCureSystemVariables):
    /// its category and boolean value, read from the wrapped object.</summary>
    public class CCureSystemVariablesLite : TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase
    {
        private const string DsoTypeName = "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables";

        public CCureSystemVariablesLite() : base(DsoTypeName) { }
        public CCureSystemVariablesLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject) : base(dataObject, DsoTypeName) { }

        public string Category { get { return _dataObject["Category"] as string; } }
        public bool BoolValue { get { object v = _dataObject["BoolValue"]; return v != null && System.Convert.ToBoolean(v); } }
    }
}

namespace JALBERIO.Unified.Client.Framework
{
    /// <summary>The operator's permissions as the client checks them before offering a verb
    /// (here: no permission store, so every check answers the caller's default).</summary>
    public static class Authorization
    {
        public static bool GetVerbAuthorization(JALBERIO.Unified.Client.Core.Misc.AddInVerb verb, bool defaultValue) { return defaultValue; }
    }
}

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>The client's lite record of a time zone (the host's CoreTimeZone), as an object picker lists it.</summary>
    public class TimeZoneLite : TORLEVO.Enterprise.Client.Core.Misc.DsoLiteBase
    {
        private const string DsoTypeName = "LanneDex.CrossFire.Common.DataServiceLayer.CoreTimeZone";

        public TimeZoneLite() : base(DsoTypeName) { }
        public TimeZoneLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject) : base(dataObject, DsoTypeName) { }
    }
}
