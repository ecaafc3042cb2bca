/*
 * Wraps a stored object that links a kiosk, a landing matrix and a schedule for an Otis ES
 * elevator. Every value lives in the base class's keyed _dataObject, and a missing key reads back
 * as a sentinel (int.MinValue for IDs, Guid.Empty for the GUID). The two name properties are
 * computed from the matching IDs through GuiStaticLibrary. Setting an ID raises a change
 * notification for its name so bound displays refresh.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// This shows the schedule to matrix mapping for an Otis ES Elevator.
    /// </summary>
    [ClientDisplay(
        DisplayInDynamicView = false,
        DisplayInDefaultDynamicView = false,
        ExcludeFromObjectSelector = true)]
    public class OtisEsLandingMatrixScheduleMapLite : DsoLiteBase
    {
        #region Constructors

        public OtisEsLandingMatrixScheduleMapLite()
            : base("BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESLandingMatrixScheduleMap")
        { }

        /// <summary>
        /// The first two constructors fix the stored type name; the last two take it from the
        /// caller.
        /// </summary>
        public OtisEsLandingMatrixScheduleMapLite(CoreDSO dso)
            : base(dso, "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESLandingMatrixScheduleMap")
        { }

        public OtisEsLandingMatrixScheduleMapLite(string type)
            : base(type)
        { }

        public OtisEsLandingMatrixScheduleMapLite(CoreDSO dso, string type)
            : base(dso, type)
        { }

        #endregion Constructors

        /// <summary>
        /// int.MinValue marks an unset kiosk, so callers must check for it before treating the
        /// value as a real ID.
        /// </summary>
        public virtual int KioskObjectID { get { Object val = _dataObject["KioskObjectID"]; if (val == null) return int.MinValue; return (int)val; }set { _dataObject["KioskObjectID"] = value; } }


        public virtual int LandingMatrixID { get { Object val = _dataObject["LandingMatrixID"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["LandingMatrixID"] = value; NotifyPropertyChanged("LandingMatrixName"); } }
        /// <summary>
        /// Read-only in effect: the empty setter discards input, and the name is looked up again on
        /// each read from LandingMatrixID.
        /// </summary>
        public string LandingMatrixName { get { return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISESDefaultLandingMatrix", LandingMatrixID); } set { } }


        public virtual int ScheduleID { get { Object val = _dataObject["ScheduleID"]; if (val == null) return int.MinValue; return (int)val; } set { _dataObject["ScheduleID"] = value; NotifyPropertyChanged("ScheduleName"); } }
        public string ScheduleName { get { return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID); } set { } }

        public virtual Guid GUID { get { Object val = _dataObject["GUID"]; if (val == null) return Guid.Empty; return (Guid)val; } set { _dataObject["GUID"] = value; } }
    }
}
