/*
 * Returns the caller as "Type.Method", for example "EventServerObject.Initialize", or an empty
 * string when no method is found.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>Names the calling method, for debug-output categories.</summary>
    public static class DebugInfo
    {
        /// <summary>
        /// Without inlining, this method keeps its own stack frame, so frame 1 is its caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCurrentMethod()
        {
            var method = new StackFrame(1).GetMethod();
            return method == null ? string.Empty : method.DeclaringType?.Name + "." + method.Name;
        }
    }
}
