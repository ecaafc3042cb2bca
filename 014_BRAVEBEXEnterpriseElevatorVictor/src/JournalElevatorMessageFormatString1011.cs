/*
 * Defines the journal entry for an admitted pin code: message id 10004, format key PinCodeMessage
 * and default text "'{0}' is admitted at {1}". The constructor passes the changed object and two
 * values to BuildJournalMessage, and both tags are column translated.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1011 : JournalElevatorMessageFormat
    {
        /// <summary>
        /// Creates the type without building a message; only the other constructor calls
        /// BuildJournalMessage.
        /// </summary>
        public JournalElevatorMessageFormatString1011()
        {

        }

        public JournalElevatorMessageFormatString1011(CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            // objectName takes the PrimaryObject position ({0}) and stateEnum takes the
            // SecondaryObject position ({1}). Unlike the status formats, neither value is
            // enumerated.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, stateEnum });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => PinCodeMessageMessageId;

        ///<inheritdoc/>
        public override string FormatKey => PinCodeMessage;

        ///<inheritdoc/>
        public override string DefaultFormatString => PinCodeMessageFormat;

        ///<inheritdoc/>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_PrimaryObject, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_SecondaryObject, LogFormatTranslationOptions.COLUMNTRANSLATE));
                return tags.ToArray();
            }
        }
        #endregion

    }
}
