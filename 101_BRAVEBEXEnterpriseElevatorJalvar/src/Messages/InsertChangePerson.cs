using System.Text;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ProtocolMessages.Messages
{
    /// <summary>
    /// Represents a message for the Insert Change Person
    /// </summary>
    public class InsertChangePerson : IMessage
    {
        /// <summary>
        /// Represents a message for the MessageHeader
        /// </summary>
        public MessageHeader MessageHeader { get; set; }

        /// <summary>
        ///  Represents a message for Personnel
        /// </summary>
        public PersonnelMessage Personnel { get; set; }

        /// <summary>
        /// Represents the Protocol version.
        /// </summary>
        public ProtocolVersionEnum ProtocolVersion { get; set; }

        /// <summary>
        /// The Class constructor is used for the initlaization purpose
        /// </summary>
        public InsertChangePerson()
        {
            // Personnel is created up front so that Serialize does not hit a null reference when
            // no personnel record is assigned.
            this.MessageHeader = new MessageHeader(FunctionTypes.InsertChangePersonNack);
            this.Personnel = new PersonnelMessage();
        }
        #region IMessage

        /// <summary>
        /// Serializes the specified redirect message parameters.
        /// </summary>
        /// <returns></returns>
        public byte[] Serialize()
        {
            byte[] messageHeader = this.MessageHeader.Serialize();
            // Twelve fields are written in a fixed order, each ending with a pipe. Null fields
            // become empty fields, and the text is not trimmed to the lengths noted on
            // PersonnelMessage.
            string bodyText = this.Personnel.PersonID + "|" + Personnel.FamilyName + "|" + Personnel.FirstName + "|" + Personnel.Company + "|" + Personnel.Enterprise + "|" + Personnel.Department + "|" + Personnel.ProfileName + "|" + Personnel.BatchNumber1 + "|" + Personnel.BatchNumber2 + "|" + Personnel.BatchNumber3 + "|" + Personnel.EntryDate + "|" + Personnel.ExitDate + "|";
            // Only v10 appends phone number and home floor, giving fourteen fields; every other
            // version sends twelve.
            if (ProtocolVersion == ProtocolVersionEnum.v10)
            {
                bodyText = bodyText + Personnel.PhoneNumber + "|" + Personnel.HomeFloor + "|";
            }
            return Helper.Combine(messageHeader, Encoding.ASCII.GetBytes(bodyText));
        }

        /// <summary>
        /// Deserialize the specified data.
        /// </summary>
        /// <param name="byteMsg"></param>
        public void DeSerialize(byte[] byteMsg)
        {
            MessageHeader.DeSerialize(byteMsg);
        }

        #endregion IMessage
    }
}
