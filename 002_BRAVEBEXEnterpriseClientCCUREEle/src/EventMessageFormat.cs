/*
 * Defines five message formats, each describing one kind of elevator journal entry by a numeric
 * message id, a lookup key, a fallback format string and an ordered list of tags whose values fill
 * that string's placeholders. Four classes cover PIN-code rejections for a lost, disabled,
 * inactivity-disabled or expired credential. Their ids come from JournalElevatorMessageFormat
 * constants, and all but the expired case also take key and fallback text from inherited members.
 * The fifth class covers an unknown-card rejection, derives from CardRejectedFormat and points
 * resource lookup at this assembly's Properties.Resources.
 */
using System.Collections.Generic;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.LogMessageFormats;
using System.Resources;
using BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType.Properties;

namespace BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType
{
    #region "CARDHOLDER PINCODE"
    /// <summary>
    /// Lost-credential rejection; the key and fallback text are inherited members, so editing
    /// wording happens in the base class, not here.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialLost : JournalElevatorMessageFormat
    {
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormat.PinCodeMessageRejectedCredentialLostMessageId;
            }
        }
        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredentialLost;
            }
        }
        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedCredentialLost;
            }
        }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // A new list and array are built on every read, so a caller that modifies the
                // returned array does not change what later reads return.
                List<FormatTagData> fd = new List<FormatTagData>();
                // Both tags use the Name translation option, so the user and the object are
                // rendered by name rather than by raw value.
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_User, LogFormatTranslationOptions.Name));
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Name));
                return fd.ToArray();
            }
        }
    }
    /// <summary>
    /// Same shape as the lost case, differing only in the id, key and fallback members it returns.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabled : JournalElevatorMessageFormat
    {
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormat.PinCodeMessageRejectedCredentialDisabledMessageId;
            }
        }
        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredentialDisabled;
            }
        }
        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedCredentialDisabled;
            }
        }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> fd = new List<FormatTagData>();
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_User, LogFormatTranslationOptions.Name));
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Name));
                return fd.ToArray();
            }
        }
    }
    /// <summary>
    /// Inactivity-disabled rejection, kept apart from the plain disabled case by its own id and
    /// key.
    /// </summary>
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialDisabledByInactivity : JournalElevatorMessageFormat
    {
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormat.PinCodeMessageRejectedCredentialDisabledByInactivityMessageId;
            }
        }
        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredentialDisabledByInactivity;
            }
        }
        public override string DefaultFormatString
        {
            get
            {
                return PinCodeMessageFormatRejectedCredentialDisabledByInactivity;
            }
        }
        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> fd = new List<FormatTagData>();
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_User, LogFormatTranslationOptions.Name));
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Name));
                return fd.ToArray();
            }
        }
    }
    public class JournalElevatorMessageFormatString_PinCodeMessage_Rejected_CredentialExpired : JournalElevatorMessageFormat
    {
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormat.PinCodeMessageRejectedCredentialExpiredMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                return PinCodeMessageRejectedCredentialExpired;
            }
        }

        public override string DefaultFormatString
        {
            get
            {
                // Unlike its siblings this fallback is a literal, so changing this text affects
                // only this class.
                return "Rejected (Expired) '{0}'  at {1}.";
            }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                // The two tags match the literal's two placeholders, {0} and {1}; adding or
                // reordering tags without editing the format string would put them out of step.
                List<FormatTagData> fd = new List<FormatTagData>();
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_User, LogFormatTranslationOptions.Name));
                fd.Add(new FormatTagData(JournalElevatorMessageFormat.TAG_Object, LogFormatTranslationOptions.Name));
                return fd.ToArray();
            }
        }
    }
    #endregion
    #region "CARD FORMAT"
    /// <summary>
    /// Unknown-card rejection; its key and fallback are fixed literals rather than inherited
    /// members.
    /// </summary>
    public class CardRejectedMessageUnknown : CardRejectedFormat
    {
        public override int MessageId
        {
            // The id comes from JournalElevatorMessageFormat even though the class derives from
            // CardRejectedFormat.
            get { return JournalElevatorMessageFormat.CardRejectedMessageId; }
        }

        public override string FormatKey
        {
            get { return "CardRejectedFormatString_Unknown"; }
        }

        public override string DefaultFormatString
        {
            get { return "Access Denied - Card Unknown, {0} at {1}"; }
        }

        public override FormatTagData[] MessageItemTags
        {
            get
            {
                List<FormatTagData> fd = new List<FormatTagData>();
                // These tags use plain names with option None, so the card number and object name
                // are inserted as given, in {0} and {1} of the fallback in that order.
                fd.Add(new FormatTagData("cardnumber", LogFormatTranslationOptions.None));
                fd.Add(new FormatTagData("PrimaryObjectName", LogFormatTranslationOptions.None));
                return fd.ToArray();
            }
        }

        public override string ResourceName
        {
            get
            {
                // The resource base name is built at run time from the assembly holding the
                // concrete type, so for an assembly named X it yields "X.Properties.Resources". A
                // subclass defined in another assembly would therefore look up that assembly's
                // resources instead.
                return this.GetType().Assembly.GetName().Name + ".Properties.Resources";
            }
        }
    }
}
#endregion
