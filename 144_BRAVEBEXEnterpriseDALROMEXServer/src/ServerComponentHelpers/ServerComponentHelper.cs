/*
 * Reads section layouts from an XML file and turns them into the section numbers and subsection
 * maps used to address panel programming for zones, outputs and labels. It also manages cached
 * schedule objects and provides byte helpers for incoming panel data. Every SectionReadWriteHelper
 * lookup goes through GetValues, which reads and deserializes the XML file again on each call,
 * then picks the first Section whose Type matches. TimeSpecObject.Initialize loads the TimeSpec
 * cache that its Find methods query, and UnInitialize releases it. Utility splits a received
 * buffer into packets for one panel, dumps bytes as hex and formats exception logs.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.NextGen.Common.SecurityObjects;
using System.Globalization;
using BRAVEBEX.Intrusion.Common.ITV2Objects;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models;
using System.Linq;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
	public class SectionReadWriteHelper
	{
		/// <summary>
		/// Returns the deserialized configuration, or null when the file's root does not
		/// deserialize to a SectionReadValue.
		/// </summary>
		public static SectionReadValue GetValues(string protocolKey)
		{
			var sectionReadValue = GetAllSectionReadConfigurations() as SectionReadValue;
			if(sectionReadValue!=null)
			
				return sectionReadValue;
			else return null;
		}

		/// <summary>
		/// Builds the path from the application base directory and appends "ServerComponents"
		/// unless the directory already ends with it. The comparison lowercases the path, so any
		/// casing of that folder name is accepted. Deserialization errors and a missing file
		/// propagate to the caller.
		/// </summary>
		public static object GetAllSectionReadConfigurations()
		{
            var filePath = AppDomain.CurrentDomain.BaseDirectory;
            if (!filePath.ToLower().EndsWith("servercomponents\\"))
			{
                filePath = Path.Combine(filePath, "ServerComponents");
			}
            XmlSerializer serializer = new XmlSerializer(typeof(SectionReadValue));
            TextReader reader = new StreamReader(Path.Combine(filePath, "ITV2SectionReadConfiguration.xml"));
            object obj = serializer.Deserialize(reader);
            reader.Close();
			return obj;
		}

		/// <summary>
		/// Returns "SectionNumber", which is FromSection offset by partitionIndex, and
		/// "SubSection", which maps each subsection to the sorted 1-based bit positions of the
		/// given zones. If no ZoneAssignment section exists, Find returns null and the member
		/// access throws.
		/// </summary>
		public static Dictionary<string, Object> GetSectionNumberForZoneAssignment(int[] zones, string panelType, int partitionIndex)
		{
			var sectionNumberDict = new Dictionary<string, Object>();
			var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneAssignment"; }));
			sectionNumberDict.Add("SectionNumber", section.FromSection + partitionIndex);

			var subsectionAssignmentDict = new Dictionary<int, List<int>>();

			// Zones fall into 1-based groups of eight. For example, zone 8 gives subsection 1 with
			// depth 8, zone 9 gives subsection 2 with depth 1, and zone 17 gives subsection 3 with
			// depth 1. A repeated zone adds its depth twice, and zone 0 maps to subsection 0 with
			// depth 8.
			foreach (var zoneNumber in zones)
			{
				var subsection = zoneNumber % 8 == 0 ? zoneNumber / 8 : zoneNumber / 8 + 1;
				var subsectiondepth = zoneNumber % 8 == 0 ? 8 : zoneNumber % 8;
				if (!subsectionAssignmentDict.ContainsKey(subsection))
				{
					subsectionAssignmentDict.Add(subsection, new List<int>());
				}
				var details = subsectionAssignmentDict[subsection];
				details.Add(subsectiondepth);
				// The list is sorted after every insert, so each list stays in ascending order no
				// matter how the zones are ordered.
				details.Sort();
			}

			// When the config gives a two-element range, every subsection in it (inclusive) is
			// present in the result, with an empty list if none of its zones were given. Other
			// lengths leave only the subsections that were hit.
			if (section.SubSections.Length == 2)
			{
				for (var sectionLoop = section.SubSections[0]; sectionLoop <= section.SubSections[1]; sectionLoop++)
				{
					if (!subsectionAssignmentDict.ContainsKey(sectionLoop))
					{
						subsectionAssignmentDict.Add(sectionLoop, new List<int>());
					}
				}
			}

			sectionNumberDict.Add("SubSection", subsectionAssignmentDict);
			return sectionNumberDict;
		}

		/// <summary>
		/// Wraps the ZoneAttribute start section in the same dictionary shape that the zone
		/// assignment lookup returns, without any subsection data.
		/// </summary>
		public static Dictionary<string, Object> GetSectionNumberForZoneArrtibuteWrite(string panelType)
		{
			var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneAttribute"; }));
			return new Dictionary<string, Object>
			{
				{"SectionNumber", section.FromSection}
			};
		}

		/// <summary>
		/// Returns the same number as GetSectionNumberForZoneArrtibuteWrite, unwrapped from the
		/// dictionary.
		/// </summary>
		public static int GetSectionNumberForZoneArrtibute(string panelType)
		{
			return (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneAttribute"; })).FromSection;
		}

        public static int GetSectionNumberForOutputAttributeWrite(string panelType)  
        {
            return (GetValues(panelType).Sections.Find((s) => { return s.Type == "OutputAttribute"; })).FromSection;
        }

        /// <summary>
        /// Returns the dictionary form of the ZoneDefinition start section.
        /// GetSectionNumberForZoneDefinition returns the bare integer.
        /// </summary>
        public static Dictionary<string, Object> GetSectionNumberForZoneDefinitionnWrite(string panelType)
        {
			var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneDefinition"; }));
			return new Dictionary<string, Object>
			{
				{"SectionNumber", section.FromSection }
			};
		}
        
        public static int GetSectionNumberForZoneDefinition(string panelType)
        {
            return (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneDefinition"; })).FromSection;
        }

		public static int GetSectionNumberForVirtualZoneDefinition(string panelType)
		{
			return (GetValues(panelType).Sections.Find((s) => { return s.Type == "VirtualZone"; })).FromSection;
		}

		/// <summary>
		/// The subsection path is the first configured subsection followed by the zone number, so
		/// its depth is always 2. When the section has no subsections configured, the result is
		/// null, and callers must handle that.
		/// </summary>
		public static Dictionary<string, Object> GetSectionNumberForZoneLabelWrite(int zoneNumber,string panelType)
        {
			var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "ZoneLabel"; }));

			if (section.SubSections.Length!=0)
			{
				var dict = new Dictionary<string, Object>();
				dict.Add("SectionNumber", section.FromSection);
				dict.Add("SubSection", new int[] {section.SubSections[0], zoneNumber });
				dict.Add("SubsectionDepth", 2);
				return dict;
			}
			return null;
		}

		/// <summary>
		/// The single subsection is 100 plus the partition number, so partition 3 gives subsection
		/// 103. The configured subsection values are only checked for being non-empty. The result
		/// is null when there are none.
		/// </summary>
		public static Dictionary<string, Object> GetSectionNumberForPartitionLabelWrite(int paritionNumber, string panelType)
		{
			var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "PartitionLabel"; }));

			if (section.SubSections.Length != 0)
			{
				var dict = new Dictionary<string, Object>();
				dict.Add("SectionNumber", section.FromSection);
				dict.Add("SubSection", new int[] { 100 + paritionNumber });
				return dict;
			}
			return null;
		}

        /// <summary>
        /// The output lookups below return only FromSection. ToSection and SubSections are not used
        /// for these types.
        /// </summary>
        public static int GetSectionNumberForOutputAssignment(string panelType)
        {
            var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "OutputAssignment"; }));
            return section.FromSection;
        }

        public static int GetSectionNumberForOutputTypeWrite(string panelType)
        {
            var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "OutputType"; }));
            return section.FromSection;
        }
        public static int GetSectionNumberForOutputZoneFollower(string panelType)
		{
            var section = (GetValues(panelType).Sections.Find((s) => { return s.Type == "OutputZoneFollower"; }));
            return section.FromSection;
        }
    }
    /// <summary>
    /// Root of ITV2SectionReadConfiguration.xml. XmlSerializer maps elements to these public
    /// properties by name.
    /// </summary>
    public class SectionReadValue
	{
		public List<Section> Sections { get; set; }
	}

	/// <summary>
	/// One configured section entry. Type is the key that the helper methods match exactly,
	/// including case.
	/// </summary>
	public class Section
	{
		public string Type { get; set; }
        public int FromSection { get; set; }
		public int ToSection { get; set; }
		public int SubSectionDepth { get; set; }

		/// <summary>
		/// Read either as a two-value inclusive range (zone assignment) or by its first element
		/// (zone label), depending on the caller.
		/// </summary>
		public int[] SubSections { get; set; }
    }

    public class TimeSpecObject
    {
        /// <summary>
        /// Asks the base component to load every TimeSpec into the cache as one page of
        /// int.MaxValue items, kept live. Failures are logged to the error and trace logs and not
        /// rethrown, so startup continues with no schedules cached.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                BaseServerComponent.LoadCache(new CacheFilter()
                {
                    TypeFullName = typeof(TimeSpec).FullName,
                    PageNumber = 1,
                    PageSize = int.MaxValue,
                    KeepLive = true,
                });
            }
            catch (Exception ex)
            {
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: TimeSpecObject.Initialize().  Exception Details: {0}", ex.Message);
                ITV2ServerHelper.WriteErrorLog(errorMessage);
                ITV2ServerHelper.WriteTraceLog(errorMessage);
            }
        }

        public static void UnInitialize()
        {
            BaseServerComponent.UnLoadCache(typeof(TimeSpec));
        }

        /// <summary>
        /// Returns the cached TimeSpec objects. An empty result and any exception both come back as
        /// null, so callers cannot tell "none cached" from a failure.
        /// </summary>
        public static CoreDSO[] FindScheduleObjectsInCache()
        {
            try
            {
                CoreDSO[] scheduleObjs = BaseServerComponent.GetObjectFromCacheByType(typeof(TimeSpec));

                return (scheduleObjs != null && scheduleObjs.Length > 0) ? scheduleObjs : null; // get schedule from cache
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Filters the cache on ObjectID equal to scheduleId and converts the first match. Null
        /// means there was no match, the object was not a TimeSpec, or the lookup threw.
        /// </summary>
        public static TimeSpec FindScheduleObject(int scheduleId)
        {
            string[] filterProperty = new string[1];
            object[] filterValue = new object[1];

            try
            {
                filterProperty[0] = "ObjectID";
                filterValue[0] = scheduleId;
                CoreDSO[] outputDsoArray = BaseServerComponent.GetObjectFromCache(typeof(TimeSpec), filterProperty, filterValue);
                if (outputDsoArray != null && outputDsoArray.Length > 0)
                    return outputDsoArray[0].ToDataServiceObject() as TimeSpec;
                else
                    return null;
            }
            catch (System.Exception)
            {
                return null;
            }
        }
    }

	public class Utility
	{
        /// <summary>
        /// Checks if the source byte array contains the separator byte array starting at a given index.
        /// </summary>
        /// <param name="source">The source byte array.</param>
        /// <param name="separator">The sequence to search for in the source array.</param>
        /// <param name="index">The starting index in the source array.</param>
        /// <returns>True if the sequence is found, otherwise false.</returns>
        private static bool Equals(byte[] source, byte[] separator, int index)
        {
            // An empty separator matches at any index. Running past the end of source counts as a
            // mismatch instead of throwing.
            for (int i = 0; i < separator.Length; ++i)
            {
                if (index + i >= source.Length || source[index + i] != separator[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Separates the source byte array into a list of packets, each prefixed by the panel account number.
        /// </summary>
        /// <param name="source">The source byte array.</param>
        /// <param name="localPanel">The panel whose account number the packets must carry.</param>
        /// <returns>List&lt;byte[]&gt;</returns>
        public static List<byte[]> SeparateAsListOfByteArray(byte[] source, Itv2LocalPanel localPanel)
        {
            List<byte[]> packets = new List<byte[]>();
            try
            {
                var i = 0;
                while (i < source.Length)
                {
                    var indexStart = Array.IndexOf(source, (byte)126, i); // > (0x7E - packet start)
                    var indexEnd = Array.IndexOf(source, (byte)127, i); // > (0x7F - packet end)
                    // A start marker at index 0 fails the > 0 test, so a buffer without any
                    // account prefix yields no packets. Scanning also stops when either marker is
                    // missing after i.
                    if (indexStart > 0 && indexEnd > 0)
                    {
                        #region Checking Panel account is correct or not..
                        var accountLength = indexStart - i;
                        var accountBytes = new byte[accountLength];
                        Array.Copy(source, i, accountBytes, 0, accountLength);
                        var accountstr = System.Text.Encoding.ASCII.GetString(accountBytes.ToArray());
                        if (!string.IsNullOrEmpty(accountstr))
                        {
                            if (accountstr != localPanel.PanelAccountNumber)
                            {
                                ITV2ServerHelper.WriteErrorLog($"Panel account number mismatch on panel : {localPanel.Name}");
                                ITV2ServerHelper.WriteErrorLog($"Received Panel account number : {accountstr} -  {localPanel.Name}");
                                ITV2ServerHelper.WriteErrorLog($"Stored Panel account number : {localPanel.PanelAccountNumber} -  {localPanel.Name}");
                                // Panel Account Number Missmathced
                                var itv2panel = ServerComponentKnownObjects.Instance.Itv2PersistenceLayerProvider.Panel.FindPanelByObjectId(localPanel.ObjectId);
                                Itv2ServerComponent.Itv2JournalHelperObject.JournalPanelCommandErrorActivity(itv2panel, CommandErrorJournalEnum.PanelAccountNumberMalformed);
                            }
                            else
                            {
                                var length = indexEnd - indexStart + 1;
                                var packet = new byte[length];
                                Array.Copy(source, indexStart, packet, 0, length);
                                packets.Add(packet);
                            }
                        }
                        #endregion
                        // The scan resumes after the end marker whether the packet was kept or
                        // rejected, so one bad account does not discard the rest of the buffer.
                        i = indexEnd + 1;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                string exp = exception.Message;
                if (exception.InnerException != null)
                {
                    // Only one level of inner exception is read, and its message replaces the
                    // outer one.
                    exp = exception.InnerException.Message;
                }
                string errorMessage = string.Format(CultureInfo.InvariantCulture, "Exception: Utility.SeparateAsListOfByteArray().  Exception Details: {0}-{1}", exp, localPanel.Name);
                ITV2ServerHelper.WriteErrorLog(errorMessage);
                ITV2ServerHelper.WriteTraceLog(errorMessage);
            }

            return packets;
        }

        /// <summary>
        /// Each byte becomes a space plus two lowercase hex digits. For example, {0x7E, 0x0A} gives
        /// " 7e 0a", and count 0 gives an empty string. A null array throws, but a negative or
        /// out-of-range window returns null.
        /// </summary>
        public static string PrintByteArrayAsString(byte[] messageData, int offset, int count)
        {
            if (messageData == null)
            {
                throw new ArgumentNullException("messageData");
            }

            if (offset < 0 || count < 0 || messageData.Length < (offset + count))
            {
                return null;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder(count);

            for (int i = offset; i < offset + count; i++)
            {
                sb.AppendFormat("{0}{1:x2}", " ", messageData[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Logs to the error log only, not the trace log, preferring the first inner exception's
        /// message.
        /// </summary>
        public static void LogException(Exception ex, string source, string panelName)
        {
            string exp = ex.Message;
            if (ex.InnerException != null)
            {
                exp = ex.InnerException.Message;
            }
            ITV2ServerHelper.WriteErrorLog(string.Format(CultureInfo.InvariantCulture, "Exception:{0}.  Exception Details: {1} - {2}", source, exp, panelName));
        }

        /// <summary>
        /// Returns the value for key, or null when the key is absent. The loop ends once
        /// TryGetValue succeeds or ContainsKey confirms the key is not there.
        /// </summary>
        public static object GetValue(Dictionary<string, object> dict, string key)
        {
            object response = null;
            while (!dict.TryGetValue(key, out response))
            {
                if (!dict.ContainsKey(key)) break;
            }
            return response;
        }
    }
}
