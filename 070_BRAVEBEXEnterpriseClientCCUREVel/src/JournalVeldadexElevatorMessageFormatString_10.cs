/*
 * Supplies the base journal message format with the id, format key and default format string for
 * one elevator message, and with four ordered tags: user, source floor, destination floor and
 * floor side.
 */
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType
{
    public class JournalVeldadexElevatorMessageFormatString_10 : JournalVeldadexElevatorMessageFormat
    {
        public override int MessageId =>
            VeldadexCopLandingSelectionId;

        public override string FormatKey =>
            VeldadexCopLandingSelectionMessage;

        public override string DefaultFormatString =>
            VeldadexCopLandingSelectionFormatMessage;

        /// <summary>
        /// A new list is built and copied on each read, so every caller gets its own four-element
        /// array, in the same order as the list.
        /// </summary>
        public override FormatTagData[] MessageItemTags =>
            new List<FormatTagData>
            {
                new FormatTagData(TAG_User, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
                new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
                new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
                new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.NONE | LogFormatTranslationOptions.ANY_PIVOTS_TO_USERS),
            }.ToArray();
    }
}
