/*
 * Wraps one record that links a clearance landing matrix object to a landing matrix, read through
 * and written to the inherited _dataObject. Both IDs fall back to Int32.MinValue when their keys
 * are absent, and setting LandingMatrixID raises a change notice for LandingMatrixName, which
 * looks up the matrix's display name on each read.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    public class TelmerioEsDopClearanceLandingMatrixMapLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless and data-object constructors fix the type name to the map type string;
        /// the string overloads take it from the caller.
        /// </summary>
        public TelmerioEsDopClearanceLandingMatrixMapLite()
            : base("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDOPClearanceLandingMatrixMap")
        {

        }


        public TelmerioEsDopClearanceLandingMatrixMapLite(CoreDSO dso)
            : base(dso, "BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDOPClearanceLandingMatrixMap")
        {

        }

        public TelmerioEsDopClearanceLandingMatrixMapLite(string type)
            : base(type)
        {

        }

        public TelmerioEsDopClearanceLandingMatrixMapLite(CoreDSO dso, string type)
            : base(dso, type)
        {

        }


        public virtual int ClearanceLandingMatrixObjectID
        {
            get
            {
                object o = _dataObject["ClearanceLandingMatrixObjectID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                _dataObject["ClearanceLandingMatrixObjectID"] = value;
            }
        }

        public virtual int LandingMatrixID
        {
            get
            {
                // Int32.MinValue marks a missing key; a stored non-int value makes the unboxing
                // cast throw InvalidCastException.
                object o = _dataObject["LandingMatrixID"];
                if (o == null)
                {
                    return Int32.MinValue;
                }
                return (int)o;
            }
            set
            {
                // LandingMatrixName derives from this ID, hence the notice after the write.
                _dataObject["LandingMatrixID"] = value;
                // also, if we're setting this we probably should refresh the association name too.
                NotifyPropertyChanged("LandingMatrixName");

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

        public string LandingMatrixName
        {
            get
            {
                // Resolved from the default landing matrix type name and LandingMatrixID on each
                // read; with no stored ID the key passed is Int32.MinValue. Its setter does
                // nothing.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESDefaultLandingMatrix", LandingMatrixID);
            }
            set
            {

            }
        }
    }
}
