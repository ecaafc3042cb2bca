/*
 * Builds and parses a late-to-open time message that carries a partition and an hour and minute
 * for each day from Sunday to Saturday. FillCommandAndCommandData checks that all fifteen keys are
 * present, then lays out the partition bytes followed by fourteen time bytes in a fixed day order.
 * ParseData reverses this: it reads a length-prefixed partition number, then maps the same
 * fourteen bytes back to day keys. The result holds Partition as an int and LateToOpenTime as a
 * string-to-int dictionary. Exceptions are logged and yield null.
 */
using ITV2ProtocolLibrary.Exceptions;
using ITV2ProtocolLibrary.Helper;
using System;
using System.Collections.Generic;

namespace ITV2ProtocolLibrary.Messages.V129
{
    public class LateToOpenTimeReadResponseMessage : BaseItv2ProtocolMessage
    {
        /// <summary>
        /// To say whether this message is an ack
        /// </summary>
        public override bool IsAckNeeded
        {
            get { return false; }
        }

        /// <summary>
        /// Backing store for Parameter. Values that are not a Dictionary&lt;string, object&gt; are
        /// stored as null and make FillCommandAndCommandData throw ArgumentNullException.
        /// </summary>
        private Dictionary<string, object> _dictionaryParameter;

        /// <summary>
        /// To set the parameters of this message
        /// </summary>
        public override object Parameter
        {
            set
            {
                _dictionaryParameter = value as Dictionary<string, object>;
            }
            get
            {
                return _dictionaryParameter;
            }
        }

        protected override void FillCommandAndCommandData()
        {
            var parameter = Parameter as Dictionary<string, object>;
            if (parameter == null)
            {
                throw new ArgumentNullException("Parameter", "Parameter should not be null.");
            }

            // Keys are checked one at a time in send order, so the exception names only the first
            // missing key.
            if (!parameter.ContainsKey("Partition"))
            {
                throw new InvalidProtocolDataException("Partition is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("SundayHour"))
            {
                throw new InvalidProtocolDataException("Sunday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("SundayMinute"))
            {
                throw new InvalidProtocolDataException("Sunday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("MondayHour"))
            {
                throw new InvalidProtocolDataException("Monday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("MondayMinute"))
            {
                throw new InvalidProtocolDataException("Monday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("TuesdayHour"))
            {
                throw new InvalidProtocolDataException("Tuesday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("TuesdayMinute"))
            {
                throw new InvalidProtocolDataException("Tuesday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("WednesdayHour"))
            {
                throw new InvalidProtocolDataException("Wednesday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("WednesdayMinute"))
            {
                throw new InvalidProtocolDataException("Wednesday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("ThursdayHour"))
            {
                throw new InvalidProtocolDataException("Thursday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("ThursdayMinute"))
            {
                throw new InvalidProtocolDataException("Thursday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("FridayHour"))
            {
                throw new InvalidProtocolDataException("Friday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("FridayMinute"))
            {
                throw new InvalidProtocolDataException("Friday Minute is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("SaturdayHour"))
            {
                throw new InvalidProtocolDataException("Saturday Hour is mandatory but not provided.");
            }
            if (!parameter.ContainsKey("SaturdayMinute"))
            {
                throw new InvalidProtocolDataException("Saturday Minute is mandatory but not provided.");
            }

            Command = new byte[] { 0x47, 0x33 };

            var extraData = new List<byte>();
            // Partition must be a byte[]. It is copied unchanged, so the caller supplies its wire
            // form.
            extraData.AddRange((byte[])parameter["Partition"]);
            // Each time value must be a boxed byte; an int makes the unboxing cast throw. The
            // order here fixes the wire layout: hour then minute, Sunday through Saturday.
            extraData.Add((byte)parameter["SundayHour"]);
            extraData.Add((byte)parameter["SundayMinute"]);
            extraData.Add((byte)parameter["MondayHour"]);
            extraData.Add((byte)parameter["MondayMinute"]);
            extraData.Add((byte)parameter["TuesdayHour"]);
            extraData.Add((byte)parameter["TuesdayMinute"]);
            extraData.Add((byte)parameter["WednesdayHour"]);
            extraData.Add((byte)parameter["WednesdayMinute"]);
            extraData.Add((byte)parameter["ThursdayHour"]);
            extraData.Add((byte)parameter["ThursdayMinute"]);
            extraData.Add((byte)parameter["FridayHour"]);
            extraData.Add((byte)parameter["FridayMinute"]);
            extraData.Add((byte)parameter["SaturdayHour"]);
            extraData.Add((byte)parameter["SaturdayMinute"]);

            CommandData = extraData.ToArray();
            IsAppSequence = false;
        }

        public override Dictionary<string, object> ParseData(byte[] data, ref object protocolLayerContext)
        {
            try
            {
                // Fourteen bytes: an hour and a minute for each of seven days.
                var dayData = new byte[14];
                var dayInfo = new Dictionary<string, int>();
                var counter = 0;
                var messageData = MessageHelper.ExtractMessageData(data, ref protocolLayerContext, false);
                if (messageData == null)
                {
                    return null;
                }

                // messageData[0] is the partition length L, and bytes 1..L form a big-endian
                // partition number. Example: {2, 0x01, 0x02, ...} starts at 1, and the loop runs
                // once for lenIndex 1, giving (1 << 8) + 2 = 258. With L = 1 the loop is skipped
                // and byte 1 is the number. With L = 0, byte 1 is still read here and is also
                // copied as the first day byte. For lengths above four, earlier bytes are shifted
                // out of the 32-bit int.
                int partitionNumber = messageData[1];

                for (var lenIndex = 1; lenIndex < messageData[0]; lenIndex++)
                {
                    partitionNumber = partitionNumber << 8;
                    partitionNumber += messageData[lenIndex + 1];
                }

                // Day bytes start right after the partition field. If fewer than 14 bytes remain
                // there, Array.Copy throws ArgumentException and the catch returns null. Bytes
                // beyond those fourteen are ignored.
                Array.Copy(messageData, messageData[0] + 1, dayData, 0, 14);

                foreach (var byteValue in dayData)
                {
                    counter++;

                    // counter runs from 1 to 14 and pairs each byte with its day and
                    // hour-or-minute key, in the same order FillCommandAndCommandData writes them.
                    switch (counter)
                    {
                        case 1:
                            dayInfo.Add("SundayHour", byteValue);
                            break;

                        case 2:
                            dayInfo.Add("SundayMinute", byteValue);
                            break;

                        case 3:
                            dayInfo.Add("MondayHour", byteValue);
                            break;

                        case 4:
                            dayInfo.Add("MondayMinute", byteValue);
                            break;

                        case 5:
                            dayInfo.Add("TuesdayHour", byteValue);
                            break;

                        case 6:
                            dayInfo.Add("TuesdayMinute", byteValue);
                            break;

                        case 7:
                            dayInfo.Add("WednesdayHour", byteValue);
                            break;

                        case 8:
                            dayInfo.Add("WednesdayMinute", byteValue);
                            break;

                        case 9:
                            dayInfo.Add("ThursdayHour", byteValue);
                            break;

                        case 10:
                            dayInfo.Add("ThursdayMinute", byteValue);
                            break;

                        case 11:
                            dayInfo.Add("FridayHour", byteValue);
                            break;

                        case 12:
                            dayInfo.Add("FridayMinute", byteValue);
                            break;

                        case 13:
                            dayInfo.Add("SaturdayHour", byteValue);
                            break;

                        case 14:
                            dayInfo.Add("SaturdayMinute", byteValue);
                            break;
                    }
                }
                var parameter = new Dictionary<string, object>
                {
                    {"Partition", partitionNumber},
                    
                    {"LateToOpenTime", dayInfo},
                };

                Helper.Helper.AddResetKeyIfPanelResets(protocolLayerContext, ref parameter);

                LogHelper.PrintParseValues(GetType().Name, parameter);

                return parameter;
            }
            catch (Exception ex)
            {
                // Logs only the exception message, not the exception object, before returning
                // null.
                LogHelper.WriteTraceLog(string.Format("Prepare data of {0} : Exception: {1}", GetType().Name, ex.Message));
                return null;
            }
        }
    }
}
