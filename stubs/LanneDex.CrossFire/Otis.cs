// Stand-in for LanneDex CrossFire host types first needed by the OTIS elevator parts (113, 117, 072):
// the system-variables object (LanneDex.CrossFire.Common.Objects).
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>Stored system variables (a property bag of the in-memory data service).</summary>
    [DataContract]
    [Serializable]
    public class SystemVariables : DataServiceObject { }
}

namespace LanneDex.CrossFire.Common.Shared
{
    /// <summary>The host's trace helpers (first named by the OTIS objects 113; every caller imports this namespace).</summary>
    public static class Utilities
    {
        /// <summary>Writes a formatted trace line when the switch lets the level through.</summary>
        public static void XFFormattedTrace(System.Diagnostics.TraceSwitch traceSwitch, System.Diagnostics.TraceLevel level, string format, params object[] args)
        {
            if (traceSwitch == null || traceSwitch.Level >= level)
                System.Diagnostics.Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(System.Globalization.CultureInfo.InvariantCulture, format, args));
        }
    }
}

namespace LanneDex.CrossFire.Server.EventServer
{
    /// <summary>Names the object type an event-server strategy handles (first named by 013).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ObjectStrategyAttribute : Attribute
    {
        public ObjectStrategyAttribute(Type objectType) { ObjectType = objectType; }
        public Type ObjectType { get; private set; }
    }

    /// <summary>How the event server treats an object type as an action target (first named by 013).</summary>
    public interface IActionTargetStrategyHandler
    {
        bool CanDirectExecute(LanneDex.CrossFire.Common.Core.ObjectKey objKey);
        bool ManageCauseList(LanneDex.CrossFire.Common.Core.ObjectKey objKey);
    }
}
