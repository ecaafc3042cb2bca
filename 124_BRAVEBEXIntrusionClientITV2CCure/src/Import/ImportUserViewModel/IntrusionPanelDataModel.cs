/*
 * Data holder for one intrusion panel: device ID, access code, account number, name, maximum users
 * and access code length. It appears as the value type in the int-keyed map passed to
 * UpdatePanelsForUserImport. Nothing checks or bounds the values set here.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{
    public class IntrusionPanelDataModel
    {
        /// <summary>
        /// Int fields start at 0 and string fields at null until they are assigned.
        /// </summary>
        private int _deviceID;
        private string _accessCode;
        private string _panelAccountNumber;
        private string _panelName;
        private int _maxUsers;
        private int _accessCodeLength;



        public IntrusionPanelDataModel()
        {
        }

        public int DeviceID
        {
            get
            {
                return _deviceID;
            }

            set
            {
                _deviceID = value;
            }
        }

        public string AccessCode
        {
            get
            {
                return _accessCode;
            }

            set
            {
                _accessCode = value;
            }
        }

        public string PanelAccountNumber
        {
            get
            {
                return _panelAccountNumber;
            }

            set
            {
                _panelAccountNumber = value;
            }
        }

        public string PanelName
        {
            get
            {
                return _panelName;
            }

            set
            {
                _panelName = value;
            }
        }
        public int MaxUsers
        {
            get
            {
                return _maxUsers;
            }

            set
            {
                _maxUsers = value;
            }
        }

        /// <summary>
        /// The property name is cased differently from its field, AccessCodelength versus
        /// _accessCodeLength. Callers must use this exact spelling.
        /// </summary>
        public int AccessCodelength
        {
            get
            {
                return _accessCodeLength;
            }

            set
            {
                _accessCodeLength = value;
            }
        }
    }
}
