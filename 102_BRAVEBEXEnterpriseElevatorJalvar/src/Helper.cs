/*
 * Builds the card data that the elevator server side sends for a person's clearance, and supplies
 * shared configuration and logging helpers. The static constructor reads timeout, retry and
 * heartbeat settings from the application configuration once, and falls back to built-in defaults.
 * Card encoding runs as a chain. GetCardFormatFieldsForWiegandFormat resolves a clearance name to
 * the card format fields and bit length. GenerateWiegandFormatCardNumber turns the decimal
 * facility code and card number into fixed-width binary fields. ProcessWiegandParityBits places
 * those fields into a zero-filled bit string and writes each parity bit. Every failure is reported
 * through the same error and trace log methods instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjectDefinitions;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Server.ServerComponent
{
    /// <summary>
    /// Contains helper function to be used in different components
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Both bounds are computed once, when the type initializes. ToUniversalTime treats these
        /// unspecified-kind values as local time.
        /// </summary>
        public static DateTime MaxUTCDateTime = DateTime.MaxValue.ToUniversalTime();
        public static DateTime MinUTCDateTime = DateTime.MinValue.ToUniversalTime();

        /// <summary>
        /// These values are filled by the static constructor from appSettings, each with its own
        /// default. The setters are public, so any caller can replace a value later.
        /// </summary>
        public static ushort OldTransactions { get; set; }
        public static TimeSpan IgnoreTransactionsInterval { get; set; }
        public static ushort RetryTimeOutMilliseconds { get; set; }
        public static ushort NumberOfRetries { get; set; }
        public static int CallTypeHeartbeatIntervalinMiliseconds { get; set; }
        public static int DataExchangeHeartbeatIntervalinMiliseconds { get; set; }
        public static int HeartbeatTimeoutinMiliseconds { get; set; }
        public static int UsePerformanceCounters { get; set; }
        public static int LiveReportIntervalinMiliseconds { get; set; }
        /// <summary>
        /// Gets or sets the Connection Time Out in Milliseconds.
        /// </summary>
        /// <value>
        /// The ConnectionTime Out.
        /// </value>
        public static int ConnectionTimeOut { get; set; }

        /// <summary>
        /// initializes static members of the <see cref="Helper"/> class.
        /// </summary>
        static Helper()
        {
            // Only an ArgumentException is caught here. Any property not yet assigned when one is
            // thrown keeps its zero default rather than its fallback value.
            try
            {
                // The missing key is written into the exe configuration before any reads. The
                // ConnectionTimeOut read further down then finds either the stored value or this
                // newly added default.
                CreateAppSetting("ConnectionTimeOut", "60000");
                int number;
                var value = ReadAppSetting("CallTypeHeartbeatIntervalinMiliseconds");
                // A setting that is absent, blank or not an invariant-culture integer gets the
                // default. For example, "abc" or "" both give 120000. The value is parsed a second
                // time only after TryParse has proved it valid.
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    CallTypeHeartbeatIntervalinMiliseconds = 120000;
                }
                else
                {
                    CallTypeHeartbeatIntervalinMiliseconds = int.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("DataExchangeHeartbeatIntervalinMiliseconds");
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    DataExchangeHeartbeatIntervalinMiliseconds = 120000;
                }
                else
                {
                    DataExchangeHeartbeatIntervalinMiliseconds = int.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("HeartbeatTimeoutinMiliseconds");
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    HeartbeatTimeoutinMiliseconds = 120000;
                }
                else
                {
                    HeartbeatTimeoutinMiliseconds = int.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("NumberOfRetries");
                ushort numberOfRetries;
                // These settings parse as ushort, so a value outside 0 to 65535, such as 70000,
                // fails TryParse and takes the default.
                if (string.IsNullOrWhiteSpace(value) || !ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numberOfRetries))
                {
                    NumberOfRetries = 3;
                }
                else
                {
                    NumberOfRetries = ushort.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("RetryTimeOutMilliseconds");
                if (string.IsNullOrWhiteSpace(value) || !ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numberOfRetries))
                {
                    RetryTimeOutMilliseconds = 5000;
                }
                else
                {
                    RetryTimeOutMilliseconds = ushort.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("OldTransactionsInSeconds");
                if (string.IsNullOrWhiteSpace(value) || !ushort.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out numberOfRetries))
                {
                    OldTransactions = 5;
                }
                else
                {
                    OldTransactions = ushort.Parse(value, CultureInfo.InvariantCulture);
                }

                // The setting is in seconds. The default of 5 becomes a 00:00:05 interval.
                IgnoreTransactionsInterval = new TimeSpan(0, 0, OldTransactions);
                value = ReadAppSetting("UsePerformanceCounters");
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    UsePerformanceCounters = 0;
                }
                else
                {
                    UsePerformanceCounters = int.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("ConnectionTimeOut");
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    ConnectionTimeOut = 60000;
                }
                else
                {
                    ConnectionTimeOut = int.Parse(value, CultureInfo.InvariantCulture);
                }

                value = ReadAppSetting("LiveReportIntervalinMiliseconds");
                if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                {
                    LiveReportIntervalinMiliseconds = 120000;
                }
                else
                {
                    LiveReportIntervalinMiliseconds = int.Parse(value, CultureInfo.InvariantCulture);
                }
            }
            catch (ArgumentException ae)
            {
                // The error is written to both the error log and the trace log, so it appears even
                // when tracing is off.
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroCallTypeMapObject.Initialize().Exception Details: {0}", ae.Message);
                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Reads the configuration AppSettings
        /// </summary>
        public static string ReadAppSetting(string key)
        {
            // The empty string is returned only when the lookup throws. A key that is missing
            // gives whatever the indexer returns, and callers treat that as blank through
            // IsNullOrWhiteSpace.
            var result = string.Empty;
            try
            {
                result = ConfigurationManager.AppSettings[key];
            }
            catch (ArgumentNullException ae)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroCallTypeMapObject.Initialize().Exception Details: {0}", ae.Message);
                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            return result;
        }

        /// <summary>
        /// Will log message to trace file, using the Jalvaro trace switch
        /// </summary>
        /// <param name="messageToLog">Message to log.</param>
        public static void WriteTraceLog(string messageToLog)
        {
            // With no switch configured, tracing is silently skipped.
            if (ElevatorDriver.JalvaroTraceSwitch == null)
                return;

            var level = ElevatorDriver.JalvaroTraceSwitch.Level;

            // Only the Verbose level writes a line. Off, Error, Warning and Info all write
            // nothing.
            switch (level)
            {
                case TraceLevel.Verbose:
                    Trace.WriteLine(messageToLog);
                    break;
            }
        }

        /// <summary>
        /// Writes the error log.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public static void WriteErrorLog(string errorMessage)
        {
            // The three log methods differ only in the entry type passed to the driver's error
            // handler.
            ElevatorDriver.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Error);
        }

        /// <summary>
        /// Writes the warning log.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public static void WriteWarningLog(string errorMessage)
        {
            ElevatorDriver.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Warning);
        }

        /// <summary>
        /// Writes the information log.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public static void WriteInformationLog(string errorMessage)
        {
            ElevatorDriver.ErrorHandler.WriteLogEntry(errorMessage, EventLogEntryType.Information);
        }

        /// <summary>
        /// Creates a setting if the key does not exist in config file.
        /// </summary>
        /// <param name="key">Key to add.</param>
        /// <param name="value">Value to add.</param>
        private static void CreateAppSetting(string key, string value)
        {
            try
            {
                // This opens the executable's own configuration file for writing, not the cached
                // read-only appSettings.
                var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var appSettings = configuration.AppSettings.Settings;
                // An existing value is never overwritten. Only a missing key gets the supplied
                // default.
                if (appSettings[key] == null)
                {
                    appSettings.Add(key, value);
                    configuration.Save(ConfigurationSaveMode.Modified);
                    // Refreshing the section makes the next ConfigurationManager.AppSettings read
                    // reload from disk. Without this step, the value saved just now would not be
                    // visible to ReadAppSetting in this process.
                    ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);
                }
            }
            catch (ArgumentException ae)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: JalvaroCallTypeMapObject.CreateAppSetting().Exception Details: {0}", ae.Message);
                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
        }

        /// <summary>
        /// Gets the name of the part ion.
        /// </summary>
        /// <param name="partitionId">The partition id.</param>
        public static string GetPartionName(int partitionId)
        {
            // The result has three possible forms. It is the partition name when found, the empty
            // string when no partition is found, or null when the data service throws.
            string retVal = string.Empty;
            try
            {
                // The partition is first looked up in the objects available to this server
                // connection.
                ICorePartition partition =
                    ClientServerConnection.Instance.FindObject(typeof(CorePartition), partitionId, false) as ICorePartition;

                // The master server is asked only when multi-server use is authorized, this server
                // is not the master, and the master is reported as running. Otherwise a miss stays
                // an empty result.
                if (partition != null)
                    retVal = partition.Name;
                else if (ApplicationServerClient.Instance.IsMultiServerEnvironmentAuthorized &&
                    !ApplicationServerClient.Instance.ApplicationServer.IsMasterApplicationServer && ApplicationServerClient.Instance.MasterApplicationServer.Status == ApplicationServerStatus.Running)
                {
                    // A remote FindByPrimaryKey call is made on the master's data service engine.
                    // It passes the partition key, false, and the option to reuse an existing
                    // remote proxy.
                    ServerResult serverResult = ClientServerConnection.Instance.ServiceRequest(ApplicationServerClient.Instance.MasterApplicationServer.ApplicationServerUri,
                        "LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine",
                        "FindByPrimaryKey",
                        new object[]
                        {
                            new ObjectKey(typeof(CorePartition), partitionId), 
                            false, 
                            RemoteProxyOption.UseExisting
                        });

                    // A result that is not an ICorePartition leaves partition null, so the name
                    // stays empty.
                    if (serverResult.OperationResult != null)
                        partition = serverResult.OperationResult as ICorePartition;

                    if (partition != null)
                        retVal = partition.Name;
                }
            }
            catch (DataServiceException ae)
            {
                var exceptionMessage = string.Format(CultureInfo.InvariantCulture, "Exception: SyncPersonalData.GetPartionName().Exception Details: {0}", ae.Message);
                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
                // Returning null here, rather than the empty string, lets callers tell a lookup
                // failure apart from a partition that does not exist.
                return null;
            }

            return retVal;
        }

        /// <summary>
        /// Converts the decimal to binary string.
        /// </summary>
        /// <param name="decimalNumber">The decimal number.</param>
        internal static string ConvertDecimalToBinaryString(uint decimalNumber)
        {
            // Zero never enters the loop, so it converts to the empty string, not "0".
            string binaryNumber = string.Empty;
            try
            {
                while (decimalNumber > 0)
                {
                    // Each remainder is prepended, so the digits come out most significant first.
                    // For example, 5 gives remainders 1, 0, 1 in turn and builds "101".
                    binaryNumber = (decimalNumber % 2) + binaryNumber;
                    decimalNumber /= 2;
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: Helper.ConvertDecimalToBinaryString().Exception Details: {0}",
                        ex.Message);

                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            return binaryNumber.ToString();
        }

        /// <summary>
        /// Converts the binary string to hex string.
        /// </summary>
        /// <param name="binaryNumber">The binary number.</param>
        internal static string ConvertBinaryStringToHexString(string binaryNumber)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(binaryNumber))
                return binaryNumber;

            // Each 8 binary digits become 2 hex characters. The capacity is only an initial size
            // hint for the builder.
            StringBuilder hex = new StringBuilder(binaryNumber.Length / 8 + 1);
            try
            {
                if (binaryNumber.Length % 8 != 0)
                {
                    // The string is left-padded with zeros to the next multiple of 8. For example,
                    // "101" becomes "00000101", which converts to "05". A length that is already a
                    // multiple of 8 is left as it is.
                    binaryNumber = binaryNumber.PadLeft(((binaryNumber.Length / 8) + 1) * 8, '0');
                }

                for (int i = 0; i < binaryNumber.Length; i += 8)
                {
                    string eachBU = binaryNumber.Substring(i, 8);
                    // Each 8-character group is parsed as base 2 and written as two uppercase hex
                    // digits, for example "11111111" to "FF". A character other than 0 or 1
                    // throws, and is logged below. The hex built before the failure is still
                    // returned.
                    hex.AppendFormat("{0:X2}", Convert.ToByte(eachBU, 2));
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: Helper.ConvertBinaryStringToHexString().Exception Details: {0}",
                        ex.Message);

                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            return hex.ToString();
        }

        /// <summary>
        /// Gets the card format fields for wiegand format.
        /// </summary>
        /// <param name="jalvaroObjectID">The jalvaro object ID.</param>
        /// <param name="clearanceName">Name of the clearance.</param>
        /// <param name="CardLength">Length of cards in this SO's CardFormat.</param>
        internal static DataServiceCollection GetCardFormatFieldsForWiegandFormat(int jalvaroObjectID, string clearanceName, out int CardLength)
        {
            DataServiceCollection cardFormatFields = null;
            DataServiceCollection cardFormat = null;
            // CardLength stays -1 unless the card format row is found. Callers pass this value on
            // as the bit length that ProcessWiegandParityBits checks for -1.
            CardLength = -1;
            try
            {
                // Only the first clearance with this name and the first matching JalvaroClearance
                // row are used.
                DataServiceCollection clearance = ClientServerConnection.Instance.FindCollection(typeof(Clearance), "Name = ?", new object[] { clearanceName }, new[] { "ObjectID" }) as DataServiceCollection;
                // Any empty step in the chain ends the lookup early, returning null fields and a
                // length of -1.
                if (clearance != null && clearance.Count > 0)
                {
                    var clearanceObj = clearance[0] as Clearance;
                    if (clearanceObj != null)
                    {
                        // The JalvaroClearance row ties this elevator object to the clearance and
                        // holds the CardFormatID that both queries below use.
                        DataServiceCollection jalvaroClearance = ClientServerConnection.Instance.FindCollection(typeof(JalvaroClearance), "JalvaroElevatorObjectID = ? and ClearanceID = ?", new object[] { jalvaroObjectID, clearanceObj.ObjectID }, new[] { "CardFormatID" }) as DataServiceCollection;

                        if (jalvaroClearance != null && jalvaroClearance.Count > 0)
                        {
                            var jalvaroClearanceObj = jalvaroClearance[0] as JalvaroClearance;
                            if (jalvaroClearanceObj != null)
                            {
                                cardFormatFields = ClientServerConnection.Instance.FindCollection(typeof(CardFormatField), "CardFormatID = ?", new object[] { jalvaroClearanceObj.CardFormatID.Value }) as DataServiceCollection;
                                // Fields and format are read separately by the same CardFormatID.
                                // The fields may still be returned when the format row is missing,
                                // with the length left at -1.
                                cardFormat = ClientServerConnection.Instance.FindCollection(typeof(CardFormat), "ObjectID = ?", new object[] { jalvaroClearanceObj.CardFormatID.Value }) as DataServiceCollection;
                                
                                if (cardFormat != null && cardFormat.Count > 0)
                                    CardLength = (cardFormat[0] as CardFormat).Length;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: Helper.GetCardFormatFieldsForWiegandFormat().Exception Details: {0}",
                        ex.Message);

                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            // On any exception the fields found so far, or null, are returned after logging.
            return cardFormatFields;
        }

        /// <summary>
        /// Generates the wiegand format card number.
        /// </summary>
        /// <param name="facilityCode">The facility code.</param>
        /// <param name="cardNumber">The card number.</param>
        /// <param name="cardFormatFields">The card format fields.</param>
        /// <param name="cardLength">Length of the card.</param>
        internal static string GenerateWiegandFormatCardNumber(string facilityCode, string cardNumber, DataServiceCollection cardFormatFields, int cardFormatBitLength, out int cardLength)
        {
            // A start position of -1 means that field was not found in the format.
            // ProcessWiegandParityBits checks for this marker when it places the fields.
            cardLength = -1;
            int facilityStartPos = -1;
            int cardStartPos = -1;

            try
            {
                IEnumerable<CardFormatField> cardFormatFieldsList =
                    from type in cardFormatFields
                    select type as CardFormatField;

                foreach (CardFormatField cardFormat in cardFormatFieldsList)
                {
                    string fieldName = cardFormat.ToString();
                    // Fields are matched by their display text or by the CardData credential type.
                    // If several fields match, the last one in the collection decides the value
                    // and position.
                    if (cardFormat.CredentialFieldType == CredentialFieldId.CardData ||
                        fieldName == "Facility Code" ||
                        fieldName == "Card Number" ||
                        fieldName == "Card facility code")
                    {
                        // StartPosition is 1-based in the format and is converted to a 0-based
                        // string index here.
                        int startPos = cardFormat.StartPosition - 1;
                        int fieldLength = cardFormat.FieldLength;
                        switch (fieldName)
                        {
                            case "Facility Code":
                            case "Card facility code":
                                // The decimal text is converted to binary and fitted to the field
                                // width. For example, facility code "12" in an 8-bit field becomes
                                // "00001100". A non-numeric value throws, and the method then
                                // returns null.
                                facilityCode = ResizeFacilityCodeCardNumber(ConvertDecimalToBinaryString(Convert.ToUInt32(facilityCode)), fieldLength);
                                facilityStartPos = startPos;
                                break;
                            case "Card Number":
                                cardNumber = ResizeFacilityCodeCardNumber(ConvertDecimalToBinaryString(Convert.ToUInt32(cardNumber)), fieldLength);
                                cardStartPos = startPos;
                                break;
                            default:
                                // A CardData field with any other name is encoded as the facility
                                // code.
                                if (cardFormat.CredentialFieldType == CredentialFieldId.CardData)
                                {
                                    facilityCode = ResizeFacilityCodeCardNumber(ConvertDecimalToBinaryString(Convert.ToUInt32(facilityCode)), fieldLength);
                                    facilityStartPos = startPos;
                                }
                                break;
                        }
                    }
                }

                // The out cardLength comes only from this call. It is the format bit length when
                // known, or the first parity field's length.
                return ProcessWiegandParityBits(facilityCode, facilityStartPos, cardNumber, cardStartPos, cardFormatFields, cardFormatBitLength, out cardLength);

            }
            catch (Exception ex)
            {
                string exceptionMessage = String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: Helper.GenerateWiegandFormatCardNumber().Exception Details: {0}",
                        ex.Message);

                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            // This is reached only after an exception, so null means the card number could not be
            // built.
            return null;
        }

        /// <summary>
        /// Longer numbers keep only their low-order digits, so "110101" fitted to 4 bits becomes
        /// "0101". Shorter ones are zero-padded, so "101" fitted to 5 becomes "00101".
        /// </summary>
        private static string ResizeFacilityCodeCardNumber(string number, int requiredLength)
        {
            int length = number.Length;
            if (length > requiredLength)
            {
                number = number.Substring(length - requiredLength);
            }
            else
            {
                number = number.PadLeft(requiredLength, '0');
            }
            return number;
        }

        /// <summary>
        /// The card number
        /// formatted according to the wiegand card format will be returned
        /// </summary>
        /// <returns>formatted card number</returns>
        private static string ProcessWiegandParityBits(string facilityCode, int facilityStartPos, string cardNumber, int cardStartPos, DataServiceCollection cardFormatFields, int cardFormatBitLength, out int cardLength)
        {
            StringBuilder cardNoBuilder = null;
            // The reported length starts as the format bit length. It is replaced below only when
            // that length is -1.
            cardLength = cardFormatBitLength;
            try
            {
                if (cardFormatBitLength != -1)
                {
                    cardNoBuilder = new StringBuilder();
                    // The card starts as all zeros. Bits not covered by the facility, card or
                    // parity fields stay 0.
                    cardNoBuilder.Append('0', cardFormatBitLength);
                    if (facilityStartPos != -1)
                    {
                        // Each field is written by removing as many characters as it inserts. This
                        // keeps the total length unchanged, so later positions are not shifted.
                        cardNoBuilder.Remove(facilityStartPos, facilityCode.Length);
                        cardNoBuilder.Insert(facilityStartPos, facilityCode);
                    }
                    if (cardStartPos != -1)
                    {
                        cardNoBuilder.Remove(cardStartPos, cardNumber.Length);
                        cardNoBuilder.Insert(cardStartPos, cardNumber);
                    }
                }
                // Parity is written after the data fields are placed, because each parity bit is
                // computed from the bits already in the string.
                IEnumerable<CardFormatField> cardFormats =
                    from type in cardFormatFields
                    select type as CardFormatField;

                foreach (CardFormatField cardFormat in cardFormats)
                {
                    // Parity fields are handled in collection order. A later parity field counts
                    // an earlier parity bit if that position is in its mask.
                    if ((cardFormat.FieldType == CardFormatFieldType.Parity) ||
                        (cardFormat.FieldType == CardFormatFieldType.ParityEven))
                    {
                        char parityBit = '0';
                        int numberOfOnes = 0;
                        // ParityStart is 1-based. This index is where the parity bit is written,
                        // and it is excluded from the count.
                        int parityEnd = cardFormat.ParityStart - 1;

                        // With no known bit length, the string is sized from the first parity
                        // field and the data fields are placed into it here.
                        if (cardNoBuilder == null)
                        {
                            cardNoBuilder = new StringBuilder();
                            cardNoBuilder.Append('0', cardFormat.FieldLength);
                            cardNoBuilder.Remove(facilityStartPos, facilityCode.Length);
                            cardNoBuilder.Insert(facilityStartPos, facilityCode);
                            cardNoBuilder.Remove(cardStartPos, cardNumber.Length);
                            cardNoBuilder.Insert(cardStartPos, cardNumber);
                        }

                        if (cardLength == -1)
                        {
                            cardLength = cardFormat.FieldLength;
                        }
                        // FieldData is turned into a bit mask. Bit i of the mask selects position
                        // i of the card string for this parity count.
                        BitArray fieldData = new BitArray(cardFormat.FieldData);

                        // Counting stops at whichever is shorter, the card string or the mask.
                        // Positions past the mask are never counted.
                        for (int i = 0; (i < cardNoBuilder.Length) && (i < fieldData.Length); i++)
                        {
                            // For example, if the mask selects 4 positions holding 1,1,0,1 and
                            // none is the parity position, numberOfOnes is 3. Odd parity then
                            // leaves the bit at 0, while even parity sets it to 1.
                            if ((i != parityEnd) && (fieldData.Get(i)) && (cardNoBuilder[i] == '1'))
                            {
                                numberOfOnes++;
                            }
                        }

                        //Odd parity sets the bit only if the count is even,
                        // so the ones including the parity bit are odd.
                        if ((cardFormat.FieldType == CardFormatFieldType.Parity && (numberOfOnes % 2 == 0))

                            //Even parity sets the bit only if the count is odd,
                            //so the ones including the parity bit are even.
                            || (cardFormat.FieldType == CardFormatFieldType.ParityEven && (numberOfOnes % 2 != 0)))
                        {
                            parityBit = '1';
                        }
                        // The character at the parity position is replaced in place, so the card
                        // length does not change.
                        cardNoBuilder.Remove(parityEnd, 1);
                        cardNoBuilder.Insert(parityEnd, parityBit.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                string exceptionMessage = String.Format(
                        CultureInfo.InvariantCulture,
                        "Exception: Helper.ProcessWiegandParityBits().Exception Details: {0}",
                        ex.Message);

                WriteErrorLog(exceptionMessage);
                WriteTraceLog(exceptionMessage);
            }
            // The builder is still null when the bit length was -1 and no parity field was found.
            // In that case no card number can be returned.
            if (cardNoBuilder == null)
                return null;
            return cardNoBuilder.ToString();
        }
    }
}
