using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This object is used to store Personnel data record before sending it to kiosk.
    /// </summary>
    public class OtisPersonnelObject : IDisposable
    {
        /// <summary>
        /// Dictionary object to store Personnel properties for OTIS Driver. 
        /// </summary>
        private Dictionary<string, object> _personnelProperties;
        /// <summary>
        /// Create a new instance of OtisPersonnelObject
        /// </summary>
        /// <param name="ObjectID">CRF object id</param>
        /// <param name="Name">Personnel name</param>
        /// <param name="PIN">PIN</param>
        /// <param name="DecodedPIN">Decoded PIN</param>
        /// <param name="Disabled">Personnel disable</param>
        /// <param name="Noticed">Personnel Noticed</param>
        /// <param name="AlternateShunt">AlternateShunt</param>
        /// <param name="Objectkey">CRF object key </param>
        public OtisPersonnelObject (int ObjectID,           
            string Name,           
            int PIN,           
            int DecodedPIN,           
            bool Disabled,           
            bool Noticed,           
            bool AlternateShunt,
            ObjectKey Objectkey)
	{
        // Every value is kept in one dictionary under fixed keys. Each property reads and writes
        // its own key, so the key strings must match exactly.
        _personnelProperties = new Dictionary<string, object>();    
        _personnelProperties.Add("ObjectID", ObjectID);    
        _personnelProperties.Add("Name", Name);    
        _personnelProperties.Add("PIN", PIN);    
        _personnelProperties.Add("DecodedPIN", DecodedPIN);    
        _personnelProperties.Add("Disabled", Disabled);    
        _personnelProperties.Add("Noticed", Noticed);    
        _personnelProperties.Add("AlternateShunt", AlternateShunt);    
        _personnelProperties.Add("ObjectKey", Objectkey);
	}
    /// <summary>
    /// CRF Object Id
    /// </summary>
    public int ObjectID 
    { 
        get 
        {
             // Getters read without taking the lock. After Dispose the dictionary is null and
             // every getter throws NullReferenceException.
             return (int)_personnelProperties["ObjectID"];
        } 
        set 
        {
            // Setters lock the dictionary itself, so writes from different threads are serialized
            // against each other and against Dispose.
            lock (_personnelProperties)
             {
                 _personnelProperties["ObjectID"] = value;
             }
        
        } 
    }
    /// <summary>
    /// personnel name
    /// </summary>
    public string Name 
    { 
        get 
        {
            return (string)_personnelProperties["Name"];
        } 
        set 
        {
            lock (_personnelProperties)
            {
                _personnelProperties["Name"] = value;
            }
        } 
    }
    /// <summary>
    /// personnel PIN number.
    /// </summary>
    public int PIN 
    { 
        get 
        {
            return (int)_personnelProperties["PIN"];
        } 
        set 
        {
            lock (_personnelProperties)
            {
                _personnelProperties["PIN"] = value;
            }
                
        
        } 
    }
    /// <summary>
    /// an object that is equal to the identity of the object
    /// </summary>
    public ObjectKey ObjectKey 
    { 
        get
        {
            return (ObjectKey)_personnelProperties["ObjectKey"];
        }
        set
        {
            lock (_personnelProperties)
            {
                _personnelProperties["ObjectKey"] = value;
            }
        }
    }
    /// <summary>
    /// personnel decoded PIN number
    /// </summary>
    public int DecodedPIN
    {
        get
        {
            return (int)_personnelProperties["DecodedPIN"];
        }
        set
        {
            lock (_personnelProperties)
            {
                _personnelProperties["DecodedPIN"] = value;
            }
        }
    }
    /// <summary>
    /// whether the personnel record is disabled
    /// </summary>
    public bool Disabled
    {
        get
        {
            return (bool)_personnelProperties["Disabled"];
        }
        set
        {
            lock (_personnelProperties)
            {
                _personnelProperties["Disabled"] = value;
            }
        }
    }
    /// <summary>
    /// whether the personnel is flagged as noticed
    /// </summary>
    public bool Noticed
    {
        get
        {
            return (bool)_personnelProperties["Noticed"];
        }
        set
        {
            lock (_personnelProperties)
            {
                _personnelProperties["Noticed"] = value;
            }
        }
    }
    /// <summary>
    /// insted shunting and unshunting if the folr shunt in the normal shunt are used
    /// </summary>
    public bool AlternateShunt
    {
        get
        {
            return (bool)_personnelProperties["AlternateShunt"];
        }
        set
        {
            lock (_personnelProperties)
            {
                _personnelProperties["AlternateShunt"] = value;
            }
        }
    }
    /// <summary>
    /// This exposes the live dictionary, not a copy. Changes made through it bypass the setters'
    /// lock, and assigning it replaces the backing store for every property.
    /// </summary>
    public Dictionary<string, object> PersonnelProperties
    {
        get
        {
            return _personnelProperties;
        }
        set
        {
            _personnelProperties = value;
        }
    }
        /// <summary>
        /// Releases objects load to reduce memory size
        /// </summary>
        public void Dispose()
        {
            // The field is copied first so the lock is taken on a non-null object even if another
            // thread clears the field. The second check inside the lock makes a repeated Dispose a
            // no-op.
            var properties = _personnelProperties;
            if (properties == null)
                return;
            lock(properties)
            if (_personnelProperties != null)
            {
                _personnelProperties.Clear();
                // Setting the field to null marks the object disposed. Later property access
                // throws instead of returning stale values.
                _personnelProperties = null;
            }
        }
    }
}
