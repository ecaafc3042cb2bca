/*
 * Holds one personnel record as boxed values in a string-keyed dictionary, which the constructor
 * fills with eight fixed keys. Each typed property reads its key and casts the value back, and
 * each setter writes under a lock on that dictionary. PersonnelProperties exposes the dictionary
 * and can replace it, so the typed properties work only while it keeps all eight keys with
 * matching value types. Dispose clears the dictionary and sets it to null, after which any
 * property access throws.
 */
using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    public class TkPersonnelObject: IDisposable
    {
        /// <summary>
        /// A getter throws KeyNotFoundException when its key is missing, and its cast throws
        /// InvalidCastException when the stored value has another type.
        /// </summary>
        private Dictionary<string, object> _personnelProperties;

        /// <summary>
        /// The eight keys are distinct, so Add never meets a duplicate, and a new instance holds
        /// exactly these entries.
        /// </summary>
        public TkPersonnelObject(int ObjectID, string Name, int PIN,int DecodedPIN, bool Disabled, bool Noticed, bool AlternateShunt,ObjectKey Objectkey)
        {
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

        public Int32 ObjectID
        {
            // Unboxing needs an exact Int32 here, so a long stored under this key through
            // PersonnelProperties makes this cast throw.
            get { return (Int32)_personnelProperties["ObjectID"]; }
            set
            {
                // The indexer assignment adds the key if it is missing, so it also works after
                // PersonnelProperties has been swapped for a dictionary that lacks it.
                lock (_personnelProperties)
                {
                    _personnelProperties["ObjectID"] = value;
                }
            }
        }
        public string Name
        {
            get { return (String)_personnelProperties["Name"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["Name"] = value;
                }
            }
        }
        public int PIN
        {
            get { return (Int32)_personnelProperties["PIN"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["PIN"] = value;
                }
            }
        }
        public ObjectKey ObjectKey
        {
            get { return (ObjectKey)_personnelProperties["ObjectKey"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["ObjectKey"] = value;
                }
            }
        }
        public int DecodedPIN
        {
            get { return (Int32)_personnelProperties["DecodedPIN"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["DecodedPIN"] = value;
                }
            }
        }
        public bool Disabled
        {
            get { return (bool)_personnelProperties["Disabled"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["Disabled"] = value;
                }
            }
        }  
        public bool Noticed
        {
            get { return (bool)_personnelProperties["Noticed"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["Noticed"] = value;
                }
            }
        }
        public bool AlternateShunt
        {
            get { return (bool)_personnelProperties["AlternateShunt"]; }
            set
            {
                lock (_personnelProperties)
                {
                    _personnelProperties["AlternateShunt"] = value;
                }
            }
        }

        /// <summary>
        /// This returns the live dictionary, so changes made through it skip the setters' lock, and
        /// assigning a new dictionary changes what every property reads.
        /// </summary>
        public Dictionary<string, object> PersonnelProperties
        {
            get { return _personnelProperties; }
            set { _personnelProperties = value; }
        }

        public void Dispose()
        {
            // A local copy lets the null check and the lock use the same reference, even if
            // another thread sets the field to null in between.
            var properties = _personnelProperties;
            if (properties == null)
            {
                return;
            }
            lock (properties)
            {
                // This is checked again inside the lock because another Dispose call may have
                // cleared the field after the first check, so a repeated Dispose simply returns.
                if (_personnelProperties != null)
                {
                    _personnelProperties.Clear();
                    _personnelProperties = null;
                }
            }
        }
    }
}
