// Stand-in for LanneDex NextGen security objects the ITV2 parts (137, 144) name.
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A cluster of servers (its maintenance-mode tool tip is used by device objects).</summary>
    [DataContract]
    [Serializable]
    public class Cluster : DataServiceObject { }
}

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>The host's PIN helpers: a personnel PIN is kept as its number; decoding gives its digits.</summary>
    public static class SecurityObjectUtilities
    {
        public static int decodePIN(int flag, int pin, int pinLength, bool padded) { return pin; }
    }
}

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>The host's system variables (here: none set, so each read gives its default).</summary>
    public static class CCureSystemVariables
    {
        public static bool GetSystemVariableBool(string category, string name) { return false; }
        public static int GetSystemVariableInt(string category, string name, int defaultValue, bool flag) { return defaultValue; }
    }
}
