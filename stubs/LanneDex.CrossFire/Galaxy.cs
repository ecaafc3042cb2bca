// Stand-in for LanneDex CrossFire host objects first needed by the Galaxy driver's parts (025, 038, 109):
// schedules (TimeSpec) and their time intervals (TimeInterval, DaysOfWeekTypes) in
// LanneDex.CrossFire.Common.Objects; the import marker interfaces of LanneDex.CrossFire.Common.ObjectDefinitions;
// for 038 the key base ObjectIdentifier (Core), Operator (Objects) and ObjectUtils (DataServiceLayer).
// Plain property-bag objects, as the rest of the stand-in.
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>Days of a time interval.</summary>
    public enum DaysOfWeekTypes
    {
        Sun = 0,
        Mon = 1,
        Tue = 2,
        Wed = 3,
        Thu = 4,
        Fri = 5,
        Sat = 6,
        Unknown = 7,
        // names the ITV2 driver (144) uses
        Sunday = Sun,
        Monday = Mon,
        Tuesday = Tue,
        Wednesday = Wed,
        Thursday = Thu,
        Friday = Fri,
        Saturday = Sat,
        // names the OTIS driver (117) uses
        DayOfWeek_Sunday = Sun,
        DayOfWeek_Monday = Mon,
        DayOfWeek_Tuesday = Tue,
        DayOfWeek_Wednesday = Wed,
        DayOfWeek_Thursday = Thu,
        DayOfWeek_Friday = Fri,
        DayOfWeek_Saturday = Sat,
        DayOfWeek_Never = 8,
        All = 10,
        // member the BelreRen driver (064) names
        AnyDayOfWeek = 9,
    }

    /// <summary>A schedule: active while one of its time intervals holds.</summary>
    [DataContract]
    [Serializable]
    public class TimeSpec : ScheduleItem
    {
        public virtual bool Active { get { object v = this["Active"]; return v != null && (bool)v; } set { this["Active"] = value; } }
        public virtual DateTime StartDateTime { get { object v = this["StartDateTime"]; return v == null ? DateTime.MinValue : (DateTime)v; } set { this["StartDateTime"] = value; } }
    }

    /// <summary>One interval of a schedule: start time, duration and the days it applies to.</summary>
    [DataContract]
    [Serializable]
    public class TimeInterval : DataServiceObject
    {
        public virtual int ScheduleID { get { object v = this["ScheduleID"]; return v == null ? 0 : (int)v; } set { this["ScheduleID"] = value; } }
        public virtual TimeSpan StartTime { get { object v = this["StartTime"]; return v == null ? TimeSpan.Zero : (TimeSpan)v; } set { this["StartTime"] = value; } }
        public virtual TimeSpan DurationTime { get { object v = this["DurationTime"]; return v == null ? TimeSpan.Zero : (TimeSpan)v; } set { this["DurationTime"] = value; } }
        public virtual bool Sunday { get { return Day("Sunday"); } set { this["Sunday"] = value; } }
        public virtual bool Monday { get { return Day("Monday"); } set { this["Monday"] = value; } }
        public virtual bool Tuesday { get { return Day("Tuesday"); } set { this["Tuesday"] = value; } }
        public virtual bool Wednesday { get { return Day("Wednesday"); } set { this["Wednesday"] = value; } }
        public virtual bool Thursday { get { return Day("Thursday"); } set { this["Thursday"] = value; } }
        public virtual bool Friday { get { return Day("Friday"); } set { this["Friday"] = value; } }
        public virtual bool Saturday { get { return Day("Saturday"); } set { this["Saturday"] = value; } }
        private bool Day(string name) { object v = this[name]; return v != null && (bool)v; }
    }
}

namespace LanneDex.CrossFire.Common.ObjectDefinitions
{
    /// <summary>An object the host's import can create or update (object-definitions flavour; first named by 038).</summary>
    public interface IImportableEntity { }

    /// <summary>An object that takes part in an import (object-definitions flavour; first named by 038).</summary>
    public interface IImportable { }
}

namespace LanneDex.CrossFire.Common.Core
{
    /// <summary>Base of object keys: the values that identify an object (first named by 038).</summary>
    [Serializable]
    public abstract class ObjectIdentifier
    {
        public abstract object[] Values { get; }
    }
}

namespace LanneDex.CrossFire.Common.Objects
{
    /// <summary>The operator (user) saving an object; CanDoType answers whether the operator may run an
    /// executor on a type in a partition. The stand-in allows everything (first named by 038).</summary>
    [Serializable]
    public class Operator : DataServiceObject
    {
        public bool CanDoType(string executorType, string objectType, int partitionId) { return true; }
    }
}

namespace LanneDex.CrossFire.Common.DataServiceLayer
{
    /// <summary>Helpers on persistent objects (first named by 038).</summary>
    public static class ObjectUtils
    {
        /// <summary>Copies the state images of one object to another (no images here).</summary>
        public static void CopyStateImages(DataServiceObject source, DataServiceObject target) { }
    }
}
