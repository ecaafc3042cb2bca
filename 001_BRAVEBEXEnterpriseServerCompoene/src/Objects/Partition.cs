/*
 * A partition pairs its number with a PartitionConfiguration of account settings and entry and
 * exit delays, and inherits IsEnabled. Partition sets its XML element names explicitly, while
 * PartitionConfiguration is written under its property names.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class Partition : BaseObject
    {
        private int _groupNumber;
        private PartitionConfiguration _configuration;

        public Partition()
        {

        }
            
        public Partition(int groupNumber, PartitionConfiguration partitionConfiguration)
        {
            this.GroupNumber = groupNumber;
            this.Configuration = partitionConfiguration;
        }

        /// <summary>
        /// The element name PartitionNumber differs from the property name GroupNumber. XML files
        /// must use PartitionNumber, and renaming the property does not change the element.
        /// </summary>
        [XmlElement(ElementName = "PartitionNumber")]
        public int GroupNumber
        { get { return _groupNumber; } set { _groupNumber = value; } }


        [XmlElement(ElementName = "Configuration")]
        public PartitionConfiguration Configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
    }

    public class PartitionConfiguration
    {
        private int _accountNumber;
        private int _accountCode;
        private int _entryDelay1;
        private int _entryDelay2;
        private int _exitDelay1;

        public PartitionConfiguration()
        {

        }

        /// <summary>
        /// accountCode comes before accountNumber, the reverse of the field and property order. All
        /// five parameters are ints, so swapped arguments compile without error.
        /// </summary>
        public PartitionConfiguration(int accountCode, int accountNumber, int entryDelay1, int entryDelay2, int exitDelay1)
        {
            this._accountCode = accountCode;
            this._accountNumber = accountNumber;
            this._entryDelay1 = entryDelay1;
            this._entryDelay2 = entryDelay2;
            this._exitDelay1 = exitDelay1;

        }

        public int AccountNumber
        { get { return _accountNumber; } set { _accountNumber = value; } }

        public int AccountCode
        { get { return _accountCode; } set { _accountCode = value; } }

        /// <summary>
        /// Delays are plain ints with no unit or range check in this class; zero is also the value
        /// the parameterless constructor leaves.
        /// </summary>
        public int EntryDelay1
        { get { return _entryDelay1; } set { _entryDelay1 = value; } }

        public int EntryDelay2
        { get { return _entryDelay2; } set { _entryDelay2 = value; } }

        public int ExitDelay1
        { get { return _exitDelay1; } set { _exitDelay1 = value; } }
    }
}
