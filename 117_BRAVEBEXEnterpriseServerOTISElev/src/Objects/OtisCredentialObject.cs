#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// OtisCredentialObject represents the otis credential object in C-Cure and holds all the properties.
    /// </summary>
    public class OtisCredentialObject : IDisposable
    {
        /// <summary>
        /// holds the properties collection.
        /// </summary>
        private Dictionary<string, object> _credentialProperties = new Dictionary<string, object>();
        
        /// <summary>
        /// This property gets or sets the ObjectID data member.
        /// </summary>
        public int ObjectID
        {
            get
            {
                // A missing ObjectID reads as int.MinValue instead of throwing; the constructor
                // always adds the key, so a stored null would still fail the cast.
                return _credentialProperties.Keys.Contains("ObjectID") ? (int) _credentialProperties["ObjectID"] : int.MinValue;
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["ObjectID"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the PersonnelID data member.
        /// </summary>
        public int PersonnelID
        {
            get
            {
                return _credentialProperties.Keys.Contains("PersonnelID") ? (int) _credentialProperties["PersonnelID"] : int.MinValue; 
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["PersonnelID"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the _guid data member.
        /// </summary>
        public Guid GUID
        {
            get
            {
                // A missing GUID reads as Guid.Empty.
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

        /// <summary>
        /// This property gets or sets the AccessType data member.
        /// </summary>
        public PersonnelAccessTypes AccessType
        {
            get
            {
                // From here on, getters index directly, so a missing key throws
                // KeyNotFoundException and a stored null or wrong boxed type throws on the cast.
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

        /// <summary>
        /// This property gets or sets the chuid format id.
        /// </summary>
        public int ChuidFormatID
        {
            get
            {
                return (int) _credentialProperties["ChuidFormatID"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["ChuidFormatID"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the FacilityCode data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __cardNumber data member.
        /// </summary>
        public decimal CardNumber
        {
            get
            {
                return (decimal) _credentialProperties["CardNumber"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["CardNumber"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the __issueCode data member.
        /// </summary>
        public int IssueCode
        {
            get
            {
                return (int) _credentialProperties["IssueCode"];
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
        /// Checks if the credential has been expired.
        /// </summary>
        /// <returns>true if the credential has expired, false otherwise.</returns>
        public bool IsExpired()
        {
            
            // Equal dates count as expired unless the AllowActivationEqualExpiration setting is
            // on; the setting applies at any time of day.
            if (ExpirationDateTime == ActivationDateTime)
            {
                if (ElevatorDriver.ElevatorDriverInstance.ActivationSameAsExpiry)
                {
                    return false;
                }
                return true;
            }
            if (ExpirationDateTime > ActivationDateTime)
            {
                // Normal window: valid only while now is strictly after activation and strictly
                // before expiration. With activation at 09:00 and expiration at 17:00, a check at
                // 17:00 is expired.
                if (ExpirationDateTime <= DateTime.Now || ActivationDateTime >= DateTime.Now)
                {
                    return true;
                }
            }
            else
            {
                // Expiration before activation is the inverted case. With
                // AllowActivationAfterExpiration on, the credential is valid once activation has
                // passed; otherwise it is expired until after activation.
                if (ElevatorDriver.ElevatorDriverInstance.ActivationPostExpiry)
                {
                    if (ActivationDateTime <= DateTime.Now)
                    {
                        return false;
                    }
                }
                else
                {
                    if (ActivationDateTime >= DateTime.Now)
                    {
                        return true;
                    }
                }
                // Reached only in the inverted case when the checks above have not decided; by
                // then activation is in the future with the setting on, or in the past with it
                // off, and the credential is valid only while expiration is still in the future.
                if (ExpirationDateTime <= DateTime.Now)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// This property gets or sets the CHUID data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __decodedPIN data member.
        /// </summary>
        public int DecodedPIN
        {
            get
            {
                return (int) _credentialProperties["DecodedPIN"];
            }
            set
            {
                lock (_credentialProperties)
                {
                    _credentialProperties["DecodedPIN"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the __activationDateTime data member.
        /// </summary>
        public DateTime ActivationDateTime
        {
            get
            {
                try
                {
                    // A missing key or a value that is not a DateTime reads as the current time,
                    // which makes IsExpired treat unset dates as equal.
                    return (DateTime) _credentialProperties["ActivationDateTime"];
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
                    _credentialProperties["ActivationDateTime"] = value;
                }
            }
        }

        /// <summary>
        /// This property gets or sets the __expirationDateTime data member.
        /// </summary>
        public DateTime ExpirationDateTime
        {
            get
            {
                try
                {
                    // Same fallback to the current time as ActivationDateTime; if both dates are
                    // unset they are read at slightly different moments and need not compare
                    // equal.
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

        /// <summary>
        /// This property gets or sets the __stolen data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __lost data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __disabled data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __active data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __isExp data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __disabledByInactivity data member.
        /// </summary>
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

        /// <summary>
        /// This property gets or sets the __lastModifiedTime data member.
        /// </summary>
        public DateTime LastModifiedTime
        {
            get
            {
                try
                {
                    // A missing or invalid value reads as the current time, not as an error.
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
        /// This property gets the credentialProperties data member.
        /// </summary>
        public Dictionary<string, object> CredentialProperties
        {
            get
            {
                // The live dictionary is returned, so callers can change it without taking the
                // lock the setters use.
                return _credentialProperties;
            }
        }

        /// <summary>
        /// disposes the credential object
        /// </summary>
        public void Dispose()
        {
            // Locking on the dictionary and then setting it to null means a second Dispose throws
            // ArgumentNullException at the lock, and any property used after Dispose throws.
            lock (_credentialProperties)
            {
                if (_credentialProperties != null)
                {
                    _credentialProperties.Clear();
                    _credentialProperties = null;
                }
            }
        }


        /// <summary>
        /// This method is to get/set the CredentialObject properties
        /// </summary>
        /// <param name="ObjectID">ID</param>
        /// <param name="PersonnelID">PersonnelID</param>
        /// <param name="GUID">GUID</param>
        /// <param name="AccessType">AccessType</param>
        /// <param name="ChuidFormatID">ChuidFormatID</param>
        /// <param name="FacilityCode">FacilityCode</param>
        /// <param name="CardNumber">CardNumber.</param>
        /// <param name="IssueCode">IssueCode</param>
        /// <param name="DecodedPIN">DecodedPIN</param>
        /// <param name="ActivationDateTime">ActivationDateTime</param>
        /// <param name="ExpirationDateTime">ExpirationDateTime</param>
        /// <param name="Stolen">Stolen</param>
        /// <param name="Lost">Lost</param>
        /// <param name="Disabled">Disabled</param>
        /// <param name="LastModifiedTime">LastModifiedTime</param>
        /// <param name="active">Active</param>
        /// <param name="isExp">IsExp</param>
        /// <param name="disabledByInactivity">Disabled Reason</param>
        /// <param name="chuid">CHUID</param>
        public OtisCredentialObject(object ObjectID, object PersonnelID, object GUID, object AccessType, 
            object ChuidFormatID, object FacilityCode, object CardNumber, object IssueCode, object DecodedPIN, 
            object ActivationDateTime, object ExpirationDateTime, object Stolen, object Lost, 
            object Disabled, object LastModifiedTime, bool active, bool isExp, bool disabledByInactivity, string chuid)
        {
            // This will insert the properties of the credential object into the hashtable.
            _credentialProperties.Add("ObjectID", ObjectID);
            // Every key is added here even when its value is null, so the Keys.Contains defaults
            // in the ObjectID, PersonnelID and GUID getters only apply once a key has been removed
            // from the exposed dictionary.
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
    }
}
