/*
 * Gathers support code for the elevator server component: a lookup of one person's clearance pairs
 * through the data service connection, a static reader that turns application settings into typed
 * values with fallback defaults, enums for channels, message kinds, card results and direct-access
 * response codes, Windows performance counter setup, and two data holders for floor actions.
 * Settings are loaded once, in the static constructor, the first time any AppConfigReader member
 * is touched. The counter category must be created by CreatePerformanceCounters before the handles
 * made by UsePerformanceCounters are written, and both sides rely on identical counter name
 * strings. Failures are logged or traced and swallowed, so callers see null results or unset
 * fields rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using System.Linq;
using System.Configuration;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Elevator.Helper;
using BRAVEBEX.Elevator.ServerComponent.Veldadex;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities;
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    #region PersonnelClearanceMap
    /// <summary>
    /// Static lookup of clearance assignments per person through the shared ClientServerConnection
    /// singleton; the class keeps no state of its own.
    /// </summary>
    public class PersonnelClearanceMap
    {
        /// <summary>
        /// Has an empty body, as does Uninitialize, so FindAllClearanceForPersonnel works the same
        /// whether or not either has been called.
        /// </summary>
        public static void Initialize()
        {
        }

        public static void Uninitialize()
        {
        }

        /// <summary>
        /// Returns the clearance pairs stored for the given person, or null when the query yields
        /// nothing or throws; callers must test for null and never receive an empty array.
        /// </summary>
        public static PersonnelClearancePairBase[] FindAllClearanceForPersonnel( uint personnelID)
        {
            try
            {
                // The single '?' placeholder lines up with the single entry in values; adding a
                // condition means adding both a placeholder here and a value there, in the same
                // order.
                string filter = "PersonnelID = ?";
                // Property list handed to FindCollection together with the filter; it covers the
                // pair's own ID and both ends of the person-to-clearance link.
                string[] properties = new string[] { "ObjectID", "PersonnelID", "ClearanceID" };
                object[] values = new object[] {personnelID};
                
                // The 'as' cast yields null instead of throwing when FindCollection returns
                // something other than a DataServiceCollection, and that null falls through to the
                // null return below.
                DataServiceCollection personnelClearanceCollection = ClientServerConnection.Instance.FindCollection(typeof(PersonnelClearancePairBase), filter, values, properties) as DataServiceCollection;
                // An empty collection is handled like no collection, so a person with zero pairs
                // gets null, not a zero-length array.
                if (personnelClearanceCollection != null && personnelClearanceCollection.Count > 0)
                {
                    // Cast throws InvalidCastException if any element is not a
                    // PersonnelClearancePairBase; that lands in the catch block and also yields
                    // null. ToArray builds a new array, so the result does not grow or shrink with
                    // the collection.
                    return personnelClearanceCollection.Cast<PersonnelClearancePairBase>().ToArray<PersonnelClearancePairBase>();

                }
                // Reached for a null result, a result of another type, or an empty collection.
                return null;
            }
            catch (Exception ex)
            {
                // Formats with the invariant culture so the log text does not vary with the
                // machine locale; only ex.Message goes into the entry.
                string errorMsg = string.Format (CultureInfo.InvariantCulture, "Exception: PersonnelClearanceMap.FindAllClearanceForPersonnel().Exception Details: {0}",
                    ex.Message);
                // Written through the component's shared error handler as an Error entry, whereas
                // AppConfigReader and ESPerformanceCounters only send their failures to Trace.
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(errorMsg, EventLogEntryType.Error);
                // The exception is not rethrown, so a failed query and a person with no clearances
                // look the same to the caller.
                return null;
            }
        }

    }
    #endregion -PersonnelClearanceMap


    #region AppConfigReader
    /// <summary>
    /// Holds the component's tunables as public static fields, filled once by the static
    /// constructor; the fields are mutable, so an assignment anywhere changes the value for the
    /// whole process.
    /// </summary>
    public static class AppConfigReader
    {
        #region!!!   public variable  !!!
        /// <summary>
        /// Number of retires for sending Admit message to Elevator
        /// </summary>
        public static ushort NumberOfRetries;
        /// <summary>
        /// Max thread count 
        /// </summary>
        public static ushort ThreadPoolThreadMaxCount;
        /// <summary>
        /// Time Interval for Old transactions, which will be ignored
        /// </summary>
        public static ushort OldTransactions;
        /// <summary>
        /// Server port number
        /// </summary>
        public static int ServerPortNo;
        /// <summary>
        /// Major Version
        /// </summary>
        public static byte HeaderMajorVersion;
        /// <summary>
        /// Minor Version
        /// </summary>
        public static byte HeaderMinorVersion;
       

        /// <summary>
        /// Open TimeOut for DOP
        /// </summary>
        public static ushort DOPOpenTimeOut;
        /// <summary>
        /// Add retry interval 
        /// </summary>
        public static uint SendRetriesInterval;
       
        /// <summary>
        /// Interval TimeSpan for Ignoring 
        /// </summary>
        public static TimeSpan IgnoreTransactionsInterval;
        /// <summary>
        /// Parsed from the HeartBeatTimeOut setting as a uint; falls back to 20000 when the setting
        /// is missing, empty or not a valid uint.
        /// </summary>
        public static uint HeartBeatTimeOut;
        /// <summary>
        /// Parsed as a ushort with a fallback of 0; any number that parses is kept as given, so a
        /// setting of 2 is stored as 2 and its effect depends on how readers test the field.
        /// </summary>
        public static ushort UsePerformanceCounters;


        /// <summary>
        /// Major Version
        /// </summary>
        public static byte RCGIFHeaderMajorVersion;
     

        /// <summary>
        /// Open TimeOut for COP
        /// </summary>
        public static ushort COPOpenTimeOut;
        /// <summary>
        /// Port Number of RCGIF
        /// </summary>
        public static int RCGIFServerPortNo;

        /// <summary>
        /// Frequency interval of Retry Timer.
        /// </summary>
        public static int RetryTimerFrequencyInterval;

        /// <summary>
        /// caching batch count
        /// </summary>
        public static int CachingBatchCount;

        /// <summary>
        /// Normal call type from cache
        /// </summary>
        public static int RCGIFNormalcall;

        /// <summary>
        /// Handicap call type from cache
        /// </summary>
        public static int RCGIFHandicapCall;

        /// <summary>
        /// EmptyCar call type from cache
        /// </summary>
        public static int RCGIFEmptyCarCall;

        #endregion !!!  public variable  !!!

        /// <summary>
        /// Runs once per AppDomain, before the first access to any member. Each setting follows one
        /// pattern: read the string, keep the parsed value only when it is non-empty and TryParse
        /// succeeds, otherwise assign the default. A failed TryParse has already set the out field
        /// to 0, which is why every else branch must assign. An exception escaping here would turn
        /// every later access into a TypeInitializationException, which is why ReadAppSetting
        /// swallows configuration errors.
        /// </summary>
        static AppConfigReader()
        {
            string attributeValue = string.Empty;
            
            //Port no
			attributeValue = ReadAppSetting("ServerPortNo");
            // A missing key makes ReadAppSetting return null, which passes the != string.Empty
            // test; int.TryParse(null) then returns false, so the default still applies. Example:
            // ServerPortNo set to "abc" fails to parse and the port becomes 2005.
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out ServerPortNo))
            {
                
            }
            else
            {
                // Same default as RCGIFServerPortNo below, so with neither key set both port
                // fields hold 2005.
                ServerPortNo = 2005;
            }
          
			//  No of retries , In case of failure while sending Admit
            attributeValue = "";
            // TryParse uses NumberStyles.Integer, which allows surrounding spaces and a leading
            // sign, so " 4 " and "+4" both give 4, while "4.0" or "1,000" fail. The ushort range
            // applies too: "70000" or "-1" fails and NumberOfRetries falls back to 3.
            attributeValue = ReadAppSetting("NumberOfRetries");
            if (attributeValue != string.Empty && ushort.TryParse(attributeValue, out NumberOfRetries))
            {
                
            }
            else
            {
                NumberOfRetries = 3;
            }
          
         
							attributeValue = "";

            // Parsed as a byte, so only 0 to 255 are accepted; "256" fails and the version falls
            // back to 1.
            attributeValue = ReadAppSetting("HeaderMajorVersion");
            //  Major Version of the protocol 
            if (attributeValue != string.Empty && byte.TryParse(attributeValue, out HeaderMajorVersion))
            {
                
            }
            else
            {
                HeaderMajorVersion = 1; //--- Defalut Value is 1
            }
           
            //   Minor Version of the protocol 

			attributeValue = "";

			// Read independently of the major version; setting only one key leaves the other at
			// its default of 1.
			attributeValue = ReadAppSetting("HeaderMinorVersion");
			if (attributeValue != string.Empty && byte.TryParse(attributeValue, out HeaderMinorVersion))
            {

			}
            else
            {
                HeaderMinorVersion = 1; //   Mi9norVersion ---- Default is 1
            }
     
      
			//  Open TimeOut period in milliseconds
			attributeValue = "";

			// DOPOpenTimeOut is a ushort, so the largest accepted value is 65535; a setting of
			// 70000 overflows and the 10000 default is used, not a value clamped to the maximum.
			attributeValue = ReadAppSetting("DOPOpenTimeOut");
            if (attributeValue != string.Empty && ushort.TryParse(attributeValue, out DOPOpenTimeOut))
            {

            }
            else
            {
                DOPOpenTimeOut = 10000; // 10 sec default
            }
       

            //  Message Retry interval period in milliseconds 
			attributeValue = "";

			// A uint here, unlike the ushort open timeouts, so intervals above 65535 are accepted;
			// the fallback is 5000.
			attributeValue = ReadAppSetting("SendRetriesInterval");
			if (attributeValue != string.Empty && uint.TryParse(attributeValue, out SendRetriesInterval))
            {

			}
            else
            {
                SendRetriesInterval = 5000;
            }

			attributeValue = "";

			attributeValue = ReadAppSetting("HeartBeatTimeOut");
  
			if (attributeValue != string.Empty && uint.TryParse(attributeValue, out HeartBeatTimeOut))
            {

			}
            else
            {
                HeartBeatTimeOut = 20000;
            }
  
                                 
            //   RCGIF major version
            attributeValue = "";

            // Separate from HeaderMajorVersion; the two version fields are configured and
            // defaulted independently.
            attributeValue = ReadAppSetting("RCGIFHeaderMajorVersion");
            if (attributeValue != string.Empty && byte.TryParse(attributeValue, out RCGIFHeaderMajorVersion))
            {
                
            }
            else
            {
                RCGIFHeaderMajorVersion = 1; //--- Defalut Value is 1
            }

			//COP open time out period in milliseconds
			attributeValue = "";

			// Same ushort limit and 10000 default as DOPOpenTimeOut, but read from its own key, so
			// the two timeouts can differ.
			attributeValue = ReadAppSetting("COPOpenTimeOut");
			if (attributeValue != string.Empty && ushort.TryParse(attributeValue, out COPOpenTimeOut))
            {

			}
            else
            {
                COPOpenTimeOut = 10000; // 10 sec default
            }

            // RCGIF Port no
            attributeValue = "";
            attributeValue = ReadAppSetting("RCGIFServerPortNo");
			 
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out RCGIFServerPortNo))
            {
                 
            }
            else
            {
                // Matches the ServerPortNo default, so setting only one of the two port keys
                // leaves the other at 2005.
                RCGIFServerPortNo = 2005;
            }
          
            //RetryTimerFrequencyInterval 
            attributeValue = "";

            // Parsed as an int with no range check, so zero or a negative number that parses is
            // stored as given; the fallback is 2.
            attributeValue = ReadAppSetting("RetryTimerFrequencyInterval");
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out RetryTimerFrequencyInterval))
            {

            }
            else
            {
                RetryTimerFrequencyInterval = 2;
            }
            
             //Caching batch count 
            attributeValue = "";

            // Same int pattern with a fallback of 50000; a parsed zero or negative count is kept
            // unchanged.
            attributeValue = ReadAppSetting("CachingBatchCount");
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out CachingBatchCount))
            {

            }
            else
            {
                CachingBatchCount = 50000;
            }

            //RCGIFNormalcall

            attributeValue = "";

            // The three call-type codes are plain ints with fallbacks of 20, 21 and 23; nothing
            // here checks that configured values differ, so two keys set to the same number give
            // two fields with the same code.
            attributeValue = ReadAppSetting("RCGIFNormalcall");
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out RCGIFNormalcall))
            {

            }
            else
            {
                RCGIFNormalcall = 20;
            }


            //RCGIFHandicapCall
            attributeValue = "";

            attributeValue = ReadAppSetting("RCGIFHandicapCall");
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out RCGIFHandicapCall))
            {

            }
            else
            {
                RCGIFHandicapCall = 21;
            }

            //RCGIFEmptyCarCall
            attributeValue = "";

            attributeValue = ReadAppSetting("RCGIFEmptyCarCall");
            if (attributeValue != string.Empty && int.TryParse(attributeValue, out RCGIFEmptyCarCall))
            {

            }
            else
            {
                RCGIFEmptyCarCall = 23;
            }


            // Any exception in this block is discarded; the field then keeps the value it already
            // had, which is 0 for a static ushort not yet assigned.
            try
            {
                attributeValue = "";

				attributeValue = ReadAppSetting("UsePerformanceCounters");

                if (attributeValue != string.Empty && ushort.TryParse(attributeValue, out UsePerformanceCounters))
                {

                }
                else
                {
                    UsePerformanceCounters = 0; //0 means false..1 means true...
                }
            }
            catch
            {

            }

            // OldTransactions feeds the TimeSpan built at the end of this constructor, so this
            // block must stay before that line. The ushort value is taken as seconds: the default
            // 5 gives 00:00:05, and the ushort maximum 65535 gives 18:12:15.
            try
            {
                attributeValue = "";
                // The config key is OldTransactionsInSeconds while the field is named
                // OldTransactions; renaming either side on its own leaves the setting unread and
                // the 5-second fallback in effect.
                attributeValue = ReadAppSetting("OldTransactionsInSeconds");

                if (attributeValue != string.Empty && ushort.TryParse(attributeValue, out OldTransactions))
                {

                }
                else
                {
                    OldTransactions = 5; //Default 5 seconds
                }
            }
            catch (Exception ex)
            {
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception:  AppConfigReader.OldTransactionsInSeconds().Exception Details: {0}", ex.Message);
                // Trace.WriteLineIf writes only when VeldadexServerComponent.Traceverbose is true;
                // otherwise the failure leaves no record.
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, errorMsg);
            }
            

            //TimeSpan to ignore old transactions
            IgnoreTransactionsInterval = new TimeSpan(0, 0, OldTransactions);

        }

        /// <summary>
        /// Returns the raw appSettings value for Key, null when the key is absent, or string.Empty
        /// when reading the configuration throws, for example on a malformed config file. Callers
        /// reach their default in both the null and the empty case through the TryParse step.
        /// </summary>
        private static string ReadAppSetting(string Key)
        {
            string result = string.Empty;
            try
            {
				// A null from the indexer replaces the empty initial value, so this method can
				// return null and callers must not assume a non-null string.
				result = ConfigurationManager.AppSettings[Key];
            }
            catch 
            {
                // result still holds string.Empty here, because the assignment above did not
                // complete.
                return result;
            }
            return result;
        }  
    }

    
    #endregion -AppConfigReader
}

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
	#region Enums

	/// <summary>
	/// Container class that only nests the attribute and the enum types, which callers reach as
	/// Enums.Name.
	/// </summary>
	public class Enums
	{
        /// <summary>
        /// Attribute that attaches one fixed text to an enum member, used on
        /// ElevatorDirectAccessResponseId below. Without an AttributeUsage declaration it can be
        /// placed on any target, at most once per target; the text is set in the constructor and
        /// exposed read-only.
        /// </summary>
        public class StringValue : Attribute
        {
            private readonly string _value;

            public StringValue(string val)
            {
                _value = val;
            }

            public string Value
            {
                get { return _value; }
            }

        }

        /// <summary>
        /// Members without explicit values are numbered 0 to 4 and None is pinned at 6, so 5 has no
        /// name; casting 5 to this type gives an unnamed value whose ToString is just "5".
        /// </summary>
        public enum ElevatorChannelType
        {
            Primary,
            Backup,
            ServerC,
            ServerD,
            ServerE,
            None = 6
        }

        /// <summary>
        /// System-state byte of the default-mask frames: whether the access-control system is
        /// connected. Connected is 2, the value 062's protocol library tests for; it takes any other
        /// value as disconnected, and 1 is this build's choice.
        /// </summary>
        public enum CareSystemState : byte
        {
            Connected = 2,
            Disconnected = 1
        }

        /// <summary>
        /// None is 0, so a field of this type that was never assigned reads as None.
        /// </summary>
        public enum TCPCommunicationManagerType
        {
            None,
            ELI,
            EDA
        }

        /// <summary>
        /// Values run 0 to 9 in declaration order; inserting a member anywhere but the end shifts
        /// every following number, which matters wherever these values are stored or compared as
        /// integers.
        /// </summary>
        public enum MessageType
        {
            HeartBeat,
            DOPDefaultMask,
            DOPGlobalMAsk,
            OPENDOP,
            AccessDeined,
            Disconnect,
            COPDefaultMask,
            COPGlobalMask,
            OPENCOP,
            DestinationCall
        }

        /// <summary>
        /// Byte-backed with values 0 to 3 by declaration order, so each result fits in one byte;
        /// reordering members changes those numbers.
        /// </summary>
        public enum CardSwipe : byte
        {
            CardAdmitted,
            CardRejected,
            InvalidCard,
            DoubleSwipe
        }

        /// <summary>
        /// Codes are explicit, so their numbers do not depend on member order; the StringValue
        /// attributes give the text for each code.
        /// </summary>
        public enum ElevatorDirectAccessResponseId
        {
            /// <summary>
            /// Noerror is 0, so default(ElevatorDirectAccessResponseId) is Noerror; it carries no
            /// StringValue, so a text lookup on it finds no attribute.
            /// </summary>
            Noerror=0,
            [StringValue("The floor does not exist")]
            Thefloordoesnotexist = 1,
            [StringValue("Enter is not pressed ")]
            Enterisnotpressed = 2,
            [StringValue("The floor is locked")]
            Thefloorislocked = 3,
            [StringValue("The floor is not specified (local)")]
            Thefloorisnotspecified = 4,
            [StringValue("The call is given to the same floor (local)")]
            Thecallisgiventothesamefloor = 5,
            [StringValue("Communication failure (local)")]
            Communicationfailure = 6,
            [StringValue("Please wait")]
            Pleasewait = 7,
            [StringValue("Cannot serve now")]
            Cannotservenow = 8,
            [StringValue("Backup group")]
            Backupgroup = 9,
            /// <summary>
            /// The 50-range codes begin here; numbers 10 through 49 have no names, so a code in
            /// that gap casts to an unnamed value.
            /// </summary>
            [StringValue("The terminal is not in use")]
            Theterminalisnotinuse = 50,
            [StringValue("Invalid device type")]
            Invaliddevicetype = 51,
            [StringValue("Invalid side")]
            Invalidside = 52,
            [StringValue("Invalid call state")]
            Invalidcallstate = 53,
            [StringValue("Too many passengers")]
            Toomanypassengers = 54,
            [StringValue("No elevators available")]
            Noelevatorsavailable = 55,
            [StringValue("Access denied")]
            Accessdenied=56,
            /// <summary>
            /// Named by the transportation-response handler; the tree gives no code for it, 57 is
            /// this build's choice (next after the known codes).
            /// </summary>
            CallAlreadyGenerated = 57

           
        }
	}
	#endregion Enums
}

#region Performance Counters
namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    /// <summary>
    /// Static holder of the counter handles for the "Elevator System" category.
    /// CreatePerformanceCounters defines the category and UsePerformanceCounters opens writable
    /// handles on it; every handle is null until the latter runs, and writes through a handle need
    /// the category to exist with a matching counter name.
    /// </summary>
    public class ESPerformanceCounters
    {
        #region Perf counter list
        
        /// <summary>
        /// Backed by a RateOfCountsPerSecond32 counter: the shown value is the change in raw count
        /// divided by the seconds between samples, so a raw value rising by 30 over 10 seconds
        /// shows 3.
        /// </summary>
        public static PerformanceCounter _CardSwipesPerSecond;
        /// <summary>
        /// AverageTimer32 shown as (tick delta / tick frequency) / base delta, so it must be
        /// updated together with its base. Example: ticks worth 0.6 seconds added while the base
        /// rises by 3 show 0.2 seconds.
        /// </summary>
        public static PerformanceCounter _NetworkPerformanceAggregate;
        /// <summary>
        /// Denominator for _NetworkPerformanceAggregate: it is the AverageBase created directly
        /// after that timer, and that position is what links the two.
        /// </summary>
        public static PerformanceCounter _AverageDurationBaseForCLMFetch;
        /// <summary>
        /// Plain NumberOfItems64 count with no base or timing; it shows the raw value as last set
        /// or incremented, like the retry, queue and primary ack handles.
        /// </summary>
        public static PerformanceCounter _AckCountBackup;
        public static PerformanceCounter _ProcessQueueCounter;
        public static PerformanceCounter _RetryCounter;
        public static PerformanceCounter _AckCountPrimary;
        /// <summary>
        /// Same timer and base pairing as the network handles: _CPUDatabasePerformanceAggregate
        /// divides by _AverageDurationBaseForCPUDatabase, and _TATPerformanceAggregate by
        /// _AverageDurationBaseForTAT.
        /// </summary>
        public static PerformanceCounter _CPUDatabasePerformanceAggregate;
        public static PerformanceCounter _AverageDurationBaseForCPUDatabase;
        public static PerformanceCounter _TATPerformanceAggregate;
        public static PerformanceCounter _AverageDurationBaseForTAT;
        /// <summary>
        /// Raw 64-bit total whose counter name speaks of admits and rejects reported with latency;
        /// the field name and that counter name are tied only by the string in
        /// UsePerformanceCounters.
        /// </summary>
        public static PerformanceCounter _rejectedCardOldSwipe;
        /// <summary>
        /// COP copies of the three timer and base pairs, registered under names prefixed "COP - "
        /// so their readings stay separate from the unprefixed set.
        /// </summary>
        public static PerformanceCounter _NetworkPerformanceAggregateForCOP;
        public static PerformanceCounter _AverageDurationBaseForCLMFetchForCOP;
        public static PerformanceCounter _CPUDatabasePerformanceAggregateForCOP;
        public static PerformanceCounter _AverageDurationBaseForCPUDatabaseCOP;
        public static PerformanceCounter _TATPerformanceAggregateCOP;
        public static PerformanceCounter _AverageDurationBaseForTATCOP;

        /// <summary>
        /// RCGIF copies of the same three pairs, registered under names prefixed "RCGIF - ".
        /// </summary>
        public static PerformanceCounter _NetworkPerformanceAggregateForRCGIF;
        public static PerformanceCounter _AverageDurationBaseForCLMFetchForRCGIF;
        public static PerformanceCounter _CPUDatabasePerformanceAggregateForRCGIF;
        public static PerformanceCounter _AverageDurationBaseForCPUDatabaseForRCGIF;
        public static PerformanceCounter _TATPerformanceAggregateForRCGIF;
        public static PerformanceCounter _AverageDurationBaseForTATForRCGIF;

        #endregion

        /// <summary>
        /// Deletes any existing "Elevator System" category and recreates it with 24 counters in one
        /// Create call. Both steps change machine-wide registration and need administrative rights;
        /// on failure the exception is only traced, and the category is left as it was, or missing
        /// if the delete succeeded but the create did not.
        /// </summary>
        public static void CreatePerformanceCounters()
        {
            try
            {
                // Create fails if the category already exists, and an existing category's counter
                // list cannot be changed in place, so deleting first is what lets a changed list
                // take effect.
                if (System.Diagnostics.PerformanceCounterCategory.Exists("Elevator System"))
                {
                    System.Diagnostics.PerformanceCounterCategory.Delete("Elevator System");
                }

                // Order inside this collection matters: each AverageBase must come directly after
                // the AverageTimer32 it serves, as the library pairs a timer with the next
                // counter. Moving an entry or inserting one between a pair breaks that average.
                System.Diagnostics.CounterCreationDataCollection counterdataCol = new System.Diagnostics.CounterCreationDataCollection();

                //1
                CounterCreationData counterdata_CardSwipesPerSecond = new CounterCreationData();
                // Counter names are the lookup keys, unique within the category, and
                // UsePerformanceCounters opens each one by exactly the same string.
                counterdata_CardSwipesPerSecond.CounterName = "# of card swipes / sec";
                counterdata_CardSwipesPerSecond.CounterHelp = "Number of cards swiped per second";
                counterdata_CardSwipesPerSecond.CounterType = PerformanceCounterType.RateOfCountsPerSecond32;
                counterdataCol.Add(counterdata_CardSwipesPerSecond);

                //2
                CounterCreationData counterdata_NetworkPerformanceAggregate = new CounterCreationData();
                counterdata_NetworkPerformanceAggregate.CounterName = "Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregate.CounterHelp = "Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregate.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_NetworkPerformanceAggregate);

                //3
                CounterCreationData counterdata_AverageDurationBase = new CounterCreationData();
                // Although the name speaks of the clearance landing matrix, by position this is
                // the base of the network timer added just before it.
                counterdata_AverageDurationBase.CounterName = "average time per clearancelandingmatrix base";
                counterdata_AverageDurationBase.CounterHelp = "Average duration for fetching clearancelandingmatrix base per person";
                counterdata_AverageDurationBase.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBase);

                //4
                CounterCreationData counterdata_CPUDatabasePerformanceAggregate = new CounterCreationData();
                counterdata_CPUDatabasePerformanceAggregate.CounterName = "CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregate.CounterHelp = "CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregate.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_CPUDatabasePerformanceAggregate);


                //5 
                CounterCreationData counterdata_AverageDurationBaseForCPUDB = new CounterCreationData();
                counterdata_AverageDurationBaseForCPUDB.CounterName = "average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDB.CounterHelp = "average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDB.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForCPUDB);

                //6
                CounterCreationData counterdata_TATPerformanceAggregate = new CounterCreationData();
                counterdata_TATPerformanceAggregate.CounterName = "TAT Performance Aggregate";
                counterdata_TATPerformanceAggregate.CounterHelp = "TAT Performance Aggregate";
                counterdata_TATPerformanceAggregate.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_TATPerformanceAggregate);

                //7
                CounterCreationData counterdata_AverageDurationBaseForTAT = new CounterCreationData();
                counterdata_AverageDurationBaseForTAT.CounterName = "average time for TAT base";
                counterdata_AverageDurationBaseForTAT.CounterHelp = "average time for TAT base";
                counterdata_AverageDurationBaseForTAT.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForTAT);

                //8
                CounterCreationData counterdata_AckCountBackup = new CounterCreationData();
                counterdata_AckCountBackup.CounterName = "Ack Count for Backup";
                counterdata_AckCountBackup.CounterHelp = "Ack Count for Backup";
                // NumberOfItems64 keeps a raw 64-bit count that is shown as is, with no base and
                // no time division.
                counterdata_AckCountBackup.CounterType = PerformanceCounterType.NumberOfItems64;
                counterdataCol.Add(counterdata_AckCountBackup);

                //9
                CounterCreationData counterdata_ProcessQueueCounter = new CounterCreationData();
                counterdata_ProcessQueueCounter.CounterName = "Process Queue Counter";
                counterdata_ProcessQueueCounter.CounterHelp = "Process Queue Counter";
                counterdata_ProcessQueueCounter.CounterType = PerformanceCounterType.NumberOfItems64;
                counterdataCol.Add(counterdata_ProcessQueueCounter);
                //11
                CounterCreationData counterdata_RetryCounter = new CounterCreationData();
                counterdata_RetryCounter.CounterName = "Retry Counter";
                counterdata_RetryCounter.CounterType = PerformanceCounterType.NumberOfItems64;
                counterdataCol.Add(counterdata_RetryCounter);

                //12
                CounterCreationData counterdata_AckCountPrimary = new CounterCreationData();
                counterdata_AckCountPrimary.CounterName = "Ack Count for Primary";
                counterdata_AckCountPrimary.CounterType = PerformanceCounterType.NumberOfItems64;
                counterdataCol.Add(counterdata_AckCountPrimary);

                //13
                CounterCreationData counterdata_rejectedCardOldSwipe = new CounterCreationData();
                // UsePerformanceCounters must repeat this long name character for character to
                // open _rejectedCardOldSwipe.
                counterdata_rejectedCardOldSwipe.CounterName = "Total Number of Card Admitted/Rejected Reported With Latency";
                counterdata_rejectedCardOldSwipe.CounterType = PerformanceCounterType.NumberOfItems64;
                counterdataCol.Add(counterdata_rejectedCardOldSwipe);

                //20
                CounterCreationData counterdata_NetworkPerformanceAggregateForCOP = new CounterCreationData();
                // From here the COP block repeats the three timer and base pairs in the same
                // order, each name prefixed "COP - ".
                counterdata_NetworkPerformanceAggregateForCOP.CounterName = "COP - Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregateForCOP.CounterHelp = "COP - Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregateForCOP.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_NetworkPerformanceAggregateForCOP);

                //21
                CounterCreationData counterdata_AverageDurationBaseForCOP = new CounterCreationData();
                counterdata_AverageDurationBaseForCOP.CounterName = "COP - average time per clearancelandingmatrix base";
                counterdata_AverageDurationBaseForCOP.CounterHelp = "COP - Average duration for fetching clearancelandingmatrix base per person";
                counterdata_AverageDurationBaseForCOP.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForCOP);

                //22
                CounterCreationData counterdata_CPUDatabasePerformanceAggregateForCOP = new CounterCreationData();
                counterdata_CPUDatabasePerformanceAggregateForCOP.CounterName = "COP - CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregateForCOP.CounterHelp = "COP - CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregateForCOP.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_CPUDatabasePerformanceAggregateForCOP);


                //23 
                CounterCreationData counterdata_AverageDurationBaseForCPUDatabaseCOP = new CounterCreationData();
                counterdata_AverageDurationBaseForCPUDatabaseCOP.CounterName = "COP - average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDatabaseCOP.CounterHelp = "COP - average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDatabaseCOP.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForCPUDatabaseCOP);

                //24
                CounterCreationData counterdata_TATPerformanceAggregateCOP = new CounterCreationData();
                counterdata_TATPerformanceAggregateCOP.CounterName = "COP - TAT Performance Aggregate";
                counterdata_TATPerformanceAggregateCOP.CounterHelp = "COP - TAT Performance Aggregate";
                counterdata_TATPerformanceAggregateCOP.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_TATPerformanceAggregateCOP);


                //25
                CounterCreationData counterdata_AverageDurationBaseForTATCOP = new CounterCreationData();
                counterdata_AverageDurationBaseForTATCOP.CounterName = "COP - average time for TAT base";
                counterdata_AverageDurationBaseForTATCOP.CounterHelp = "COP - average time for TAT base";
                counterdata_AverageDurationBaseForTATCOP.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForTATCOP);


                //30
                CounterCreationData counterdata_NetworkPerformanceAggregateForRCGIF = new CounterCreationData();
                // RCGIF block, the same three pairs in the same order with an "RCGIF - " prefix.
                counterdata_NetworkPerformanceAggregateForRCGIF.CounterName = "RCGIF - Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregateForRCGIF.CounterHelp = "RCGIF - Network Performance Aggregate";
                counterdata_NetworkPerformanceAggregateForRCGIF.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_NetworkPerformanceAggregateForRCGIF);

                //31
                CounterCreationData counterdata_AverageDurationBaseForRCGIF = new CounterCreationData();
                counterdata_AverageDurationBaseForRCGIF.CounterName = "RCGIF - average time per clearancelandingmatrix base";
                counterdata_AverageDurationBaseForRCGIF.CounterHelp = "RCGIF - Average duration for fetching clearancelandingmatrix base per person";
                counterdata_AverageDurationBaseForRCGIF.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForRCGIF);

                //32
                CounterCreationData counterdata_CPUDatabasePerformanceAggregateForRCGIF = new CounterCreationData();
                counterdata_CPUDatabasePerformanceAggregateForRCGIF.CounterName = "RCGIF - CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregateForRCGIF.CounterHelp = "RCGIF - CPU & Database Performance Aggregate";
                counterdata_CPUDatabasePerformanceAggregateForRCGIF.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_CPUDatabasePerformanceAggregateForRCGIF);


                //33 
                CounterCreationData counterdata_AverageDurationBaseForCPUDatabaseForRCGIF = new CounterCreationData();
                counterdata_AverageDurationBaseForCPUDatabaseForRCGIF.CounterName = "RCGIF - average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDatabaseForRCGIF.CounterHelp = "RCGIF - average time for CPU DB base";
                counterdata_AverageDurationBaseForCPUDatabaseForRCGIF.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForCPUDatabaseForRCGIF);

                //34
                CounterCreationData counterdata_TATPerformanceAggregateForRCGIF = new CounterCreationData();
                counterdata_TATPerformanceAggregateForRCGIF.CounterName = "RCGIF - TAT Performance Aggregate";
                counterdata_TATPerformanceAggregateForRCGIF.CounterHelp = "RCGIF - TAT Performance Aggregate";
                counterdata_TATPerformanceAggregateForRCGIF.CounterType = PerformanceCounterType.AverageTimer32;
                counterdataCol.Add(counterdata_TATPerformanceAggregateForRCGIF);


                //35
                CounterCreationData counterdata_AverageDurationBaseForTATForRCGIF = new CounterCreationData();
                counterdata_AverageDurationBaseForTATForRCGIF.CounterName = "RCGIF - average time for TAT base";
                counterdata_AverageDurationBaseForTATForRCGIF.CounterHelp = "RCGIF - average time for TAT base";
                counterdata_AverageDurationBaseForTATForRCGIF.CounterType = PerformanceCounterType.AverageBase;
                counterdataCol.Add(counterdata_AverageDurationBaseForTATForRCGIF);
                
                 // The category name and every counter name here must match the literals in
                 // UsePerformanceCounters; a mismatch is not detected by this method.
                 PerformanceCounterCategory.Create("Elevator System", "Performance Counters for Elevator System", counterdataCol);

            }
            catch (Exception ex)
            {
                // Any failure, including missing rights, ends the method with the category in
                // whatever state the delete left it, and is visible only if Traceverbose is set.
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception:  ESPerformanceCounters.CreatePerformanceCounters().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, errorMsg);
            }
        }

        /// <summary>
        /// Builds a writable handle for each of the 24 counters on the local machine ("."); it only
        /// sets properties and does not create the category, which CreatePerformanceCounters must
        /// already have done. Calling it again replaces every static handle with a new object.
        /// </summary>
        public static void UsePerformanceCounters()
        {
            try
            {
                #region Initializing Counters

                #region 1
                // Each handle gets category, counter name, machine and ReadOnly = false; ReadOnly
                // must be false for Increment, IncrementBy and RawValue writes to be allowed.
                _CardSwipesPerSecond = new PerformanceCounter();
                _CardSwipesPerSecond.CategoryName = "Elevator System";
                _CardSwipesPerSecond.CounterName = "# of card swipes / sec";
                _CardSwipesPerSecond.MachineName = ".";
                _CardSwipesPerSecond.ReadOnly = false;
                #endregion

                #region 2
                // The timer is meant to receive elapsed ticks in Stopwatch timestamp units, as any
                // AverageTimer32 is read that way, while its base handle below moves by one per
                // timed operation.
                _NetworkPerformanceAggregate = new PerformanceCounter();
                _NetworkPerformanceAggregate.CategoryName = "Elevator System";
                _NetworkPerformanceAggregate.CounterName = "Network Performance Aggregate";
                _NetworkPerformanceAggregate.MachineName = ".";
                _NetworkPerformanceAggregate.ReadOnly = false;
                #endregion

                #region 3
                // Opened by the name that sits directly after the network timer in the category,
                // which is what makes it that timer's base.
                _AverageDurationBaseForCLMFetch = new PerformanceCounter();
                _AverageDurationBaseForCLMFetch.CategoryName = "Elevator System";
                _AverageDurationBaseForCLMFetch.CounterName = "average time per clearancelandingmatrix base";
                _AverageDurationBaseForCLMFetch.MachineName = ".";
                _AverageDurationBaseForCLMFetch.ReadOnly = false;
                #endregion

                #region 4
                _CPUDatabasePerformanceAggregate = new PerformanceCounter();
                _CPUDatabasePerformanceAggregate.CategoryName = "Elevator System";
                _CPUDatabasePerformanceAggregate.CounterName = "CPU & Database Performance Aggregate";
                _CPUDatabasePerformanceAggregate.MachineName = ".";
                _CPUDatabasePerformanceAggregate.ReadOnly = false;
                #endregion

                #region 5
                _AverageDurationBaseForCPUDatabase = new PerformanceCounter();
                _AverageDurationBaseForCPUDatabase.CategoryName = "Elevator System";
                _AverageDurationBaseForCPUDatabase.CounterName = "average time for CPU DB base";
                _AverageDurationBaseForCPUDatabase.MachineName = ".";
                _AverageDurationBaseForCPUDatabase.ReadOnly = false;
                #endregion

                #region 6
                _TATPerformanceAggregate = new PerformanceCounter();
                _TATPerformanceAggregate.CategoryName = "Elevator System";
                _TATPerformanceAggregate.CounterName = "TAT Performance Aggregate";
                _TATPerformanceAggregate.MachineName = ".";
                _TATPerformanceAggregate.ReadOnly = false;
                #endregion

                #region 7
                _AverageDurationBaseForTAT = new PerformanceCounter();
                _AverageDurationBaseForTAT.CategoryName = "Elevator System";
                _AverageDurationBaseForTAT.CounterName = "average time for TAT base";
                _AverageDurationBaseForTAT.MachineName = ".";
                _AverageDurationBaseForTAT.ReadOnly = false;
                #endregion

                #region 8
                _AckCountBackup = new PerformanceCounter();
                _AckCountBackup.CategoryName = "Elevator System";
                _AckCountBackup.CounterName = "Ack Count for Backup";
                _AckCountBackup.MachineName = ".";
                _AckCountBackup.ReadOnly = false;
                #endregion

                #region 9
                _ProcessQueueCounter = new PerformanceCounter();
                _ProcessQueueCounter.CategoryName = "Elevator System";
                _ProcessQueueCounter.CounterName = "Process Queue Counter";
                _ProcessQueueCounter.MachineName = ".";
                _ProcessQueueCounter.ReadOnly = false;
                #endregion

                #region 11
                // Plain 64-bit count handle; writes set or adjust the raw value directly.
                _RetryCounter = new PerformanceCounter();
                _RetryCounter.CategoryName = "Elevator System";
                _RetryCounter.CounterName = "Retry Counter";
                _RetryCounter.MachineName = ".";
                _RetryCounter.ReadOnly = false;
                #endregion

                #region 12
                _AckCountPrimary = new PerformanceCounter();
                _AckCountPrimary.CategoryName = "Elevator System";
                _AckCountPrimary.CounterName = "Ack Count for Primary";
                _AckCountPrimary.MachineName = ".";
                _AckCountPrimary.ReadOnly = false;
                #endregion

                #region 13
                // Field name and counter name are worded differently; the only link between them
                // is this string.
                _rejectedCardOldSwipe = new PerformanceCounter();
                _rejectedCardOldSwipe.CategoryName = "Elevator System";
                _rejectedCardOldSwipe.CounterName = "Total Number of Card Admitted/Rejected Reported With Latency";
                _rejectedCardOldSwipe.MachineName = ".";
                _rejectedCardOldSwipe.ReadOnly = false;
                #endregion

                #region 20
                // COP handles mirror the unprefixed timers and bases with the "COP - " prefix;
                // each timer still needs its own base advanced alongside it.
                _NetworkPerformanceAggregateForCOP = new PerformanceCounter();
                _NetworkPerformanceAggregateForCOP.CategoryName = "Elevator System";
                _NetworkPerformanceAggregateForCOP.CounterName = "COP - Network Performance Aggregate";
                _NetworkPerformanceAggregateForCOP.MachineName = ".";
                _NetworkPerformanceAggregateForCOP.ReadOnly = false;
                #endregion

                #region
                // Base for the COP network timer, named like the unprefixed base with the COP
                // prefix added.
                _AverageDurationBaseForCLMFetchForCOP = new PerformanceCounter();
                _AverageDurationBaseForCLMFetchForCOP.CategoryName = "Elevator System";
                _AverageDurationBaseForCLMFetchForCOP.CounterName = "COP - average time per clearancelandingmatrix base";
                _AverageDurationBaseForCLMFetchForCOP.MachineName = ".";
                _AverageDurationBaseForCLMFetchForCOP.ReadOnly = false;
                #endregion

                #region 4
                _CPUDatabasePerformanceAggregateForCOP = new PerformanceCounter();
                _CPUDatabasePerformanceAggregateForCOP.CategoryName = "Elevator System";
                _CPUDatabasePerformanceAggregateForCOP.CounterName = "COP - CPU & Database Performance Aggregate";
                _CPUDatabasePerformanceAggregateForCOP.MachineName = ".";
                _CPUDatabasePerformanceAggregateForCOP.ReadOnly = false;
                #endregion

                #region 5
                _AverageDurationBaseForCPUDatabaseCOP = new PerformanceCounter();
                _AverageDurationBaseForCPUDatabaseCOP.CategoryName = "Elevator System";
                _AverageDurationBaseForCPUDatabaseCOP.CounterName = "COP - average time for CPU DB base";
                _AverageDurationBaseForCPUDatabaseCOP.MachineName = ".";
                _AverageDurationBaseForCPUDatabaseCOP.ReadOnly = false;
                #endregion

                #region 6
                _TATPerformanceAggregateCOP = new PerformanceCounter();
                _TATPerformanceAggregateCOP.CategoryName = "Elevator System";
                _TATPerformanceAggregateCOP.CounterName = "COP - TAT Performance Aggregate";
                _TATPerformanceAggregateCOP.MachineName = ".";
                _TATPerformanceAggregateCOP.ReadOnly = false;
                #endregion

                #region 7
                _AverageDurationBaseForTATCOP = new PerformanceCounter();
                _AverageDurationBaseForTATCOP.CategoryName = "Elevator System";
                _AverageDurationBaseForTATCOP.CounterName = "COP - average time for TAT base";
                _AverageDurationBaseForTATCOP.MachineName = ".";
                _AverageDurationBaseForTATCOP.ReadOnly = false;
                #endregion

                #region 30
                // RCGIF handles follow the same pairing with the "RCGIF - " prefix.
                _NetworkPerformanceAggregateForRCGIF = new PerformanceCounter();
                _NetworkPerformanceAggregateForRCGIF.CategoryName = "Elevator System";
                _NetworkPerformanceAggregateForRCGIF.CounterName = "RCGIF - Network Performance Aggregate";
                _NetworkPerformanceAggregateForRCGIF.MachineName = ".";
                _NetworkPerformanceAggregateForRCGIF.ReadOnly = false;
                #endregion

                #region
                _AverageDurationBaseForCLMFetchForRCGIF = new PerformanceCounter();
                _AverageDurationBaseForCLMFetchForRCGIF.CategoryName = "Elevator System";
                _AverageDurationBaseForCLMFetchForRCGIF.CounterName = "RCGIF - average time per clearancelandingmatrix base";
                _AverageDurationBaseForCLMFetchForRCGIF.MachineName = ".";
                _AverageDurationBaseForCLMFetchForRCGIF.ReadOnly = false;
                #endregion

                #region 32
                _CPUDatabasePerformanceAggregateForRCGIF = new PerformanceCounter();
                _CPUDatabasePerformanceAggregateForRCGIF.CategoryName = "Elevator System";
                _CPUDatabasePerformanceAggregateForRCGIF.CounterName = "RCGIF - CPU & Database Performance Aggregate";
                _CPUDatabasePerformanceAggregateForRCGIF.MachineName = ".";
                _CPUDatabasePerformanceAggregateForRCGIF.ReadOnly = false;
                #endregion

                #region 33
                _AverageDurationBaseForCPUDatabaseForRCGIF = new PerformanceCounter();
                _AverageDurationBaseForCPUDatabaseForRCGIF.CategoryName = "Elevator System";
                _AverageDurationBaseForCPUDatabaseForRCGIF.CounterName = "RCGIF - average time for CPU DB base";
                _AverageDurationBaseForCPUDatabaseForRCGIF.MachineName = ".";
                _AverageDurationBaseForCPUDatabaseForRCGIF.ReadOnly = false;
                #endregion

                #region 34
                _TATPerformanceAggregateForRCGIF = new PerformanceCounter();
                _TATPerformanceAggregateForRCGIF.CategoryName = "Elevator System";
                _TATPerformanceAggregateForRCGIF.CounterName = "RCGIF - TAT Performance Aggregate";
                _TATPerformanceAggregateForRCGIF.MachineName = ".";
                _TATPerformanceAggregateForRCGIF.ReadOnly = false;
                #endregion

                #region 
                _AverageDurationBaseForTATForRCGIF = new PerformanceCounter();
                _AverageDurationBaseForTATForRCGIF.CategoryName = "Elevator System";
                _AverageDurationBaseForTATForRCGIF.CounterName = "RCGIF - average time for TAT base";
                _AverageDurationBaseForTATForRCGIF.MachineName = ".";
                _AverageDurationBaseForTATForRCGIF.ReadOnly = false;
                #endregion

                #endregion
            }
            catch (Exception ex)
            {
                // An exception partway through leaves the earlier handles assigned and the later
                // ones null, so code using a later field must cope with null.
                string errorMsg = string.Format(CultureInfo.InvariantCulture, "Exception:  ESPerformanceCounters.UsePerformanceCounters().  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(VeldadexServerComponent.Traceverbose, errorMsg);
            }
        }
    }
}
#endregion

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    #region FloorActionStructure
    /// <summary>
    /// Mutable bundle for one floor override request: which floor, the status to apply, the manual
    /// or event action object involved and the original action arguments. It has no constructor
    /// logic, so every reference property starts null and FloorIndex starts at 0.
    /// </summary>
    public class FloorActionStructure
    {
        #region Variables
        /// <summary>
        /// Floor Override Status to be set on
        /// </summary>
        public int FloorIndex { get; set; }

        /// <summary>
        /// Floor Status either Locked or Unlocked
        /// </summary>
        public FloorStatus FloorOverrideStatus { get; set; }

        /// <summary>
        /// Manual Action Object which is executed
        /// </summary>
        public ManualAction ManualActionObject { get; set; }

        /// <summary>
        /// Event Action Object which in turn is executed
        /// </summary>
        public XFEvent EventActionObject { get; set; }

        /// <summary>
        /// Action event arguments which are passed initially
        /// </summary>
        public VictorActionSturcture ActionEventArgs { get; set; }
        #endregion
    }
    #endregion

    #region VictorActionSturcture
    /// <summary>
    /// Plain holder of the identifiers and source object for one action, carried inside
    /// FloorActionStructure through ActionEventArgs; SourceType is a free string, so nothing ties
    /// it to the actual type of SourceDSO.
    /// </summary>
    public class VictorActionSturcture
    {
        #region Variables
        /// <summary>
        /// The Unique identifier for the Action
        /// </summary>
        public Guid ActionGUID { get; set; }

        /// <summary>
        /// The Unique identifier for the source which has triggered the action
        /// </summary>
        public Guid SourceGUID { get; set; }

        /// <summary>
        /// The type of the source triggering the action
        /// </summary>
        public string SourceType { get; set; }

        /// <summary>
        /// The source which has triggered the action
        /// </summary>
        public CoreDSO SourceDSO { get; set; }

        #endregion
    }
    #endregion
}
