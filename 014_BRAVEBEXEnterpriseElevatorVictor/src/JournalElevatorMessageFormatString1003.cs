/*
 * Defines the journal entry for a landing selection: message id 10002, format key LandingSelection
 * and default text "'{0}' selected Landing {1} {2}". The constructor hands the changed object and
 * three values to BuildJournalMessage, and MessageItemTags lists one tag for each value.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1003 : JournalElevatorMessageFormat
    {
        public JournalElevatorMessageFormatString1003()
        {

        }

        public JournalElevatorMessageFormatString1003(CoreDSO objectThatChanged, object user, object floorSide, object landingNumber)
        {
            // The values follow the tag order: user, then floor side, then landing number.
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { user, floorSide, landingNumber });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => LandingSelectionMessageId;

        ///<inheritdoc/>
        public override string FormatKey => LandingSelection;

        ///<inheritdoc/>
        public override string DefaultFormatString => LandingSelectionFormat;
        
        ///<inheritdoc/>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> tags = new List<FormatTagData>();
                tags.Add(new FormatTagData(TAG_User, LogFormatTranslationOptions.COLUMNTRANSLATE));
                tags.Add(new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.ENUMERATE));
                // The landing number gets no translation option, unlike the user (column
                // translated) and the floor side (enumerated).
                tags.Add(new FormatTagData(TAG_LandingNumber));
                return tags.ToArray();
            }
        }
        #endregion

    }
}
