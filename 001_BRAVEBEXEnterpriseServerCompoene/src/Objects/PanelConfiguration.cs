/*
 * Holds connection and access settings for a panel as plain get/set properties over private
 * fields. Ports, intervals, timers and the address format are stored as given, with no validation.
 * The class has no XML attributes, so any XML written from it uses the property names as element
 * names.
 */
namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class PanelConfiguration
    {
        private int _panelType;
        private string _panelAccountNumber;
        private string _accessCode;
        private int _connectionType;
        private string _ipAddress;
        private int _alarmPort;
        private int _hearbeatInterval;
        private int _pgmOutputTimer;
        private string _installerCode;

        public PanelConfiguration()
        {

        }

        /// <summary>
        /// Parameters run in alphabetical order rather than field order. Several ints sit side by
        /// side (alarmPort, connectionType, hearbeatInterval), so a misplaced argument still
        /// compiles; check call sites against this order when editing.
        /// </summary>
        public PanelConfiguration(string accessCode, int alarmPort, int connectionType, int hearbeatInterval, string installerCode, string ipAddress
            , string panelAccountNumber, int panelType, int pgmOutputTimer)
        {
            this._accessCode = accessCode;
            this._alarmPort = alarmPort;
            this._connectionType = connectionType;
            this._hearbeatInterval = hearbeatInterval;
            this._installerCode = installerCode;
            this._ipAddress = ipAddress;
            this._panelAccountNumber = panelAccountNumber;
            this._panelType = panelType;
            this._pgmOutputTimer = pgmOutputTimer;
        }

        public int PanelType
        { get { return _panelType; } set { _panelType = value; } }

        public string PanelAccountNumber
        { get { return _panelAccountNumber; } set { _panelAccountNumber = value; } }

        /// <summary>
        /// The codes and the account number are strings, so leading zeros such as "0123" are kept
        /// as typed, where an int would drop them.
        /// </summary>
        public string AccessCode
        { get { return _accessCode; } set { _accessCode = value; } }
        public int ConnectionType
        { get { return _connectionType; } set { _connectionType = value; } }

        public string IpAddress
        { get { return _ipAddress; } set { _ipAddress = value; } }

        public int AlarmPort
        { get { return _alarmPort; } set { _alarmPort = value; } }

        public int HearbeatInterval
        { get { return _hearbeatInterval; } set { _hearbeatInterval = value; } }

        public int PgmOutputTimer
        { get { return _pgmOutputTimer; } set { _pgmOutputTimer = value; } }

        public string InstallerCode
        { get { return _installerCode; } set { _installerCode = value; } }
    }
}
