using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;


namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    /// <summary> The message is programmed in the derived CoreMessageFormatBase
    /// layout based on the device, agent, object etc. and the
    /// parameters.
    /// </summary>
    public class JournalGalaxyMessageFormatString9001 : GalaxyMessageFormat
    {
        public JournalGalaxyMessageFormatString9001()
        {
        }

        /// <summary>
        /// Items are passed to BuildJournalMessage in order objectName, stateEnum, objectName2,
        /// filling {0}, {1} and {2} of the format string.
        /// </summary>
        public JournalGalaxyMessageFormatString9001(CoreDSO objectThatChanged, object objectName, object stateEnum,object objectName2)
        {
            // sourceName and GUID are assigned but never read by the shown code; only the
            // BuildJournalMessage call shapes the message.
            string sourceName = string.Empty;

            /// using the top level CoreDSO - which is provided as on of the constructor parameters
            /// we build the journal message from the CoreDSO and the message items

            if (objectThatChanged.ContainsKey("Name"))
            {
                sourceName = (string)objectThatChanged["Name"];
            }
            else
                if (objectThatChanged.ContainsKey("GUID"))
            {
                string GUID = objectThatChanged["GUID"].ToString(); 

            }
            // The item order must match MessageItemTags and DefaultFormatString, e.g. ("Zone A",
            // Armed, "Panel 1") gives "Partition 'Zone A' is Armed on Panel 'Panel 1'".
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName,stateEnum,objectName2});

        }

        public override int MessageId
        {
            get
            {
                // Id and FormatKey both carry 9001; keep them unique and in step across the
                // formats.
                return 9001;
            }
        }

        /// <summary> the programmers key into the resource string table
        /// 
        /// At runtime the translator replaces the resource key with the format stored in the the resource. 
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalGalaxyMessageFormatString9001"; }
        }

        /// <summary> This property provides a String.Format that is executed by the translator
        /// at runtime.
        /// 
        /// When tags are used the MessageItemTags property must include the tags.
        /// </summary>
        public override string DefaultFormatString
        {
            get
            {
                // Three placeholders, so the constructor must supply exactly three message items.
                return "Partition '{0}' is {1} on Panel '{2}'";
            }
        }

        /// <summary> This property defines the tags that are sent to the translator
        /// for every journal message instance.
        /// 
        /// The Translator uses the translations defined in the LogFormatTranslationOptions
        /// for the selected tags.
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // Tag order follows placeholders: {0} primary name, {1} state looked up as a
                // status resource, {2} secondary name.
                return new FormatTagData[] {
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus),
                    new FormatTagData(TAG_Secondary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName) };
            }
        }
    }
}
