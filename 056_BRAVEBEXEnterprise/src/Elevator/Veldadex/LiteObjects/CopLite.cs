/*
 * Presents a panel record bound to CopTypeFullName as a client device row whose properties each
 * read and write one keyed entry of the inherited _dataObject store. Unset entries fall back to
 * fixed defaults: int.MinValue for most IDs, 1 for ElevatorID through Utility.ConvertToType, and a
 * fixed GUID for the GUID fields. Five name properties are computed on every read by passing an ID
 * or GUID to GuiStaticLibrary.GetNameOfObject. The setter of each source field raises a change
 * notice for its matching name, since the name setters themselves do nothing.
 */
#region Using Directives

using System;
using System.ComponentModel;
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

#endregion

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// Description of VeldadexCOPLite.
    /// </summary>
    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, SupportClassFoldersInDeviceList = true, DisplayAsFilterInHealthDashboard = false)]
    public class CopLite : CoreEdgeDeviceLite
    {
        /// <summary>
        /// Internal save operation; always lets the save go through.
        /// </summary>
        /// <param name="errMessage">No error will be generated.</param>
        /// <returns>The result is always to force the save through.</returns>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Set data service object.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public override void SetCoreDso(CoreDSO dso)
        {
            // Only forwards to the base; unlike the landing matrix classes, no ActionSourceLite
            // association is registered here.
            base.SetCoreDso(dso);
        }

        /// <summary>
        /// Initializes a new instance of the CopLite class.
        /// </summary>
        public CopLite() : base(VeldadexLiteType.CopTypeFullName){}


        /// <summary>
        /// Initializes a new instance of the CopLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public CopLite(CoreDSO dso) : base(dso, VeldadexLiteType.CopTypeFullName){}

       
        /// <summary>
        /// Initializes a new instance of the CopLite class.
        /// </summary>
        /// <param name="type">Type of the full class to instantiate.</param>
        public CopLite(string type) : base(type) {}


        /// <summary>
        /// Initializes a new instance of the CopLite class.
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        /// <param name="type">Type of the full class to instantiate.</param>
        public CopLite(CoreDSO dso, string type) : base(dso, type) {}
        

        /// <summary>
        /// Display columns run by DefaultDynamicViewDisplayIndex from Name at 0 through
        /// DefaultDisLandingMatrixName at 8; Name is also the first ascending sort key.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                // A missing name yields a non-null default text; a stored non-string value would
                // make the cast throw.
                object o = _dataObject["Name"];
                if (null == o)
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

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if (null == o)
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

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public virtual int ElevatorID
        {
            get
            {
                // Unlike the other IDs, an absent ElevatorID reads as 1 rather than int.MinValue:
                // no entry gives 1, a stored boxed 7 gives 7, and a boxed value of another type
                // makes the cast inside ConvertToType throw.
                return Utility.ConvertToType(_dataObject["ElevatorID"], 1);
            }
            set
            {
                _dataObject["ElevatorID"] = value;
            }
        }

        /// <summary>
        /// Read-only here: with no setter, the value only comes from what is already in
        /// _dataObject, and reads as int.MinValue when absent.
        /// </summary>
        public virtual int ObjectID
        {
            get
            {
                object o = _dataObject["ObjectID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
        }

        public virtual Guid ElevatorGUID
        {
            get
            {
                object o = _dataObject["ElevatorGUID"];
                if (null == o)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["ElevatorGUID"] = value;
                // GetEsName derives from this GUID and has an empty setter, so this notice is how
                // bound views learn the elevator name changed.
                NotifyPropertyChanged("GetEsName");
            }
        }

        /// <summary>
        /// Both landing matrix IDs resolve their names against the same
        /// VeldadexESDefaultLandingMatrix type name; this one feeds DefaultLandingMatrixName.
        /// </summary>
        public virtual int DefaultLandingMatrixID
        {
            get
            {
                object o = _dataObject["DefaultLandingMatrixID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["DefaultLandingMatrixID"] = value;
                NotifyPropertyChanged("DefaultLandingMatrixName");
            }
        }        

        public virtual int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                object o = _dataObject["DefaultDisconnectedLandingMatrixID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["DefaultDisconnectedLandingMatrixID"] = value;
                // The notice names DefaultDisLandingMatrixName, the shorter-named property that
                // reads this ID; renaming either side needs this string kept in step, since the
                // compiler does not check it.
                NotifyPropertyChanged("DefaultDisLandingMatrixName");
            }
        }
        
        /// <summary>
        /// Stored and returned as is, with int.MinValue for no entry; no derived property reads it,
        /// so its setter raises no notice.
        /// </summary>
        public virtual int ElevatorObjectID
        {
            get
            {
                object o = _dataObject["ElevatorObjectID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["ElevatorObjectID"] = value;
            }
        }

        public virtual int FrontDoorID
        {
            get
            {
                object o = _dataObject["FrontDoorID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["FrontDoorID"] = value;
                // FrontDoorName and RearDoorName both pass their IDs with the door type name; each
                // setter notifies only its own name.
                NotifyPropertyChanged("FrontDoorName");
            }
        }

       
        public virtual int RearDoorID
        {
            get
            {
                object o = _dataObject["RearDoorID"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["RearDoorID"] = value;
                NotifyPropertyChanged("RearDoorName");
            }
        }

        /// <summary>
        /// Any int, including negatives, is stored as given, and int.MinValue marks no entry.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public virtual int NumberOfFloors
        {
            get
            {
                object o = _dataObject["NumberOfFloors"];
                if (null == o)
                {
                    return int.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["NumberOfFloors"] = value;
            }
        }

        /// <summary>
        /// GUID and DeviceGUID are separate keys in _dataObject; setting one leaves the other
        /// unchanged.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object o = _dataObject["GUID"];
                if (null == o)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }

        public override Guid DeviceGUID
        {
            get
            {
                object o = _dataObject["DeviceGUID"];
                if (null == o)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["DeviceGUID"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public string GetEsName
        {
            get
            {
                // Computed on each read from ElevatorGUID; nothing is cached.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexES", ElevatorGUID);
            }
            set
            {
               
            }
        }

        /// <summary>
        /// The get and set only forward to base.ExternalID; the override changes just the display
        /// attribute, making the column read-only and hidden from both dynamic views.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }

        
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5)]
        public string FrontDoorName
        {
            get
            {
                // While FrontDoorID is unset this passes int.MinValue to GetNameOfObject.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", FrontDoorID);
            }
            set
            {
                //intentionally blank
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6)]
        public string RearDoorName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", RearDoorID);
            }
            set
            {
                //intentionally blank
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7)]
        public string DefaultLandingMatrixName
        {
            get
            {
                // Same type name as DefaultDisLandingMatrixName; only the ID differs, so the two
                // columns can show different matrices of one kind.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", DefaultLandingMatrixID);
            }
            set
            {
                //intentionally blank
            }
        }   

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 8)]
        public string DefaultDisLandingMatrixName
        {
            get
            {
                // Reads DefaultDisconnectedLandingMatrixID, so an unset value passes int.MinValue.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESDefaultLandingMatrix", DefaultDisconnectedLandingMatrixID);
            }
            set
            {
                //intentionally blank
            }
        }     
    }
}
