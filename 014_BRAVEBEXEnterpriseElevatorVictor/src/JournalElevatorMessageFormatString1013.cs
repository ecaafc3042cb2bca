using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// This class represents a journal message for unknown PIN code entry
    /// </summary>
    public class JournalElevatorMessageFormatString1013
        : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The parameterless constructor builds no message, so the type's id, key, text and tags
        /// can be read on their own.
        /// </summary>
        public JournalElevatorMessageFormatString1013() { }

        /// <summary>
        /// This is the constructor that formats the message
        /// </summary>
        /// <param name="objectThatChanged">object that has been changed</param>
        /// <param name="objectName">name of object that has been changed</param>
        public JournalElevatorMessageFormatString1013(
            CoreDSO objectThatChanged, object objectName)
        {
            // The single changed object is passed as the only reference object.
            List<CoreDSO> objectList = new List<CoreDSO>
			{
				objectThatChanged
			};
            // Only the name is passed here, with no state value, because this message type has a
            // single tag.
            List<object> nameList = new List<object>
			{
				objectName
			};
            // Both lists are handed to the base class, which builds the message from the changed
            // object and the name.
            BuildJournalMessage(objectList, nameList);
        }

        /// <summary>
        /// Gets the message id
        /// </summary>
        public override int MessageId
        {
            // The id, key and default text must all name the unknown PIN entry case, or the
            // journal shows a mismatched text.
            get { return PinCodeMessageUnknownPinEntryMessageId; }
        }

        /// <summary>
        /// Gets the Format Key
        /// </summary>
        public override string FormatKey
        {
            get { return PinCodeMessageUnknownPinEntry; }
        }

        /// <summary>
        /// Gets the Default Format String
        /// </summary>
        public override string DefaultFormatString
        {
            get { return PinCodeMessageFormatUnknownPinEntry; }
        }

        /// <summary>
        /// Gets the Format Translation Options
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // There is only a primary tag. Adding a secondary tag here would also need a
                // second entry in the name list above.
                List<FormatTagData> highlightValues = new List<FormatTagData>
				{
					new FormatTagData(TAG_PrimaryObject, LogFormatTranslationOptions.LogMessageDetailsReferenceObject | LogFormatTranslationOptions.TranslateReferenceObjectName | LogFormatTranslationOptions.TranslateObjectState | LogFormatTranslationOptions.TranslateObjectType)
                };
                // A new array is returned on every read.
                return highlightValues.ToArray();
            }
        }
    }
}
