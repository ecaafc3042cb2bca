using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// This class represents a journal message for PIN code rejection due to credential
    /// </summary>
    public class JournalElevatorMessageFormatString1016
        : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The parameterless constructor builds no message, so the type's id, key, text and tags
        /// can be read without a changed object.
        /// </summary>
        public JournalElevatorMessageFormatString1016() { }

        /// <summary>
        /// This is the constructor that formats the message
        /// </summary>
        /// <param name="objectThatChanged">object that has been changed</param>
        /// <param name="objectName">name of object that has been changed</param>
        /// <param name="stateEnum">state enum string of the object</param>
        public JournalElevatorMessageFormatString1016(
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
            // This id, key and default text must all refer to the credential rejection, or the
            // message is recorded under one meaning and shown with another.
            get { return PinCodeMessageRejectedCredentialMessageId; }
        }

        /// <summary>
        /// get the format key
        /// </summary>
        public override string FormatKey
        {
            get { return PinCodeMessageRejectedCredential; }
        }

        /// <summary>
        /// Gets the Default Format String
        /// </summary>
        public override string DefaultFormatString
        {
            get { return PinCodeMessageFormatRejectedCredential; }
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
