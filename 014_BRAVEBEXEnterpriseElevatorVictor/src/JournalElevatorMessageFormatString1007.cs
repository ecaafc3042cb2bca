/*
 * Defines the journal entry for a landing selection by floor name: message id 10003, format key
 * LandingSelectionMessageByFloorName and default text "User '{0}' selected {2}, {3} from Floor
 * {1}." The constructor passes the changed object and four values to BuildJournalMessage, in the
 * same order as the four tags.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1007 : JournalElevatorMessageFormat
    {
        public JournalElevatorMessageFormatString1007()
        {

        }

        public JournalElevatorMessageFormatString1007(CoreDSO objectThatChanged, object user, object sourceFloor, object destinationFloor, object floorSide)
        {
            // The placeholders are not in list order. With values U, L, 7 and Front, composite
            // formatting gives: User 'U' selected 7, Front from Floor L.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { user, sourceFloor, destinationFloor, floorSide });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => LandingSelectionMessageByFloorNameId;

        ///<inheritdoc/>
        public override string FormatKey => LandingSelectionMessageByFloorName;

        ///<inheritdoc/>
        public override string DefaultFormatString => LandingSelectionMessageByFloorNameFormat;

        ///<inheritdoc/>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.COLUMNTRANSLATE));
                // The floor side takes no translation option; the other three tags are column
                // translated.
                tags.Add(new FormatTagData(TAG_FloorSide));
                
                return tags.ToArray();
            }
        }
        #endregion

    }
}
