/*
 * Holds one record pairing a kiosk with a connected and a disconnected landing matrix, reading and
 * writing each field by key in the inherited _dataObject. The attribute keeps the type out of
 * dynamic views and the object selector. Only the connected matrix has a derived display name:
 * setting ConnectedLandingMatrixID raises a notice for ConnectedLandingMatrixName, which resolves
 * the name on each read, while DisconnectedLandingMatrixID has no such companion property.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    [ClientDisplayAttribute(DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, ExcludeFromObjectSelector = true)]
    public class TelmerioEsDopConnectedDisconnectedLMLite : DsoLiteBase
    {
        public TelmerioEsDopConnectedDisconnectedLMLite()
            : base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDOPConnectedDisconnectedLandingMatrix")
        {

        }


        /// <summary>
        /// Binds an existing data object under the fixed connected/disconnected landing matrix type
        /// name; the string overloads below let the caller choose the type name.
        /// </summary>
        public TelmerioEsDopConnectedDisconnectedLMLite(CoreDSO dso)
            : base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDOPConnectedDisconnectedLandingMatrix")
        {

        }

        public TelmerioEsDopConnectedDisconnectedLMLite(string type)
            : base(type)
        {

        }

        public TelmerioEsDopConnectedDisconnectedLMLite(CoreDSO dso, string type)
            : base(dso, type)
        {

        }


        public virtual int KioskObjectID
        {
            get
            {
                // A missing key reads as Int32.MinValue; any stored value must be a boxed int or
                // the cast throws InvalidCastException.
                object o = _dataObject["KioskObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["KioskObjectID"] = value;
            }
        }

        public virtual int ConnectedLandingMatrixID
        {
            get
            {
                object o = _dataObject["ConnectedLandingMatrixID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                // The notice lets listeners re-read ConnectedLandingMatrixName, which is derived
                // from this ID.
                _dataObject["ConnectedLandingMatrixID"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("ConnectedLandingMatrixName");

            }
        }
        public string ConnectedLandingMatrixName
        {
            get
            {
                // Recomputed from ConnectedLandingMatrixID on every read through
                // GuiStaticLibrary.GetNameOfObject; with no stored ID the key is Int32.MinValue,
                // and assignments to it are discarded.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDefaultLandingMatrix", ConnectedLandingMatrixID);
            }
            set
            {

            }
        }
        public virtual int DisconnectedLandingMatrixID
        {
            get
            {
                object o = _dataObject["DisconnectedLandingMatrixID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                // No change notice is raised here, since no property in this class derives from
                // the disconnected ID.
                _dataObject["DisconnectedLandingMatrixID"] = value;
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
                    return new Guid("00000000000000000000000000000000");
                }
                return (Guid)o;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }
    }
}
