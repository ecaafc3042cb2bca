using System;
using System.Collections.Generic;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Victor.JournalMessageTypes
{
    /// <summary>
    /// This class represents a journal message for PIN code rejection
    /// </summary>
    public class JournalElevatorMessageFormatString1012
        : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The parameterless constructor builds no message, so MessageId, FormatKey,
        /// DefaultFormatString and MessageItemTags are readable without a changed object.
        /// </summary>
        public JournalElevatorMessageFormatString1012() { }

        /// <summary>
        /// This is the constructor that formats the message
        /// </summary>
        /// <param name="objectThatChanged">object that has been changed</param>
        /// <param name="objectName">name of object that has been changed</param>
        /// <param name="stateEnum">state enum string of the object</param>
        public JournalElevatorMessageFormatString1012(
            CoreDSO objectThatChanged, object objectName, object stateEnum)
        {
            // The single changed object is passed as the only reference object.
            List<CoreDSO> objectList = new List<CoreDSO>
			{
				objectThatChanged
			};
            // The name comes first and the state second; this order is the order in which the
            // format tags are filled, so swapping them swaps the primary and secondary values.
            List<object> nameList = new List<object>
			{
				objectName, 
				stateEnum
			};
            // Both lists are handed to the base class, which builds the message from the changed
            // object and the name values.
            BuildJournalMessage(objectList, nameList);
        }

        /// <summary>
        /// Gets the message id
        /// </summary>
        public override int MessageId
        {
            // The message id, format key and default text here must stay paired, or the message is
            // stored under one id and shown with another text.
            get { return PinCodeMessageRejectedMessageId; }
        }

        /// <summary>
        /// get the format key
        /// </summary>
        public override string FormatKey
        {
            get { return PinCodeMessageRejected; }
        }

        /// <summary>
        /// Gets the Default Format String
        /// </summary>
        public override string DefaultFormatString
        {
            get { return PinCodeMessageFormatRejected; }
        }

        /// <summary>
        /// Gets the Format Translation Conditions
        /// </summary>
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // There are two tags, one for the primary and one for the secondary value, to
                // match the two entries in the name list. Both tags carry the same translation
                // options.
                List<FormatTagData> highlightValues = new List<FormatTagData> { 
				   new FormatTagData(TAG_PrimaryObject, LogFormatTranslationOptions.LogMessageDetailsReferenceObject | LogFormatTranslationOptions.TranslateReferenceObjectName | LogFormatTranslationOptions.TranslateObjectState | LogFormatTranslationOptions.TranslateObjectType),
				   new FormatTagData(TAG_SecondaryObject, LogFormatTranslationOptions.LogMessageDetailsReferenceObject | LogFormatTranslationOptions.TranslateReferenceObjectName | LogFormatTranslationOptions.TranslateObjectState | LogFormatTranslationOptions.TranslateObjectType)
                };
                // A new array is built on each read, so a caller changing it does not affect later
                // reads.
                return highlightValues.ToArray();
            }
        }
    }
}
