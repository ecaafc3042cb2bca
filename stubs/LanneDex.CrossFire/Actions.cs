// Stand-in for the LanneDex CrossFire server's action framework (LanneDex.CrossFire.Common.Actions and
// LanneDex.CrossFire.Common.Interfaces): the SetProperty action our commands derive from.
using System;

namespace LanneDex.CrossFire.Common.Actions
{
    /// <summary>An action that sets one property to a value on objects of a configuration type.</summary>
    [Serializable]
    public class SetProperty
    {
        public string Property { get; set; }
        public object Value { get; set; }
        public string ConfigurationType { get; set; }
        /// <summary>Full name of the object type the action targets.</summary>
        public string TargetType { get; set; }
    }
}

namespace LanneDex.CrossFire.Common.Interfaces
{
    /// <summary>An action that can appear in a cause list (event actions).</summary>
    public interface ICauseListAction { }
}

namespace LanneDex.CrossFire.Common.Actions
{
    /// <summary>Which actions a triggers control offers.</summary>
    [Flags]
    public enum ActionFilterTypes { AllActions = 1, AllTypes = 2, All = 3 }
}
