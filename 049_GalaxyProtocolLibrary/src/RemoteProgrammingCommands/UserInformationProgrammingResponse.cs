/*
 * Decodes a user-programming reply and answers it. ParseData always adds the message type. It
 * reads the PIN length at hex characters 14–15 and decodes the PIN that follows. It then reads a
 * hex name length placed after the PIN and decodes the name, so each list is added only when its
 * length is above zero. PrepareData prefixes {0x11, 0x85} to the encoded "UserInfo" bytes taken
 * from Parameter.
 */
using System;
using System.Collections.Generic;
using GalaxyProtocolLibrary.Common;

namespace GalaxyProtocolLibrary.RemoteProgrammingCommands
{
    public class UserInformationProgrammingResponse : ProtocolMessageBase
    {
        Dictionary<string, object> dictionaryParameter;
        public override object Parameter
        {
            get
            {
                return dictionaryParameter;
            }
            set
            {
                dictionaryParameter = (Dictionary<string, object>)value;
            }
        }

        public override bool IsAckNeeded
        {
            get
            {
                return false;
            }
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            dictionaryParameter = new Dictionary<string, object>
            {
                {"MessageType", MessageType.UserInformationProgramming}
            };


            string userInformation = Helper.ToString(data, data.Length).Substring(0, data.Length * 2);
            userInformation = Helper.ProcessResponseMessageString(userInformation);

            string strUserName = string.Empty;
            string strUserPIN = string.Empty;

            // The PIN length is read with Int32.Parse's default style, so both characters must be
            // decimal digits, unlike the hex name length below; a value of 0 skips the PIN and the
            // name entirely.
            int userPINLength = Int32.Parse(userInformation.Substring(14, 2));

            if (userPINLength > 0)
            {
                // The length counts one more than the characters taken. For example, 4 reads three
                // hex pairs, characters 16 to 21, as the PIN.
                string usrPIN = userInformation.Substring(16, (userPINLength - 1) * 2);
                for (int i = 0; i < userPINLength - 1; i++)
                {
                    strUserPIN += Convert.ToString(Convert.ToChar(int.Parse(
                                                   usrPIN.Substring(i * 2, 2),
                                                   System.Globalization.NumberStyles.HexNumber)));
                }

                string[] strUSerPIN = { strUserPIN };

                dictionaryParameter.Add("UserPINCodeList", strUSerPIN);

                // The name-length offset is 16 + 2 × PIN length. With a PIN length of 4, that is
                // characters 24–25, one byte past the last PIN character.
                int userNameLength = Int32.Parse(userInformation.Substring(16 + userPINLength * 2, 2),
                                                 System.Globalization.NumberStyles.HexNumber);

                if (userNameLength > 0)
                {
                    // The name starts two characters after its length byte. With a PIN length of 4
                    // it begins at character 26, and a name length of 3 reads two characters.
                    string usrName = userInformation.Substring(18 + userPINLength * 2, (userNameLength - 1) * 2);
                    for (int i = 0; i < userNameLength - 1; i++)
                    {
                        strUserName += Convert.ToString(Convert.ToChar(int.Parse(
                                                       usrName.Substring(i * 2, 2),
                                                       System.Globalization.NumberStyles.HexNumber)));
                    }
                    string[] userNameList = { strUserName };

                    dictionaryParameter.Add("UserNameList", userNameList);
                }
            }
          
            return dictionaryParameter;
        }

        public override byte[] PrepareData(ref object context)
        {
            byte[] logonSuccess = {0x11, 0x85};
            // Parameter must hold "UserInfo" as a byte array, or the lookup or cast throws.
            byte[] userInfoBytes = (byte[]) dictionaryParameter["UserInfo"];

            return Helper.Combine(logonSuccess, Helper.EncodeDecodeData(userInfoBytes));
        }
    }
}
