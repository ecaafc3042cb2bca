/*
 * Exposes one unrestricted landing matrix record as typed properties over the record's
 * string-keyed indexer, and stops deletion while its schedule is active. Each getter reads
 * this[key] and turns a missing value (null) into a fixed fallback: int.MinValue for integers, an
 * empty string for text, and CallType.Lobby for the call type. Setters write the value back under
 * the same key. GUID, ObjectID and PartitionID go to the base class instead of the indexer. Delete
 * passes ScheduleIndex to the static FindScheduleObject and throws a confirmation-coded exception
 * when the schedule it finds is active.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Shared;
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;
using LanneDex.CrossFire.Common.Objects;
using System.ComponentModel;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects
{
    public class JalvaroUnrestrictedCLMObject : JalvaroUnrestrictedCLM
    {
        /// <summary>
        /// int.MinValue means no schedule index is stored. Delete passes this value straight to
        /// FindScheduleObject, so an unset index is looked up as ObjectID int.MinValue. The stored
        /// value must be a boxed int, because unboxing any other numeric type throws
        /// InvalidCastException.
        /// </summary>
        public override int ScheduleIndex
        {
            get
            {
                object obj = this["ScheduleIndex"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["ScheduleIndex"] = value;
            }
        }
        public override CallType CallTypeID
        {
            get
            {
                object obj = this["CallTypeID"];
                if (obj == null)
                {
                    // An unset value reads as Lobby, so callers cannot tell a value that was never
                    // set from one explicitly set to Lobby.
                    return CallType.Lobby;
                }
                else
                {
                    return (CallType)obj;
                }

            }
            set
            {
                // The enum is stored as its int value, and the getter unboxes that int straight to
                // CallType. This works because C# allows unboxing an int into an enum whose
                // underlying type is int.
                this["CallTypeID"] = (int)value;
            }
        }
        public override int TerminalID
        {
            get
            {
                object obj = this["TerminalID"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["TerminalID"] = value;
            }
        }
        public override Guid ElevatorGUID
        {
            get
            {
                object obj = this["ElevatorGUID"];
                if (obj == null)
                {
                    return new Guid("00000000000000000000000000000000");
                }
                else
                {
                    return (Guid)obj;
                }

            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }
        public override int ElevatorObjectID
        {
            get
            {
                object obj = this["ElevatorObjectID"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["ElevatorObjectID"] = value;
            }
        }
        /// <summary>
        /// Returns the stored object as it is, with no conversion, or null when nothing is stored.
        /// Callers must know the real type and cast it themselves.
        /// </summary>
        public override object UnrestrictedLandingMatrixValues
        {
            get
            {
                object obj = this["UnrestrictedLandingMatrixValues"];
                if (obj == null)
                {
                    return null;
                }
                else
                {
                    return obj;
                }

            }
            set
            {
                this["UnrestrictedLandingMatrixValues"] = value;

            }
        }
        public override int FolderID
        {
            get
            {
                object obj = this["FolderID"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["FolderID"] = value;
            }
        }
        /// <summary>
        /// Like the other integer properties, this returns int.MinValue when unset. A port of
        /// int.MinValue therefore means no port is stored; the redundant port follows the same rule
        /// under its own key.
        /// </summary>
        public override int CallTypePort
        {
            get
            {
                object obj = this["CallTypePort"];
                if (obj == null)
                {
                    return int.MinValue;
                }
                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["CallTypePort"] = value;
            }
        }

        public override int RedundantCallTypePort
        {
            get
            {
                object obj = this["RedundantCallTypePort"];

                if (obj == null)
                {
                    return int.MinValue;
                }

                else
                {
                    return (int)obj;
                }

            }
            set
            {
                this["RedundantCallTypePort"] = value;
            }
        }
        /// <summary>
        /// Never returns null. A missing key and an explicitly stored null both read back as an
        /// empty string, which also holds for FreeTemplate, Name and Description.
        /// </summary>
        public override string SecureTemplate
        {
            get
            {
                object obj = this["SecureTemplate"];
                if (obj == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (string)obj;
                }

            }
            set
            {
                this["SecureTemplate"] = value;
            }
        }
        public override string FreeTemplate
        {
            get
            {
                object obj = this["FreeTemplate"];
                if (obj == null)
                {
                    return string.Empty;
                }
                else
                {
                    return (string)obj;
                }




            }
            set
            {
                this["FreeTemplate"] = value;
            }

        }

        /// <summary>
        /// Passes through to the base implementation rather than the indexer, so the GUID follows
        /// whatever storage the base class uses.
        /// </summary>
        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }
            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// Read-only here, and read from the base class rather than the indexer.
        /// </summary>
        public override int ObjectID
        {
            get
            {
                return base.ObjectID;
            }
        }

        public override string Name
        {
            get
            {
                object obj = this["Name"];
                if (obj == null)
                {
                    return "";
                }
                else
                {
                    return (string)obj;
                }

            }
            set
            {
                this["Name"] = value;
            }
        }
        public override string Description
        {
            get
            {
                object obj = this["Description"];
                if (obj == null)
                {
                    return "";
                }
                else
                {
                    return (string)obj;
                }

            }
            set
            {
                this["Description"] = value;
            }
        }
        public override int PartitionID
        {
            get
            {
                return base.PartitionID;
            }
            set
            {
                base.PartitionID = value;
            }
        }
        /// <summary>
        /// This only guards the delete. It looks up the schedule whose ObjectID equals
        /// ScheduleIndex. If that schedule is found and Active, it throws DataServiceException with
        /// ReasonCode ProceedWithConfirmation so the caller can ask before going on. When no
        /// schedule is found, the lookup fails or the schedule is inactive, it returns without
        /// throwing.
        /// </summary>
        protected override void Delete()
        {
            ScheduleTimeZonePair schedule = JalvaroUnrestrictedCLMObject.FindScheduleObject(ScheduleIndex);
            if (null != schedule)
            {
                if (schedule.Active)
                {
                    throw new DataServiceException("ActiveScheduleMatrixDeleteWarningMsg", typeof(JalvaroUnrestrictedCLMObject)) { ReasonCode = DataServiceLayerExceptionCode.ProceedWithConfirmation };
                }
            }
        }

        /// <summary>
        /// Asks the server for ScheduleTimeZonePair objects with ObjectID equal to scheduleID and
        /// returns the first one. The value reaches the query through the state array bound to the
        /// '?' placeholder. A result that is not a DataServiceCollection, an empty collection and
        /// any exception all return null, so Delete treats a failed lookup like a missing schedule.
        /// </summary>
        public static ScheduleTimeZonePair FindScheduleObject(int scheduleID)
        {

            object[] state = new object[1];

            try
            {
                state[0] = scheduleID;
                DataServiceCollection matches = (ClientServerConnection.Instance.FindCollection(typeof(ScheduleTimeZonePair), "ObjectID = ?", state) as DataServiceCollection);
                if ((matches != null) && (matches.Count > 0))
                {
                    // When several objects match, only the first is used. 'as' gives null if that
                    // entry is not a ScheduleTimeZonePair.
                    return (matches[0] as ScheduleTimeZonePair);

                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroUnrestrictedCLMObject.FindScheduleObject().  Exception Details: {0}", e.Message);
                return null;
            }


        }

    }
}
