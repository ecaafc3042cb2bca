using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// This class represents a journal message for PIN code rejection from disabled due to inactivity
    /// </summary>
    public class JournalElevatorMessageFormatString1020
        : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The parameterless constructor builds no message, so the type's id, key, text and tags
        /// can be read without a changed object.
        /// </summary>
        public JournalElevatorMessageFormatString1020() { }

        /// <summary>
        /// This is the constructor that formats the message
        /// </summary>
        /// <param name="objectThatChanged">object that has been changed</param>
        /// <param name="objectName">name of object that has been changed</param>
        /// <param name="stateEnum">state enum string of the object</param>
        public JournalElevatorMessageFormatString1020(
            CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            // The changed object is the only reference object.
            List<CoreDSO> objectList = new List<CoreDSO>
            {
                objectThatChanged
            };
            // The name comes first and the state second, matching the primary and secondary tags
            // below. Reordering this list swaps what each tag shows.
            List<object> nameList = new List<object>
            {
                objectName,
                stateEnum
            };
            // Both lists are handed to the base class to build the message.
            BuildJournalMessage(objectList, nameList);
        }

        /// <summary>
        /// Gets the message id
        /// </summary>
        public override int MessageId
        {
            // This id, key and default text must all refer to the disabled-by-inactivity case,
            // which is kept apart from the plain disabled case.
            get { return PinCodeMessageRejectedCredentialDisabledByInactivityMessageId; }
        }

        /// <summary>
        /// get the format key
        /// </summary>
        public override string FormatKey
        {
            get { return PinCodeMessageRejectedCredentialDisabledByInactivity; }
        }

        /// <summary>
        /// Gets the Default Format String
        /// </summary>
        public override string DefaultFormatString
        {
            get { return PinCodeMessageFormatRejectedCredentialDisabledByInactivity; }
        }

        /// <summary>
        /// Gets the Format Translation Conditions
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // There are two tags, one per entry in the name list, and both carry identical
                // translation options.
                List<FormatTagData> highlightValues = new List<FormatTagData> {
                   new FormatTagData(TAG_PrimaryObject, LogFormatTranslationOptions.LogMessageDetailsReferenceObject | LogFormatTranslationOptions.TranslateReferenceObjectName | LogFormatTranslationOptions.TranslateObjectState | LogFormatTranslationOptions.TranslateObjectType),
                   new FormatTagData(TAG_SecondaryObject, LogFormatTranslationOptions.LogMessageDetailsReferenceObject | LogFormatTranslationOptions.TranslateReferenceObjectName | LogFormatTranslationOptions.TranslateObjectState | LogFormatTranslationOptions.TranslateObjectType)
                };
                // A fresh array is returned on each read, so callers cannot change the stored
                // tags.
                return highlightValues.ToArray();
            }
        }
    }
}
