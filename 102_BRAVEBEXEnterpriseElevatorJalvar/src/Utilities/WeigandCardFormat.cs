using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent.Utilities
{
    /// <summary>
    /// This class provides functionality to get a weigand card number for elevator 
    /// using card formats assigned to them
    /// </summary>
    public class WeigandCardFormat
    {

        #region Members

        /// <summary>
        /// Stores error message
        /// </summary>
        public string ErrorMessage = string.Empty;

        /// <summary>
        /// stores weigand card number in Hex
        /// </summary>
        private string _weigandHexCardNumber = string.Empty;

        /// <summary>
        /// Stores weigand card number in binary form
        /// </summary>
        private StringBuilder _weigandBinaryCardNumber;

        /// <summary>
        /// Stores true if generation of card number is successful
        /// </summary>
        public bool IsSuccess;

        #endregion

        #region Properties

        /// <summary>
        /// Card format type to create either 56 bit or 64 bit card number
        /// </summary>
        private CardFormatTypeEnum CardFormatType { get; set; }

        /// <summary>
        /// Stores credential used to create weigand number
        /// </summary>
        private ICredential Credential { get; set; }

        /// <summary>
        /// Stores decoding format used to create weigand number
        /// </summary>
        private ICardFormat CardFormat { get; set; }

        #endregion
        /// <summary>
        /// Gets card format for the given object id and clearance name
        /// </summary>
        /// <param name="jalvaroObjectId">Jalvaro  object id</param>
        /// <param name="clearanceName">clearance name</param>
        /// <returns>card format if found else null</returns>
        public CardFormat GetCardFormat(int jalvaroObjectId, string clearanceName)
        {
            try
            {
                //Get clearance
                var clearances = ClientServerConnection.Instance.FindCollection(typeof (Clearance),
                    "Name = ?", new[] {(object) clearanceName}, new[] {"ObjectID"}) as DataServiceCollection;
                if (clearances != null && clearances.Count > 0)
                {
                    var dbClearance = clearances[0] as Clearance;
                    if (dbClearance != null)
                    {
                        //Get jalvaro clearance objects
                        var jalvaroClearances = ClientServerConnection.Instance.FindCollection(
                            typeof (JalvaroClearance),
                            "JalvaroElevatorObjectID = ? and ClearanceID = ?", new object[] {jalvaroObjectId,dbClearance.ObjectID},
                            new[] {"CardFormatID"}) as DataServiceCollection;
                        if (jalvaroClearances!=null && jalvaroClearances.Count>0)
                        {
                            var jalvaroClearance = jalvaroClearances[0] as JalvaroClearance;
                            if (jalvaroClearance != null)
                            {
                                if (jalvaroClearance.CardFormatID.HasValue)
                                {
                                    //Get card format for the card format id in the clearance and jalvaro elevator id
                                    var cardFormats= ClientServerConnection.Instance.FindCollection(
                                        typeof(LanneDex.NextGen.Common.SecurityObjects.CardFormat), "ObjectID = ?",
                                        new object[] { jalvaroClearance.CardFormatID.Value }) as DataServiceCollection;

                                    if (cardFormats!=null && cardFormats.Count>0)
                                    {
                                        return cardFormats[0] as CardFormat;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var log = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: WeigandCardFormat.GetCardFormat().Exception Details: {0}", ex.Message);
                Helper.WriteErrorLog(log);
                Helper.WriteTraceLog(log);
            }
            return null;
        }

        /// <summary>
        /// Gets weigand card number for the given credential from the selected card format
        /// </summary>
        /// <param name="formatType">format type for card number</param>
        /// <param name="credential">credential selected </param>
        /// <param name="cardFormat">selected card format</param>
        /// <param name="weigandHexCardNumber">out param weigand card number</param>
        /// <returns>true if successful else false</returns>
        public bool GetWeigandCardNumber(CardFormatTypeEnum formatType, ICredential credential, ICardFormat cardFormat, out string weigandHexCardNumber)
        {
            //initialize the settings if parameters are valid
            CardFormatType = formatType;
            CardFormat = cardFormat??
                         throw new ArgumentNullException(typeof (LanneDex.NextGen.Common.SecurityObjects.CardFormat).FullName);
            Credential = credential??
                        throw new ArgumentNullException(typeof (LanneDex.NextGen.Common.SecurityObjects.Credential).FullName);

            //create weigand binary card number
            _weigandBinaryCardNumber = new StringBuilder(new string('0',CardFormat.Length));

            //decode card credentials into card data fields by replacing the corresponding positions in weigand binary card number
            IsSuccess = ProcessDataFieldsToWeigand(out ErrorMessage);
            if (IsSuccess)
            {
                //generat parity bit and place it in proper position in the weigand binary card number
                ProcessParityBitToWeigand();

                //resize weigand binary card number and reverse it if mentioned
                ResizeTheCardNumberAndReverse(CardFormat.ReversibleRead == ReverseReadType.Hex);

                //convert the weigand number to Hex finally
                ConvertBinaryStringToHexString();
            }
            weigandHexCardNumber = _weigandHexCardNumber;
            return IsSuccess;
        }

        /// <summary>
        /// Process card data fields into the weigand card number binary values
        /// </summary>
        public bool ProcessDataFieldsToWeigand(out string error)
        {
            var result = true;
            error = string.Empty;
            foreach (var cardFormatField in CardFormat.CardFormatFields)
            {
                switch (cardFormatField.FieldType)
                {
                    case CardFormatFieldType.FixedValue:
                    case CardFormatFieldType.FixedNumber:
                    case CardFormatFieldType.ADM:
                    {
                        result = ProcessIntegerNumbersToWeigand(ProcessBinaryValues(cardFormatField.FieldData).First(),
                            cardFormatField, true);
                        break;
                    }

                    default:
                    {
                        if (cardFormatField.CredentialFieldType == CredentialFieldId.AgencyCode)
                        {
                            result = ProcessIntegerNumbersToWeigand(Credential.AgencyCode, cardFormatField);
                        }
                        else
                        {
                            switch (GetCredentialFieldId(cardFormatField))
                            {
                                case CredentialFieldId.FacilityCode:
                                {
                                    result = ProcessIntegerNumbersToWeigand(Credential.FacilityCode, cardFormatField);
                                    break;
                                }

                                case CredentialFieldId.IssueCode:
                                {
                                    result = ProcessIntegerNumbersToWeigand((long)Credential.IssueCode, cardFormatField);
                                    break;
                                }

                                case CredentialFieldId.CardNumber:
                                {
                                    result = ProcessIntegerNumbersToWeigand(Credential.CardNumber, cardFormatField);
                                    break;
                                }
                            }
                        }
                        break;
                    }
                }

                if (!result)
                {
                    error = string.Format("{0} value doesn't match {1} specification",
                        cardFormatField.FieldType, CardFormat.Name);
                }

                if (!result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the credential field mapped to the given card format field
        /// </summary>
        private CredentialFieldId GetCredentialFieldId(ICardFormatField cardFormatField)
        {
            if (cardFormatField != null)
            {
                if ((cardFormatField.FieldType == CardFormatFieldType.Checksum &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.AgencyCodeBitField) ||
                    (cardFormatField.FieldType == CardFormatFieldType.Checksum &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.CardNumber))
                {
                    return CredentialFieldId.CardNumber;
                }
                if ((cardFormatField.FieldType == CardFormatFieldType.FacilityCode &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.AgencyCodeBitField) ||
                    (cardFormatField.FieldType == CardFormatFieldType.Checksum &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.FacilityCode))
                {
                    return CredentialFieldId.FacilityCode;
                }
                if ((cardFormatField.FieldType == CardFormatFieldType.IssueCode &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.AgencyCodeBitField) ||
                    (cardFormatField.FieldType == CardFormatFieldType.Checksum &&
                     cardFormatField.CredentialFieldType == CredentialFieldId.IssueCode))
                {
                    return CredentialFieldId.IssueCode;
                }
                return cardFormatField.CredentialFieldType;
            }
            return CredentialFieldId.AgencyCodeBitField;
        }

        /// <summary>
        /// Generates parity bit and replaces hex string
        /// with the corresponding position
        /// </summary>
        private void ProcessParityBitToWeigand()
        {
            foreach (var cardFormatField in CardFormat.CardFormatFields.Select(type => type as CardFormatField))
            {
                if (cardFormatField != null)
                {
                    //generate parity bit if card format field type is odd or even card format field types only.
                    if (cardFormatField.FieldType == CardFormatFieldType.Odd ||
                        cardFormatField.FieldType == CardFormatFieldType.Even)
                    {
                        var parityBit = '0';
                        var oneBitCounts = 0;
                        //parity start is 1 based so reduce by 1 for array access
                        var parityStart = cardFormatField.ParityStart - 1;

                        //caching the bit array from field data
                        var cachedCardFieldData = new BitArray(cardFormatField.FieldData);

                        //count 1 s from all the binary bits marked in card format field data
                        for (var index = 0;
                            index < _weigandBinaryCardNumber.Length && index < cachedCardFieldData.Length;
                            index++)
                        {
                            if (index != parityStart && cachedCardFieldData.Get(index) &&
                                _weigandBinaryCardNumber[index] == '1')
                            {
                                oneBitCounts++;
                            }
                        }

                        //determine the parity bit position is either 0 or 1
                        if ((cardFormatField.FieldType == CardFormatFieldType.Odd && oneBitCounts%2 == 0) ||
                            (cardFormatField.FieldType == CardFormatFieldType.Even && oneBitCounts%2 != 0))
                        {
                            parityBit = '1';
                        }
                        _weigandBinaryCardNumber.Remove(parityStart, 1);
                        _weigandBinaryCardNumber.Insert(parityStart, parityBit.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Processes integer of or long to weigand binary card format
        /// </summary>
        /// <param name="value">value to process</param>
        /// <param name="cardFormatField">card format for the weigand data to embed in the weigand number based on position</param>
        /// <param name="isFieldData">true if the value is fixed data</param>
        /// <returns>true if no error</returns>
        private bool ProcessIntegerNumbersToWeigand(long value, ICardFormatField cardFormatField, bool isFieldData = false)
        {
            var binaryCardValue = "0";
            var result = true;

            //if value greater than 0 or fixed data value then just Convert to binary
            if (value > 0 || isFieldData)
            {
                binaryCardValue = Convert.ToString(value, 2);
            }
            else //get the fixed data value from the fields
            {
                //clears first byte only from the given bit array
                var data = this.ProcessBinaryValues(cardFormatField.FieldData).FirstOrDefault();

                //binary bit will exists only if it is greater than 0
                if (data > 0)
                {
                    binaryCardValue = Convert.ToString(data, 2);
                }
            }

            //pad with leading zeros to match binary length
            try
            {
                binaryCardValue = new string('0', cardFormatField.FieldLength - binaryCardValue.Length) + binaryCardValue;
            }
            catch (Exception ex)
            {
                result = false;
                var error = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                               "Exception: WeigandCardFormat.ProcessIntegerNumbersToWeigand(long).Exception Details: {0}",
                               ex.Message);
                Helper.WriteErrorLog(error);
                Helper.WriteTraceLog(error);
            }

            //prepopulate IN zeros as we are going to replace the place in the given blocks
            _weigandBinaryCardNumber.Remove(cardFormatField.StartPosition - 1, cardFormatField.FieldLength);
            
            //insert value respectively to the specified position.
            _weigandBinaryCardNumber.Insert(cardFormatField.StartPosition - 1, binaryCardValue);

            return result;
        }

        /// <summary>
        /// Processes integer of or decimal to weigand card format
        /// </summary>
        /// <param name="value">value to process</param>
        /// <param name="cardFormatField">card format for the weigand data to embed in the weigand number based on position</param>
        /// <param name="isFieldData">true if the value is fixed data</param>
        /// <returns>true if no error</returns>
        private bool ProcessIntegerNumbersToWeigand(decimal value, ICardFormatField cardFormatField, bool isFieldData = false)
        {
            var binaryCardValue = "0";
            var result = true;

            //if value greater than 0 or fixed data value then just Convert to binary
            if (value > 0 || isFieldData)
            {
                binaryCardValue = ConvertToBinary(value);
            }
            else  //get the fixed data value from the fields
            {
                //clears first byte only from the given bit array
                var data = this.ProcessBinaryValues(cardFormatField.FieldData).FirstOrDefault();

                //binary bit will exists only if it is greater than 0
                if (data > 0)
                {
                    binaryCardValue = Convert.ToString(data, 2);
                }
            }

            //pad with leading zeros to match binary length
            try
            {
                binaryCardValue = new string('0', cardFormatField.FieldLength-binaryCardValue.Length) + binaryCardValue;
            }
            catch (Exception ex)
            {
                result = false;
                var error = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                "Exception: WeigandCardFormat.ProcessIntegerNumbersToWeigand(decimal).Exception Details: {0}",
                                ex.Message);
                Helper.WriteErrorLog(error);
                Helper.WriteTraceLog(error);
            }

            //prepopulate IN zeros as we are going to replace the place in the given blocks
            _weigandBinaryCardNumber.Remove(cardFormatField.StartPosition - 1, cardFormatField.FieldLength);
            
            //insert value respectively to the specified position.
            _weigandBinaryCardNumber.Insert(cardFormatField.StartPosition - 1, binaryCardValue);

            return result;
        }

        /// <summary>
        /// Converts decimal to  binary
        /// </summary>
        /// <param name="value">value to process</param>
        /// <returns>converted binary decimal</returns>
        private string ConvertToBinary(decimal value)
        {
            var no = value;
            var binary = string.Empty;

            while (no > 0)
            {
                binary = ((int)(no % 2)) + binary;
                    no = Math.Floor(no/2);
            }
            return binary;
        }

        /// <summary>
        /// Gets the integers from the given byte array
        /// </summary>
        /// <param name="binaryData">byte array to process</param>
        /// <returns>integers</returns>
        private IEnumerable<int> ProcessBinaryValues(byte[] binaryData)
        {
            var integers = new List<int>();
            try
            {
                //get bytes into chunks of 4 bytes per set
                int rangeLimit = 4;

                // if length is less than rangeLimit then take complete byte array 
                if (rangeLimit > binaryData.Length)
                {
                    rangeLimit = binaryData.Length;
                }

                for (int i = 0; i < binaryData.Length; )
                {
                    var value = 0;
                    var data = new byte[rangeLimit];

                    //copy specified length of array to process
                    Array.Copy(binaryData, i, data, 0, rangeLimit);

                    //get integer out of given byte array
                    for (int j = 0; j < rangeLimit; j++)
                    {
                        value += data[j] * (int)Math.Pow(2, j * 8);
                    }

                    //add to list
                    integers.Add(value);
                    // go to next block
                    i += rangeLimit;
                }
            }
            catch (Exception )
            {
               integers= new List<int>();
            }
            return integers;
        }

        /// <summary>
        /// Sets the last byte to 56 or 64 based on setting and
        /// reverses the card number if reverse is set to true
        /// </summary>
        /// <param name="reverse">value to set</param>
        private void ResizeTheCardNumberAndReverse(bool reverse)
        {
            var cardNumber = _weigandBinaryCardNumber.ToString();
            if (reverse)
            {
                //reverse the card number
                cardNumber = ReverseCardNumber(cardNumber);
            }

            if (CardFormatType == CardFormatTypeEnum.FixedWieg56)
                {
                    //pad to 56 bits and append the card format length as the last byte
                    cardNumber = cardNumber.PadRight(56, '0') +
                                 Convert.ToString(CardFormat.Length, 2).PadLeft(8, '0');
                }
            else if (CardFormatType == CardFormatTypeEnum.FixedWieg64)
                {
                    //if type is 64 bit then pad the left with zero
                    cardNumber = cardNumber.PadLeft(64, '0') ?? "";
                }

            _weigandBinaryCardNumber = new StringBuilder(cardNumber);
        }

        /// <summary>
        /// Reverses card number
        /// </summary>
        /// <param name="binaryCardNumber">card number to reverse</param>
        /// <returns>reversed card number</returns>
        private string ReverseCardNumber(string binaryCardNumber)
        {
            char[] charArray = binaryCardNumber.ToCharArray();
            Array.Reverse(charArray);
            return new string(charArray);
        }

        /// <summary>
        /// Converts given binary string to hex
        /// </summary>
        private void ConvertBinaryStringToHexString()
        {
            var binaryValue = _weigandBinaryCardNumber.ToString();
            _weigandHexCardNumber = string.Join("", Enumerable.Range(0, binaryValue.Length / 8)
                .Select(i => Convert.ToByte(binaryValue.Substring(i * 8, 8), 2).ToString("X2")));
        }
    }
}
