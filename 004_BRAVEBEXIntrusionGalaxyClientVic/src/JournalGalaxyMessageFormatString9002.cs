using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;


namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    /// <summary> The message is programmed in the derived CoreMessageFormatBase
    /// layout based on the device, agent, object etc. and the
    /// parameters.
    /// </summary>
    public class JournalGalaxyMessageFormatString9002 : GalaxyMessageFormat
    {
        public JournalGalaxyMessageFormatString9002()
        {
        }

        /// <summary>
        /// Items go in order stateEnum, objectName, so here the state comes first, unlike 9001.
        /// </summary>
        public JournalGalaxyMessageFormatString9002(CoreDSO objectThatChanged, object stateEnum,object objectName)
        {
            // sourceName and GUID are assigned but not used afterward; the CoreDSO list and item
            // list alone feed BuildJournalMessage.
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
            // With (Disarmed, "Panel 1") the default text reads "Disarmed on Panel 'Panel 1'".
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() {  stateEnum,objectName});

        }

        public override int MessageId
        {
            get
            {
                // Each format class carries its own id; 9002 must not be reused by another format.
                return 9002;
            }
        }

        /// <summary> the programmers key into the resource string table
        /// 
        /// At runtime the translator replaces the resource key with the format stored in the the resource. 
        /// </summary>
        public override string FormatKey
        {
            get { return "JournalGalaxyMessageFormatString9002"; }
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
                // Two placeholders: {0} the state, {1} the panel name.
                return "{0} on Panel '{1}'";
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
                // State tag is first here to match {0}; swapping entries would translate the panel
                // name as a status.
                return new FormatTagData[] {
                    new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ResourceLookupStatus),
                    new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.JournalRelatedObjectName) };
            }
        }
    }
}
