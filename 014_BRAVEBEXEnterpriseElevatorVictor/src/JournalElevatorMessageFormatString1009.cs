/*
 * Defines the journal entry for a floor being unlocked: format key FloorUnlock, default text
 * "Floor '{0}' is {1}", and tags for the floor object and its new state. Its message id comes from
 * LandingSelectionMessageByFloorNameId, which holds 10003, the same value as FloorStatusMessageId.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Common.Journal;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    public class JournalElevatorMessageFormatString1009 : JournalElevatorMessageFormat
    {
        /// <summary>
        /// Creates the type without building a message; only the two-value constructor calls
        /// BuildJournalMessage.
        /// </summary>
        public JournalElevatorMessageFormatString1009()
        {

        }

        public JournalElevatorMessageFormatString1009(CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            // Values are listed in tag order: objectName for Object ({0}), then stateEnum for the
            // enumerated NewStateChange tag ({1}).
            BuildJournalMessage(new List<CoreDSO>() { objectThatChanged }, new List<object>() { objectName, stateEnum });
        }

        #region implementation of abstract members

        ///<inheritdoc/>
        public override int MessageId => LandingSelectionMessageByFloorNameId;

        ///<inheritdoc/>
        public override string FormatKey => FloorUnlock;

        ///<inheritdoc/>
        public override string DefaultFormatString => FloorStatusMessageFormat;

        ///<inheritdoc/>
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
