/*
 * Mutable holder of one person's details as a panel user, filled by callers and handed to the
 * actions through setUserDetails. The update action reads guid, LastName, FirstName, PanelName,
 * Userpin, IsSystemContact and DeviceID. The remove action reads guid and DeviceID, and the create
 * action copies Userpin and IsSystemContact onto the user it builds. Every property is a plain
 * pass-through with no checks, so any string can be set to null even though each starts empty.
 */
using System;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel
{
    public class ITV2PersonnelExtUserModel
    {
        /// <summary>
        /// Defaults to false. The create and update actions copy it to the user's SystemContact as
        /// is.
        /// </summary>
        bool _IsSystemContact;
        string _UserName = string.Empty;
        /// <summary>
        /// Starts at -1. The update and remove actions parse the index from the string given to
        /// setUserDetails, not from this property.
        /// </summary>
        int _Userindex = -1;
        /// <summary>
        /// Copied unchanged into UserPin by create and update; nothing here checks its length or
        /// digits.
        /// </summary>
        string _Userpin = string.Empty;
        string _Firstname = string.Empty;
        string _Lastname = string.Empty;
        int _UserObjectID = -1;
        string _ExternalObjectID = string.Empty;
        /// <summary>
        /// Remove deletes only when the stored user's PersonnelGUID equals this value, and update
        /// writes it onto the user.
        /// </summary>
        Guid _guid = Guid.Empty;
        /// <summary>
        /// Becomes the third part of the name that update builds for the user.
        /// </summary>
        string _PanelName = string.Empty;
        /// <summary>
        /// Starts at 1 rather than 0, so a model whose device was never set still looks up users on
        /// device 1 in update and remove.
        /// </summary>
        int _DeviceID = 1;

        public ITV2PersonnelExtUserModel()
        { }

        /// <summary>
        /// Name of User
        /// </summary>
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        /// <summary>
        /// First Name of User
        /// </summary>
        public string FirstName
        {
            get
            {
                return _Firstname;
            }
            set
            {
                _Firstname = value;
            }
        }

        /// <summary>
        /// Last Name of User
        /// </summary>
        public string LastName
        {
            get
            {
                return _Lastname;
            }
            set
            {
                _Lastname = value;
            }
        }

        /// <summary>
        /// Index of User.
        /// </summary>
        public int Userindex
        {
            get
            {
                return _Userindex;
            }
            set
            {
                _Userindex = value;
            }
        }

        /// <summary>
        /// Object ID of User.
        /// </summary>
        public int UserObjectID
        {
            get
            {
                return _UserObjectID;
            }
            set
            {
                _UserObjectID = value;
            }
        }

        /// <summary>
        /// PIN of User.
        /// </summary>
        public string Userpin
        {
            get
            {
                return _Userpin;
            }
            set
            {
                _Userpin = value;
            }
        }

        /// <summary>
        /// External Object ID of User.
        /// </summary>
        public string ExternalObjectID
        {
            get
            {
                return _ExternalObjectID;
            }
            set
            {
                _ExternalObjectID = value;
            }
        }

        /// <summary>
        /// guid of User.
        /// </summary>
        public Guid guid
        {
            get
            {
                return _guid;
            }
            set
            {
                _guid = value;
            }
        }



        /// <summary>
        /// IsSystemContact of User.
        /// </summary>
        public bool IsSystemContact
        {
            get
            {
                return _IsSystemContact;
            }
            set
            {
                _IsSystemContact = value;
            }
        }

        public string PanelName
        {
            set
            {
                _PanelName = value;
            }
            get
            {
                return _PanelName;
            }
        }

        public int DeviceID
        {
            set
            {
                _DeviceID = value;
            }
            get
            {
                return _DeviceID;
            }
        }

    }
}
