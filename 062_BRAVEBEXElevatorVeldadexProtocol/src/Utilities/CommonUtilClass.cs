/*
 * Holds the numeric codes and small static helpers used by the elevator protocol messages. The
 * enums fix the values for message kinds, application IDs, per-application message types,
 * byte-order markers, response codes and disconnect reasons. The methods convert Windows file-time
 * timestamps, join byte arrays, print bytes or values to the console and reverse byte order. There
 * are no fields, so calls share no state and can run in any order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities
{
    public static class CommonUtilClass
    {
        /// <summary>
        /// These codes do not line up with ApplicationID. Destination call is 0x8000 in both, but
        /// 0x8002 is heartbeat here and access control there, so a numeric cast between the two
        /// enums maps access control onto MSG_HEARTBEAT.
        /// </summary>
        public enum MessageType
        {
            MSG_HEARTBEAT = 0x8002,
            MSG_ACCESS_CONTROL = 0x8003,
            MSG_DESTINATION_CALL = 0x8000,
        }

        public enum ApplicationID
        {
            APP_DESTINATION_CALL = 0x8000,
            APP_ACCESS_CONTROL = 0x8002,
        }

        /// <summary>
        /// DISCONNECT, STATUS_RESPONSE and HEART_BEAT have the same values (102, 150, 0xFF) as in
        /// RCGIFApplicationMsgType, so a cast between the two enums keeps those three. The values 1
        /// to 11 have no counterpart there.
        /// </summary>
        public enum ApplicationMsgType
        {
                DOP_GLOBAL_DEFAULT_MASK = 1,
                COP_GLOBAL_DEFAULT_MASK = 2,
                DOP_DEFAULT_MASK = 3,
                OPEN_DOP = 4,
                COP_DEFAULT_MASK = 5,
                OPEN_COP = 6,
                DOP_CLOSED = 7,
                COP_CLOSED = 8,
                DOP_MESSAGE = 9,
                DOP_DEFAULT_MASK_With_CallType = 10,
                OPEN_DOP_WITH_CALL_TYPES = 11,
                DISCONNECT = 102,
                STATUS_RESPONSE = 150,
                HEART_BEAT = 0xFF
        }

        /// <summary>
        /// Byte-sized markers, so a single byte read from a stream casts straight to this enum;
        /// (Endian)0x80 is BIG.
        /// </summary>
        public enum Endian : byte
        {
            BIG = 0x80,
            LITTLE = 0x81
        }

        public enum ResponseCodeExplanation
        {
            OK = 0,
            Backup_Group = 1,
            Illegal_DOP_ID = 2,
            Illegal_DOP_Floor = 3,
            Illegal_Number_Of_Floors = 4,
            Illegal_Timeout = 5,
            Illegal_Number_Of_Calls = 6,
            Illegal_System_State = 7,
            Illegal_Value = 8,
            Message_Not_Accepted = 9
        }

        public enum ReasonOfDisconnect
        {
            Unknown_Reason = 0,
            Host_Shutting_Down = 1,
            Session_End = 2,
            No_Heartbeat = 3,
            Too_Many_Invalid_Messages = 4,
            Bandwidth_Abuse = 5,
            // Local reasons the driver names when it closes a channel itself (never read from the wire).
            CommunicationFailure = 6,
            CommunicationInactive = 7,
            SETTING_CHANGED = 8,
            ShutDown = 9,
            LowerLevelRequest = 10

        }

        public enum RCGIFApplicationMsgType
        {
            DESTINATION_CALL = 1,
            YOUR_TRANSPORTATION = 2,
            DISCONNECT = 102,
            STATUS_RESPONSE = 150,
            HEART_BEAT = 0xFF
        }

        /// <summary>
        /// HEARTBEAT and UNKNOWN both have the value 0, so a received 0 compares equal to both
        /// names, and ToString on it may return either one.
        /// </summary>
        public enum TKCommands : ushort
        {
                UNKNOWN = 0,
                ACKNOWLEDGEMENT = 1,
                HEARTBEAT = 0,

                ES_STATUS = 2,
                ES_CONFIG = 3,
                PIN_ENTRY = 5,
                CARDSWIPE = 4,
                DISPATCH_EVENT = 6,
                REGISTER_CALL = 7,
                ES_EVENT = 8,

                SW_VERSION_REQUEST = 9,
                SW_VERSION_RESPONSE = 10,

                ASCII_PI_REQUEST = 11,
                ASCII_PI_RESPONSE = 12
        }

        /// <summary>
        /// Winsock's htonl converts a 32-bit value from host to network (big-endian) order, so
        /// 0x01020304 becomes 0x04030201 on a little-endian host. It binds to Ws2_32.dll and so
        /// loads only on Windows.
        /// </summary>
        [DllImport("Ws2_32.dll")]
        public static extern uint htonl(uint time);

        /// <summary>
        /// Takes a Windows file time (100-nanosecond ticks since 1601 UTC), converts it to local
        /// time, echoes it to the console and returns it day-first. "hh" gives the hour on a
        /// 12-hour clock. Values outside the file-time range throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GetTimeStamp(long timeStamp)
        {
            DateTime dateTime = DateTime.FromFileTime(timeStamp);
            string formattedTime = dateTime.ToString("dd/MM/yyyy hh:mm:ss.fff");
            Console.WriteLine("Date Time is :" + formattedTime);
            return formattedTime;
        }

        /// <summary>
        /// Returns the current moment as a Windows file time, also echoing it to the console.
        /// ToFileTime converts local time to UTC first, so passing the result to GetTimeStamp gives
        /// back the same local clock reading.
        /// </summary>
        public static long NowTimeStamp()
        {
            DateTime nowDateTime = DateTime.Now;
            long nowTimeStamp = nowDateTime.ToFileTime();
            Console.WriteLine("nowTimeStamp :" + nowTimeStamp.ToString());
            return nowTimeStamp;
        }


        /// <summary>
        /// Concatenates the arrays in argument order into one new array sized by their summed
        /// lengths; {1,2} and {3} give {1,2,3}. Passing no arguments gives an empty array, and a
        /// null element throws NullReferenceException while the lengths are summed.
        /// </summary>
        public static byte[] Combine(params byte[][] arrays)
        {
            byte[] rv = new byte[arrays.Sum(a => a.Length)];
            int offset = 0;
            foreach (byte[] array in arrays)
            {
                System.Buffer.BlockCopy(array, 0, rv, offset, array.Length);
                offset += array.Length;
            }
            return rv;
        }

        /// <summary>
        /// Writes each byte as a decimal number followed by a comma, with no newline; {10,255}
        /// prints "10,255,".
        /// </summary>
        public static void PrintArray(byte[] bytData)
        {
            for (int i = 0; i < bytData.Length; i++)
            {
                Console.Write(bytData[i].ToString() + ",");
            }
        }

        /// <summary>
        /// Prints items right-aligned in 8-character columns, myWidth per line. i counts down the
        /// free columns, and a newline starts a new line once it reaches zero. With myWidth 3 and 7
        /// items the lines hold 3, 3 and 1. A width of zero or less prints a newline before every
        /// item.
        /// </summary>
        public static void PrintBitValues(System.Collections.IEnumerable myList, int myWidth)
        {
            int i = myWidth;
            foreach (Object obj in myList)
            {
                if (i <= 0)
                {
                    i = myWidth;
                    Console.WriteLine();
                }
                i--;
                Console.Write("{0, 8}", obj);
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Returns the whole seconds since 1970-01-01 UTC. The Int32 cast truncates before the
        /// value widens to decimal, so 90.7 s gives 90.
        /// </summary>
        public static decimal GetEpochTimeNow()
        {
           return (Int32)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds; 
        }

         /// <summary>
         /// Reverses the byte order of a boxed number by matching its runtime type name and
         /// round-tripping it through BitConverter; Int16 0x0102 (258) becomes 0x0201 (513). Types
         /// outside the switch, such as Byte or Decimal, yield a new plain object. A null argument
         /// throws at GetType.
         /// </summary>
         private static object LittleToBigEndian(object Nuumber)
        {
            object number = new object();
            try
            {
                switch (Nuumber.GetType().Name.ToUpper())
                {
                    case "INT16":
                        byte[] buffer1 = BitConverter.GetBytes((Int16)Nuumber);
                        Array.Reverse(buffer1);
                        number = BitConverter.ToInt16(buffer1, 0);
                        break;
                    case "INT32":
                        byte[] buffer2 = BitConverter.GetBytes((Int32)Nuumber);
                        Array.Reverse(buffer2);
                        number = BitConverter.ToInt32(buffer2, 0);         
                        break;
                    case "INT64":
                        byte[] buffer3 = BitConverter.GetBytes((Int64)Nuumber);
                        Array.Reverse(buffer3);
                        number = BitConverter.ToInt64(buffer3, 0);
                        break;
                    case "UINT16":
                        byte[] buffer4 = BitConverter.GetBytes((UInt16)Nuumber);
                        Array.Reverse(buffer4);
                        number = BitConverter.ToUInt16(buffer4, 0);
                        break;
                    case "UINT32":
                        byte[] buffer5 = BitConverter.GetBytes((UInt32)Nuumber);
                        Array.Reverse(buffer5);
                        number = BitConverter.ToUInt32(buffer5, 0);
                        break;
                    case "UINT64":
                        byte[] buffer6 = BitConverter.GetBytes((UInt64)Nuumber);
                        Array.Reverse(buffer6);
                        number = BitConverter.ToUInt64(buffer6, 0);
                        break;
                    case "CHAR":
                        byte[] buffer7 = BitConverter.GetBytes((Char)Nuumber);
                        Array.Reverse(buffer7);
                        number = BitConverter.ToChar(buffer7, 0);
                        break;
                    case "DOUBLE":
                        byte[] buffer8 = BitConverter.GetBytes((Double)Nuumber);
                        Array.Reverse(buffer8);
                        number = (double)(BitConverter.ToDouble(buffer8, 0));
                        break;
                    case "SINGLE":
                        byte[] buffer9 = BitConverter.GetBytes((Single)Nuumber);
                        Array.Reverse(buffer9);
                        number = (Single)(BitConverter.ToSingle(buffer9, 0));
                        break;
                }

                return number;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Swaps the two bytes of a 16-bit value and widens the result to Single, so 0x0100 (256)
        /// returns 1.0f.
        /// </summary>
        private static Single EndianChange(UInt16 uinNuumber)
        {

            try
            {
                byte[] bytValue = BitConverter.GetBytes(uinNuumber);
                Array.Reverse(bytValue);

                return BitConverter.ToUInt16(bytValue, 0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Overwrites the file with one "index&lt;TAB&gt;value" line per element. Each float goes
        /// through ToString and UInt16.Parse, so only whole values from 0 to 65535 pass; 1.5 or -1
        /// throw and end the loop. The writer is still closed in finally, keeping the lines already
        /// written.
        /// </summary>
        private static void WriteArrayValues(string strFilePath, float[] fltArrChannel)
        {
            StreamWriter sw = null;

            try
            {
                sw = new StreamWriter(strFilePath, false);
                long i = 0, iLength = fltArrChannel.Length;
                for (i = 0; i < iLength; i++)
                {
                    sw.Write(i.ToString() + "\t");
                    sw.WriteLine((Int32)UInt16.Parse((fltArrChannel[i]).ToString()));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                }
            }
        }


        /// <summary>
        /// Decodes the bytes as ASCII and strips NUL padding from both ends, so {0x41,0x42,0,0}
        /// gives "AB". Bytes above 127 decode as '?'.
        /// </summary>
        private static string ConvertByteToString(byte[] bytValue)
        {
            return System.Text.ASCIIEncoding.ASCII.GetString(bytValue).Trim('\0');
        }

    }
}
