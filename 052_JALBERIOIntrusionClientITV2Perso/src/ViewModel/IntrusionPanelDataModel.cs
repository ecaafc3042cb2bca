/*
 * Serializable holder of one intrusion panel's settings: device ID, access code, account number,
 * name, user capacity and access-code length. It only stores values, so nothing here checks that
 * AccessCode has AccessCodelength characters or that MaxUsers is positive. The Serializable
 * attribute lets serializers that honour it persist all the private fields.
 */
using System;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel
{
    [Serializable]
    public class IntrusionPanelDataModel
    {
        /// <summary>
        /// Defaults to 0 until set, unlike the user model, whose DeviceID starts at 1.
        /// </summary>
        private int _deviceID;
        /// <summary>
        /// The string fields have no initializer, so on a fresh instance AccessCode,
        /// PanelAccountNumber and PanelName are null, not empty. Callers must handle null.
        /// </summary>
        private string _accessCode;
        private string _panelAccountNumber;
        private string _panelName;
        /// <summary>
        /// Defaults to 0 until set, as does the access-code length below.
        /// </summary>
        private int _maxUsers;
        private int _accessCodeLength;

        public IntrusionPanelDataModel()
        { }

        /// <summary>
        /// DeviceID
        /// </summary>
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

        /// <summary>
        /// AccessCode
        /// </summary>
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

        /// <summary>
        /// PanelAccountNumber
        /// </summary>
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

        /// <summary>
        /// PanelName
        /// </summary>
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

        /// <summary>
        /// MaxUsers
        /// </summary>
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
        /// AccessCodelength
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
