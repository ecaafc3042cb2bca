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
    /// <summary>The host's system variables, stored objects of this type (a seed line
    /// "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables Category=Personnel Name=UseCCureAsMasterUser BoolValue=true").</summary>
    public class CCureSystemVariables : LanneDex.CrossFire.Common.DataServiceLayer.DataServiceObject
    {
        /// <summary>The stored variable of the category and name (the ITV2 clients 124/052 read UseCCureAsMasterUser and
        /// UseGeneralPINForPINOnly); a variable not stored reads false.</summary>
        public static bool GetSystemVariableBool(string category, string name)
        {
            var v = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(CCureSystemVariables), "Category = ? AND Name = ?", category, name) as CCureSystemVariables;
            return v != null && v.BoolValue;
        }
        // members the OTIS driver (117) names: a variable object as its change callback gets it,
        // and the read with a default value
        public virtual bool BoolValue { get { object v = this["BoolValue"]; return v != null && Convert.ToBoolean(v); } set { this["BoolValue"] = value; } }
        public static bool GetSystemVariableBool(string category, string name, bool defaultValue, bool flag) { return defaultValue; }
        public static int GetSystemVariableInt(string category, string name, int defaultValue, bool flag) { return defaultValue; }
    }
}
