/*
 * Defines journal message 10021 for a successful server component start. Like 10020, it passes one
 * string and an empty object list to BuildJournalMessage. It describes that string with a single
 * untranslated tag.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    /// <summary>
    /// Journal entry marking that the VELDADEX server component initialized successfully; follows 10020
    /// in numbering.
    /// </summary>
    public class JournalVeldadexMessageFormatString21 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Tag name for the lone string value, referenced by MessageItemTags.
        /// </summary>
        public const string TAG_FormattedMessage = "FormattedMessage";

        /// <summary>
        /// Leaves the entry without a value since BuildJournalMessage is not called.
        /// </summary>
        public JournalVeldadexMessageFormatString21() { }

        public JournalVeldadexMessageFormatString21(string formattedMessage)
        {
            // No CoreDSO is supplied; formattedMessage is the only value.
            BuildJournalMessage(new List<CoreDSO>(), new List<object> { formattedMessage });
        }

        public override int MessageId { get { return 10021; } }

        /// <summary>
        /// Key text equals the class name.
        /// </summary>
        public override string FormatKey { get { return "JournalVeldadexMessageFormatString21"; } }

        /// <summary>
        /// No placeholders appear in this fallback text.
        /// </summary>
        public override string DefaultFormatString { get { return "VELDADEX Server Component initialized successfully."; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // One tag only, matching the single value passed in the constructor.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_FormattedMessage, LogFormatTranslationOptions.None)
                }.ToArray();
            }
        }
    }
}
