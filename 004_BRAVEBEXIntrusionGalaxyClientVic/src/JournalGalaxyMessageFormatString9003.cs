using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;


namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    /// <summary> The message is programmed in the derived CoreMessageFormatBase
    /// layout based on the device, agent, object etc. and the
    /// parameters.
    /// </summary>
    public class JournalGalaxyMessageFormatString9003 : GalaxyMessageFormat
    {
        public JournalGalaxyMessageFormatString9003()
        {
        }

        /// <summary>
        /// Items go in order ObjectType, PrimaryDsoObjectName, stateEnum, filling {0}, {1}, {2}.
        /// </summary>
        public JournalGalaxyMessageFormatString9003(CoreDSO objectThatChanged,object ObjectType, object PrimaryDsoObjectName,object stateEnum)
        {
            // sourceName and GUID are assigned but nothing in the shown code reads them afterward.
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
            // For example ("Zone", "Front Door", Open) yields "Zone 'Front Door' is Open.".
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { ObjectType, PrimaryDsoObjectName,stateEnum});

        }

        public override int MessageId
        {
            get
            {
                // Shares its default text with 9004 but differs in id, key and third tag's
                // translation.
                return 9003;
            }
        }

        /// <summary> the programmers key into the resource string table
        /// 
        /// At runtime the translator replaces the resource key with the format stored in the the resource. 
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalGalaxyMessageFormatString9003"; }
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
                // Same text as 9004; the third value here is a state translated through a status
                // resource lookup.
                return "{0} '{1}' is {2}.";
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
                // The third tag uses ResourceLookupStatus, so stateEnum must be something the
                // status resource lookup can resolve.
                return new FormatTagData[] {
                    new FormatTagData(TAG_ObjectType, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus)};
            }
        }
    }
}
