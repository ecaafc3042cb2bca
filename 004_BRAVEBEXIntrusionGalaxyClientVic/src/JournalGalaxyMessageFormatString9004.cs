using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;


namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    /// <summary> The message is programmed in the derived CoreMessageFormatBase
    /// layout based on the device, agent, object etc. and the
    /// parameters.
    /// </summary>
    public class JournalGalaxyMessageFormatString9004 : GalaxyMessageFormat
    {
        public JournalGalaxyMessageFormatString9004()
        {
        }

        /// <summary>
        /// Items go in order ObjectType, PrimaryDsoObjectName, Message; the third is free text
        /// rather than a state.
        /// </summary>
        public JournalGalaxyMessageFormatString9004(CoreDSO objectThatChanged,object ObjectType, object PrimaryDsoObjectName,object Message)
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
            // For example ("Panel", "Main", "offline") yields "Panel 'Main' is offline.".
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { ObjectType, PrimaryDsoObjectName,Message});

        }

        public override int MessageId
        {
            get
            {
                // Distinct from 9003 even though the default text is identical.
                return 9004;
            }
        }

        /// <summary> the programmers key into the resource string table
        /// 
        /// At runtime the translator replaces the resource key with the format stored in the the resource. 
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalGalaxyMessageFormatString9004"; }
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
                // {2} is the raw message item, not a looked-up state as in 9003.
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
                // TAG_Message is translated as a related object name rather than through the
                // status lookup 9003 uses for its third value.
                return new FormatTagData[] {
                    new FormatTagData(TAG_ObjectType, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName),
                    new FormatTagData(TAG_Message, LogFormatTranslationOptions.JournalRelatedObjectName)};
            }
        }
    }
}
