/*
 * Defines a second landing selection entry: message id 10002, format key LandingSelectionMessage
 * and default text "'{0}' selected Landing {1} {2}". The constructor hands the changed object and
 * three values to BuildJournalMessage, one for each tag listed by MessageItemTags.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1006 : JournalElevatorMessageFormat
    {
        public JournalElevatorMessageFormatString1006()
        {

        }

        public JournalElevatorMessageFormatString1006(CoreDSO objectThatChanged, object user, object floorSide, object landingNumber)
        {
            // The values follow the tag order: user, then floor side, then landing number.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { user, floorSide, landingNumber });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => LandingSelectionMessageId;

        ///<inheritdoc/>
        public override string FormatKey => LandingSelectionMessage;

        ///<inheritdoc/>
        public override string DefaultFormatString => LandingSelectionFormat;

        ///<inheritdoc/>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.COLUMNTRANSLATE));
                // Unlike the LandingSelection format, the floor side here is column translated
                // rather than enumerated. The landing number below takes no option.
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_LandingNumber));
                return tags.ToArray();
            }
        }
        #endregion

    }
}
