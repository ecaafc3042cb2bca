/*
 * Holds one user record read during import: names, index, pin, object IDs, a Guid, a
 * system-contact value and a panel name.
 */
using System;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{

    public class Itv2UserModel
    {
        /// <summary>
        /// String fields start as empty strings rather than null, so a fresh model returns "" for
        /// them. They can still become null, because the setters do not check what they store.
        /// </summary>
        private string _UserName = string.Empty;
        /// <summary>
        /// Starts at -1 rather than 0, so an unset index is distinguishable from a real index of 0.
        /// </summary>
        private int _Userindex = -1;
        private string _Userpin = string.Empty;
        private string _Firstname = string.Empty;
        private string _Lastname = string.Empty;
        /// <summary>
        /// Also starts at -1 for the same reason, so that 0 is never mistaken for "unset".
        /// </summary>
        private int _UserObjectID = -1;

        private string _ExternalObjectID = string.Empty;
        /// <summary>
        /// Stays Guid.Empty until a value is assigned.
        /// </summary>
        private Guid _guid = Guid.Empty;
        /// <summary>
        /// Held as a string, not a bool, so its meaning rests on whatever text the import assigns
        /// to it.
        /// </summary>
        private string _IsSystemContact = string.Empty;
        private string _PanelName = string.Empty;

        public Itv2UserModel()
        {

        }

        public string UserName
        {
            set
            {
                _UserName = value;
            }
            get
            {
                return _UserName;
            }

        }
        public string FirstName
        {
            set
            {
                _Firstname = value;
            }
            get
            {
                return _Firstname;
            }

        }

        public string LastName
        {
            set
            {
                _Lastname = value;
            }
            get
            {
                return _Lastname;
            }

        }
        public int Userindex
        {
            set
            {
                _Userindex = value;
            }
            get
            {
                return _Userindex;
            }

        }
        public int UserObjectID
        {
            set
            {
                _UserObjectID = value;
            }
            get
            {
                return _UserObjectID;
            }

        }

        public string Userpin
        {
            set
            {
                _Userpin = value;
            }
            get
            {
                return _Userpin;
            }
        }
        public string ExternalObjectID
        {
            set
            {
                _ExternalObjectID = value;
            }
            get
            {
                return _ExternalObjectID;
            }
        }
        public Guid guid
        {
            set
            {
                _guid = value;
            }
            get
            {
                return _guid;
            }
        }
        public string IsSystemContact
        {
            set
            {
                _IsSystemContact = value;
            }
            get
            {
                return _IsSystemContact;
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
    }



}
