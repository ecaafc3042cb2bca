/*
 * Presents one landing record of an elevator as a read-only edge device backed by the inherited
 * _dataObject, with health monitoring and alert configuration turned on by its attribute. Stored
 * properties read their key and fall back when it is missing, and setters write the key back.
 * ElevatorObjectID and FloorStatus also raise notices for the derived GetEsName and
 * DisplayFloorStatus, which are computed on each read. The parameterless constructor marks a new
 * record enabled, while the constructors given a data object take Enabled from that object, and
 * InternalSave reports success without writing anything.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using JALBERIO.Unified.Client.Framework;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// This is the Lite object version of bravebex.enterprise.common.otisobjects.objects.otises.  If you add information to this file it WILL
    /// NOT be saved back to the xps.  This is really a convenience object that lets you see some selected properties of the otises.
    /// </summary>
    /// <remarks>
    /// <para>The TelmerioEsFloor for TELMERIO Connect</para>
    /// </remarks>
    [ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class TelmerioEsFloorLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Only support Getting information
        /// </summary>
        /// <param name="errMessage"></param>
        /// <returns></returns>
        public override bool InternalSave(ref string errMessage)
        {
            // Returns true with no write and no change to errMessage, so saving through this
            // object does not persist edits.
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);

            Dictionary<Type, string> dict = new Dictionary<Type, string>();
            dict.Add(typeof(ActionSourceLite), "SourceGUID=?");
            
        }

        public TelmerioEsFloorLite()
            : base(TelmerioLiteType.LandingTypeFullName)

        {
            // Only this constructor seeds Enabled; the data-object overloads below leave it to
            // whatever the supplied object holds, and the string overload leaves it unset.
            _dataObject["Enabled"] = true;
        }


        public TelmerioEsFloorLite(CoreDSO dataObject)
            : base(dataObject, TelmerioLiteType.LandingTypeFullName)
        {

        }

        public TelmerioEsFloorLite(string type)
            : base(type)
        {
            
        }

        public TelmerioEsFloorLite(CoreDSO dataObject, string type)
            : base(dataObject, type)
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
                // Unlike ElevatorObjectID, setting ElevatorGUID raises no change notice, because
                // no property here derives from it.
                _dataObject["ElevatorGUID"] = value;

            }
        }

        [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                // Overridden only to attach the display attribute that hides ExternalID from
                // dynamic views; reads and writes go straight to the base.
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }


        [ClientDisplay(DisplayInDynamicView = false, ReadOnly = true, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            // Same pattern for Device: the getter defers to the base and no setter is declared
            // here.
            get { return base.Device; }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 3, DisplayInDefaultDynamicView = true)]
        public virtual int LandingIndex
        {
            get
            {
                object o = _dataObject["LandingIndex"];
                if (o == null)
                {
                    // A missing LandingIndex reads as Int32.MinValue; a stored non-int value makes
                    // the cast throw InvalidCastException.
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["LandingIndex"] = value;
            }
        }

        public virtual int ElevatorObjectID
        {
            get
            {
                object o = _dataObject["ElevatorObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                // GetEsName uses this ID as its lookup key, so the notice lets listeners re-read
                // the elevator name.
                _dataObject["ElevatorObjectID"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("GetEsName");

            }
        }

        public virtual Definitions.FloorStatus FloorStatus
        {
            get
            {
                object o = _dataObject["FloorStatus"];
                if (o == null)
                {
                    // A missing status reads as Normal, so DisplayFloorStatus for an unset record
                    // looks up the key FloorStatus_Normal.
                    return Definitions.FloorStatus.Normal;
                }
                return (Definitions.FloorStatus)o;
            }
            set
            {
                _dataObject["FloorStatus"] = value;
                // DisplayFloorStatus is built from this value, hence the notice after the write.
                NotifyPropertyChanged("DisplayFloorStatus");
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 4, DisplayInDefaultDynamicView = true)]
        public string DisplayFloorStatus
        {
            get
            {
                // Builds the resource key from the enum name and looks it up on each read; for
                // example FloorStatus.Normal gives FloorStatus_Normal, and a stored number with no
                // named member would give its digits, such as FloorStatus_7.
                return ManagedResources.FindResourceString("FloorStatus_" + FloorStatus.ToString());
            }
            set
            {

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
                object o = _dataObject["GUID"];
                if (o == null)
                {
                    // A missing GUID falls back to Guid.Empty; a stored object that is not a boxed
                    // Guid makes the cast throw.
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
        
        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DefaultDynamicViewDisplayIndex = 5, DisplayInDefaultDynamicView = true)]
        public string GetEsName
        {
            get
            {
                // Recomputed from ElevatorObjectID on every read via
                // GuiStaticLibrary.GetNameOfObject; with no stored ID the key passed is
                // Int32.MinValue, and assignments through the setter are ignored.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISES", ElevatorObjectID);
            }
            set
            {

            }
        }
    }
}
