/*
 * Holds one credential's fields as boxed values in a single string-keyed dictionary, with a typed
 * property over each key. The constructor fills all nineteen keys once. Getters unbox or cast the
 * stored object to the property's type, and setters replace the value under a lock on that same
 * dictionary, which Dispose also locks before clearing it. IsExpired combines the activation and
 * expiration properties with the local clock. CredentialProperties exposes the live dictionary, so
 * changes made through it show up in the typed properties.
 */
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    public class TkCredentialObject : IDisposable
    {
        #region Constructor
        /// <summary>
        /// Parameters are typed object and stored as given, so each value must already be boxed as
        /// the exact type its getter unboxes to. FacilityCode needs a boxed long and CardNumber a
        /// boxed decimal. Passing the int 5 for FacilityCode is accepted here, but the FacilityCode
        /// getter then throws InvalidCastException. Dictionary.Add throws on a repeated key, but
        /// every key here is distinct.
        /// </summary>
        public TkCredentialObject(object ObjectID, object PersonnelID, object GUID, object AccessType,
                            object ChuidFormatID, object FacilityCode, object CardNumber, object IssueCode,
                            object DecodedPIN, object ActivationDateTime, object ExpirationDateTime,
                            object Stolen, object Lost, object Disabled, object LastModifiedTime, bool active,
                            bool isExp, bool disabledByInactivity, string chuid)
        {
            _credentialProperties.Add("ObjectID", ObjectID);
            _credentialProperties.Add("PersonnelID", PersonnelID);
            _credentialProperties.Add("GUID", GUID);
            _credentialProperties.Add("AccessType", AccessType);
            _credentialProperties.Add("ChuidFormatID", ChuidFormatID);
            _credentialProperties.Add("FacilityCode", FacilityCode);
            _credentialProperties.Add("CardNumber", CardNumber);
            _credentialProperties.Add("IssueCode", IssueCode);
            _credentialProperties.Add("DecodedPIN", DecodedPIN);
            _credentialProperties.Add("ActivationDateTime", ActivationDateTime);
            _credentialProperties.Add("ExpirationDateTime", ExpirationDateTime);
            _credentialProperties.Add("Stolen", Stolen);
            _credentialProperties.Add("Lost", Lost);
            _credentialProperties.Add("Disabled", Disabled);
            _credentialProperties.Add("LastModifiedTime", LastModifiedTime);
            _credentialProperties.Add("Active", active);
            _credentialProperties.Add("IsExp", isExp);
            _credentialProperties.Add("DisabledByInactivity", disabledByInactivity);
            _credentialProperties.Add("CHUID", chuid);
        }

        #endregion


        #region Properties

        public int ObjectID
        {
            get
            {
                // int.MinValue is returned only when the key is missing, which can happen if it is
                // removed through CredentialProperties. A key present with a null value still
                // throws on the unboxing cast.
                return _credentialProperties.Keys.Contains("ObjectID") ? (int)_credentialProperties["ObjectID"] : int.MinValue;
            }
            set
            {
                // Setters lock on the dictionary, the same object Dispose locks, so a write and
                // the clearing in Dispose cannot run at the same time.
                lock (_credentialProperties)
                {
                    _credentialProperties["ObjectID"] = value;
                }
            }
        }

        public int PersonnelID
        {
            get
            {
                return _credentialProperties.Keys.Contains("PersonnelID") ? (int)_credentialProperties["PersonnelID"] : int.MinValue;
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["PersonnelID"] = value;
                }
            }
        }

        public Guid GUID
        {
            get
            {
                // A missing key reads as default(Guid), which is Guid.Empty.
                return _credentialProperties.Keys.Contains("GUID") ? (Guid)_credentialProperties["GUID"] : default(Guid);
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["GUID"] = value;
                }
            }
        }

        public PersonnelAccessTypes AccessType
        {
            get
            {
                // Unlike ObjectID, PersonnelID and GUID, this getter and the remaining plain
                // getters have no missing-key fallback, so an absent key raises
                // KeyNotFoundException from the indexer.
                return (PersonnelAccessTypes)_credentialProperties["AccessType"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["AccessType"] = value;
                }
            }
        }

        public int ChuidFormatID
        {
            get
            {
                return (int)_credentialProperties["ChuidFormatID"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["ChuidFormatID"] = value;
                }
            }
        }

        public long FacilityCode
        {
            get
            {
                return (long)_credentialProperties["FacilityCode"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["FacilityCode"] = value;
                }
            }
        }

        public decimal CardNumber
        {
            get
            {
                // The value must be a boxed decimal; a boxed int or long stored under CardNumber
                // fails this unboxing cast.
                return (decimal)_credentialProperties["CardNumber"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["CardNumber"] = value;
                }
            }
        }

        public int IssueCode
        {
            get
            {
                return (int)_credentialProperties["IssueCode"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["IssueCode"] = value;
                }
            }
        }

        /// <summary>
        /// Returns true when now is outside the activation to expiration window, or when the window
        /// is inverted. Take now at noon: activation yesterday and expiration tomorrow pass all
        /// three checks and return false. Expiration an hour ago trips the first check. Expiration
        /// before activation trips the second, even if both dates are in the future. Activation
        /// tomorrow with expiration next week trips the third. All comparisons use DateTime.Now,
        /// which is local time.
        /// </summary>
        public bool IsExpired()
        {
            // Each read goes through the getters below, so a missing or non-DateTime value is
            // replaced by the current time at the moment of that read.
            if (ExpirationDateTime < DateTime.Now)
            {
                return true;
            }

            if (ExpirationDateTime < ActivationDateTime)
            {
                return true;
            }

            if (ActivationDateTime > DateTime.Now)
            {
                return true;
            }

            return false;
        }

        public string CHUID
        {
            get
            {
                return (string)_credentialProperties["CHUID"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["CHUID"] = value;
                }
            }
        }

        public int DecodedPIN
        {
            get
            {
                return (int)_credentialProperties["DecodedPIN"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["DecodedPIN"] = value;
                }
            }
        }

        public DateTime ActivationDateTime
        {
            get
            {
                try
                {
                    return (DateTime)_credentialProperties["ActivationDateTime"];
                }
                catch
                {
                    return DateTime.Now;

                }
            }
            set
            {
                lock(_credentialProperties)
                {
                    _credentialProperties["ActivationDateTime"] = value;
                }
            }
        }
        public DateTime ExpirationDateTime
        {
            get
            {
                try
                {
                    return (DateTime)_credentialProperties["ExpirationDateTime"];

                }
                catch
                {
                    return DateTime.Now;

                }
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["ExpirationDateTime"] = value;
                }
            }
        }

        public bool Stolen
        {
            get
            {
                return (bool)_credentialProperties["Stolen"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["Stolen"] = value;
                }
            }
        }
        public bool Lost
        {
            get
            {
                return (bool)_credentialProperties["Lost"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["Lost"] = value;
                }
            }
        }
        public bool Disabled
        {
            get
            {
                return (bool)_credentialProperties["Disabled"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["Disabled"] = value;
                }
            }
        }

        public bool Active
        {
            get
            {
                return (bool)_credentialProperties["Active"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["Active"] = value;
                }
            }
        }

        public bool IsExp
        {
            get
            {
                return (bool)_credentialProperties["IsExp"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["IsExp"] = value;
                }
            }
        }

        public bool DisabledByInactivity
        {
            get
            {
                return (bool)_credentialProperties["DisabledByInactivity"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["DisabledByInactivity"] = value;
                }
            }
        }

        public DateTime LastModifiedTime
        {
            get
            {
                // LastModifiedTime uses the same fallback to the current time as the activation
                // and expiration getters.
                try
                {
                    return (DateTime)_credentialProperties["LastModifiedTime"];
                }
                catch
                {
                    return DateTime.Now;
                }
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["LastModifiedTime"] = value;
                }
            }
        }

        /// <summary>
        /// Returns the backing dictionary itself, not a copy. Writes made through it do not take
        /// the lock that the setters use.
        /// </summary>
        public Dictionary<string, object> CredentialProperties
        {
            get
            {
                return _credentialProperties;
            }
        }


        #endregion

        #region Fields

        /// <summary>
        /// The single store for every property value. It is also the lock object for the setters
        /// and Dispose, and Dispose sets it to null.
        /// </summary>
        private Dictionary<string, object> _credentialProperties = new Dictionary<string, object>();

        #endregion

        /// <summary>
        /// Takes a local reference first so the lock has a non-null target even if another thread
        /// nulls the field in the meantime. It then rechecks the field inside the lock so only one
        /// caller clears it. A later Dispose call returns at the first null check.
        /// </summary>
        public void Dispose()
        {
            Dictionary<string, object> properties = _credentialProperties;
            if (properties == null)
            {
                return;
            }

            lock (properties)
            {
                if (_credentialProperties != null)
                {
                    _credentialProperties.Clear();
                    _credentialProperties = null;
                }
            }
        }

    }
}
