/*
 * Presents one direct call record as a read-only edge device backed by the inherited _dataObject,
 * with each property mapped to one key and a fallback when the key is missing. Loading a data
 * object through SetCoreDso also refreshes the related ActionSourceLite entries, filtered by this
 * record's GUID, so the GUID must already come from the new data object when that query runs.
 * InternalSave reports success without writing, so changes made here are not persisted by this
 * class. GetEsName resolves an elevator display name on each read.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.NextGen.AccessMisc;
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// This is the Lite object version of bravebex.enterprise.common.otisobjects.objects.otises.  If you add information to this file it WILL
    /// NOT be saved back to the xps.  This is really a convenience object that lets you see some selected properties of the otises.
    /// </summary>
    /// <remarks>
    /// <para>The elevator for TELMERIO Connect</para>
    /// </remarks>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true)]
    public class TelmerioEsElevatorDirectCallLite : CoreEdgeDeviceLite
    {

        /// <summary>
        /// Only support Getting information
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Returns true without touching storage or errMessage, so callers see a successful
            // save even though nothing is written.
            return true;
        }

        /// <summary>
        /// Will load this too
        /// </summary>
        /// <param name="dso"></param>
        public override void SetCoreDso(CoreDSO dso)
        {
            // Runs first so that GUID, read below as the filter argument, reflects the data object
            // the base has just taken on.
            base.SetCoreDso(dso);

            Dictionary<Type, string> dict = new Dictionary<Type, string>();
            // Maps the lite type to load onto its filter; the single ? placeholder is bound to the
            // one value in the argument array passed next, so adding a placeholder needs a
            // matching argument.
            dict.Add(typeof(ActionSourceLite), "SourceGUID=?");
            // Passes this object as the container and GUID as the filter value; if no GUID is
            // stored, the getter's fallback becomes the key.
            AccessMisc.UpdateLiteContainer(this, dict, new object[] { GUID });
        }

        public TelmerioEsElevatorDirectCallLite()
            : base(TelmerioLiteType.UserTypeFullName)
        {

        }


        public TelmerioEsElevatorDirectCallLite(CoreDSO dso)
            : base(dso, TelmerioLiteType.UserTypeFullName)
        {

        }

        public TelmerioEsElevatorDirectCallLite(string type)
            : base(type)
        {

        }

        public TelmerioEsElevatorDirectCallLite(CoreDSO dso, string type)
            : base(dso, type)
        {

        }

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                if (o == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["ElevatorGUID"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("GetEsName");

            }
        }

        public virtual int PersonalGroupID
        {
            get
            {
                // A missing key reads as Int32.MinValue; no property in this class derives from
                // this ID, so its setter raises no notice.
                object o = _dataObject["PersonalGroupID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["PersonalGroupID"] = value;

            }
        }

        public virtual int ElevatorObjectID
        {
            get
            {
                // GetEsName reads this ID as its lookup key; a missing value reads as
                // Int32.MinValue, which is then the key passed.
                object o = _dataObject["ElevatorObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["ElevatorObjectID"] = value;
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 1, DisplayInDefaultDynamicView = true)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if (o == null)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }

        /// <summary>
        /// The globally (to all instances of this class) unique ID for this object
        /// </summary>
        public virtual System.Guid GUID
        {
            get
            {
                // A missing GUID falls back to Guid.Empty, which is also what SetCoreDso then
                // passes as its filter argument.
                object o = _dataObject["GUID"];
                if (o == null)
                {
                    return Guid.Empty;
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 0, DisplayInDefaultDynamicView = true, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object o = _dataObject["Name"];
                if (o == null)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }


        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 2, DisplayInDefaultDynamicView = true)]
        public string GetEsName
        {
            get
            {
                // Recomputed on each read from ElevatorObjectID through
                // GuiStaticLibrary.GetNameOfObject; the setter below ignores assignments.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISES", ElevatorObjectID);
            }
            set
            {

            }
        }
    }
}
