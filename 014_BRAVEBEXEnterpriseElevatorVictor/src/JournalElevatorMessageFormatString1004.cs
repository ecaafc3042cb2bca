/*
 * Defines the journal entry for a kiosk going online: message id 10001, format key KioskOnline,
 * default text "'{0}' is {1}", and two tags. The three-argument constructor passes the changed
 * object and the name and state values to BuildJournalMessage.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1004 : JournalElevatorMessageFormat
    {
        /// <summary>
        /// Creates the type without building a message; only the other constructor calls
        /// BuildJournalMessage.
        /// </summary>
        public JournalElevatorMessageFormatString1004()
        {

        }

        public JournalElevatorMessageFormatString1004(CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            // Values are listed in tag and placeholder order: objectName for Object ({0}), then
            // stateEnum for the enumerated NewStateChange tag ({1}).
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, stateEnum });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => StatusMessageId;

        ///<inheritdoc/>
        public override string FormatKey => KioskOnline;

        ///<inheritdoc/>
        public override string DefaultFormatString => StatusMessageFormat;


        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_Object, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_New_State_Change, LogFormatTranslationOptions.ENUMERATE));
                return tags.ToArray();
            }
        }

        #endregion

    }
}
