/*
 * Defines journal message 10020, logged at server component start-up. It carries a single string
 * and no changed objects. That string is described by one tag with no translation applied.
 */
using System.Linq;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
    /// <summary>
    /// Journal entry marking that the VELDADEX server component is initializing.
    /// </summary>
    public class JournalVeldadexMessageFormatString20 : JournalVeldadexMessageFormat
    {
        /// <summary>
        /// Tag name for the single string value; MessageItemTags uses it.
        /// </summary>
        public const string TAG_FormattedMessage = "FormattedMessage";

        /// <summary>
        /// Does not call BuildJournalMessage, so the string value is not set.
        /// </summary>
        public JournalVeldadexMessageFormatString20() { }

        public JournalVeldadexMessageFormatString20(string formattedMessage)
        {
            // An empty CoreDSO list is passed because no object changed; the one value matches the
            // one tag.
            BuildJournalMessage(new List<CoreDSO>(), new List<object> { formattedMessage });
        }

        /// <summary>
        /// 10000 + 20 = 10020.
        /// </summary>
        public override int MessageId { get { return 10020; } }

        public override string FormatKey { get { return "JournalVeldadexMessageFormatString20"; } }

        /// <summary>
        /// The fallback text contains no placeholders.
        /// </summary>
        public override string DefaultFormatString { get { return "VELDADEX Server Component Initializing."; } }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // LogFormatTranslationOptions.None leaves the string untranslated.
                return new List<FormatTagData>()
                {
                    new FormatTagData(TAG_FormattedMessage, LogFormatTranslationOptions.None)
                }.ToArray();
            }
        }
    }
}
