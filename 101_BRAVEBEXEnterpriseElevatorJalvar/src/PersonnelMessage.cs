using System;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages
{
    /// <summary>
    /// Represents a message for the Personnel information
    /// </summary>
    public class PersonnelMessage
    {
        /// <summary>
        /// ID
        /// </summary>
        public string PersonID { get; set; }

        /// <summary>
        /// Family name (Last name) (restricted to 16 ASCII Characters)
        /// </summary>
        public string FamilyName { get; set; }

        /// <summary>
        /// First name (restricted to 16 ASCII Characters)
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Company (restricted to 8 ASCII Characters)
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        /// Enterprise
        /// </summary>
        public string Enterprise { get; set; }

        /// <summary>
        /// Department (restricted to 16 ASCII Characters)
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Profile Name (restricted to 16 ASCII Characters)
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Batch Number 1
        /// </summary>
        public string BatchNumber1 { get; set; }

        /// <summary>
        /// Batch Number 2
        /// </summary>
        public string BatchNumber2 { get; set; }

        /// <summary>
        /// Batch Number 3
        /// </summary>
        public string BatchNumber3 { get; set; }

        /// <summary>
        /// Person entry date
        /// </summary>
        public string EntryDate { get; set; }

        /// <summary>
        /// Person exit date
        /// </summary>
        public string ExitDate { get; set; }

        /// <summary>
        /// Phone number - LIVE 10.0
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Home Floor - LIVE 10.0
        /// </summary>
        public string HomeFloor { get; set; }

        /// <summary>
        /// Last Modification time
        /// </summary>
        public DateTime LastModifiedTime { get; set; }
    }
}
