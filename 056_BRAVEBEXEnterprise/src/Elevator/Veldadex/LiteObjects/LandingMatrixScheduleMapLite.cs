/*
 * Holds one row linking a kiosk, a default landing matrix and a schedule, each stored by ID in the
 * _dataObject bag. The ID setters for the matrix and the schedule raise a change notice for the
 * matching name property, whose getter resolves the ID to a display name through
 * GuiStaticLibrary.GetNameOfObject. Missing int columns read as int.MinValue.
 */
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
	public class LandingMatrixScheduleMapLite : DsoLiteBase
	{
		public LandingMatrixScheduleMapLite() : base("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESLandingMatrixScheduleMap")
		{
		}

		public LandingMatrixScheduleMapLite(CoreDSO dso) : base(dso, "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESLandingMatrixScheduleMap")
		{
		}

		public LandingMatrixScheduleMapLite(string type) : base(type)
		{
		}

		public LandingMatrixScheduleMapLite(CoreDSO dso, string type) : base(dso, type)
		{
		}

		public virtual int KioskObjectID
		{
			get
			{
				object obj = _dataObject["KioskObjectID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["KioskObjectID"] = value;
			}
		}

		public virtual int LandingMatrixID
		{
			get
			{
				object obj = _dataObject["LandingMatrixID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["LandingMatrixID"] = value;
				// LandingMatrixName is derived from this ID, so views are told to refresh it.
				base.NotifyPropertyChanged("LandingMatrixName");
			}
		}

		public string LandingMatrixName
		{
			get
			{
				return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", LandingMatrixID);
			}
			// Ignores assignments; the name always comes from LandingMatrixID.
			set
			{
			}
		}

		public virtual int ScheduleID
		{
			get
			{
				object obj = _dataObject["ScheduleID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
			set
			{
				_dataObject["ScheduleID"] = value;
				base.NotifyPropertyChanged("ScheduleName");
			}
		}

		/// <summary>
		/// Has no setter, so callers can read the row's ObjectID through this class but cannot
		/// assign it.
		/// </summary>
		public virtual int ObjectID
		{
			get
			{
				object obj = _dataObject["ObjectID"];
				if (obj == null)
				{
					return int.MinValue;
				}
				return (int)obj;
			}
		}

		public string ScheduleName
		{
			get
			{
				// Resolves ScheduleID against the TimeSpec type name; an unset ID is passed on as
				// int.MinValue.
				return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.TimeSpec", ScheduleID);
			}
			set
			{
			}
		}

		public virtual Guid GUID
		{
			get
			{
				object obj = _dataObject["GUID"];
				if (obj == null)
				{
					return new Guid("00000000000000000000000000000000");
				}
				return (Guid)obj;
			}
			set
			{
				_dataObject["GUID"] = value;
			}
		}
	}
}
