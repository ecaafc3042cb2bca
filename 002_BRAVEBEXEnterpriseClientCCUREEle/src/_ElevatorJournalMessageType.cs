using System.Collections.Generic;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using JournalElevatorMessageFormatStringData = BRAVEBEX.Enterprise.Client.CCUREVeldadexElevatorJournalMessageType.JournalVeldadexElevatorMessageFormat;

namespace BRAVEBEX.Enterprise.Client.CCUREElevatorJournalMessageType
{
    /// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorPrimaryOnline : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The id, key and default format are all read from JournalElevatorMessageFormatStringData.
        /// Each class adds no values of its own, so renaming or renumbering must be done there.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This id has to differ from the id returned by every other type in this file, or
                // two message types would report the same MessageId.
                return JournalElevatorMessageFormatStringData.ElevatorPrimaryOnlineMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                // This key is used to ensure that the correct message format is used when translating journal messages.
                return JournalElevatorMessageFormatStringData.ElevatorPrimaryOnline;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorPrimaryOnlineFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                // Each read builds a new list and array, so a caller that edits the returned array
                // never changes what the next caller gets. Tags come back in exactly the order
                // listed here.
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorBackupOnline : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The backup online type returns the same single object tag as the primary online type.
        /// Only the id, key and format constants differ.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This must be the backup constant, not the primary one, so a backup controller
                // event is not reported under the primary online id.
                return JournalElevatorMessageFormatStringData.ElevatorBackupOnlineMessageId;
            }
        }

        public override string FormatKey
        {
            get
            {
                // This key is used to ensure that the correct message format is used when translating journal messages.
                return JournalElevatorMessageFormatStringData.ElevatorBackupOnline;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorBackupOnlineFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorPrimaryOffline : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The offline types have the same shape as the online ones. They are kept separate so each
        /// state has its own id, key and default text.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This must stay paired with ElevatorPrimaryOffline and
                // ElevatorPrimaryOfflineFormat below. Mixing constants from different events would
                // show the wrong text for this id.
                return JournalElevatorMessageFormatStringData.ElevatorPrimaryOfflineMessageId;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorPrimaryOffline;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorPrimaryOfflineFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorBackupOffline : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The backup offline type uses a single object tag, the same as the other three controller
        /// state types.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This must stay distinct from ElevatorPrimaryOfflineMessageId so primary and
                // backup outages can be told apart.
                return JournalElevatorMessageFormatStringData.ElevatorBackupOfflineMessageId;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorBackupOffline;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorBackupOfflineFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_VeldadexLandingSelectionMessage : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The id constant here is named VeldadexLandingSelectionId, without the MessageId suffix the
        /// controller state types use. Match the name exactly when referencing it.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This id must stay paired with VeldadexLandingSelectionMessage and
                // VeldadexLandingSelectionFormatMessage below.
                return JournalElevatorMessageFormatStringData.VeldadexLandingSelectionId;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.VeldadexLandingSelectionMessage;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.VeldadexLandingSelectionFormatMessage; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                // This type carries four tags: user, source floor, destination floor and floor
                // side. Adding, removing or reordering them changes the array every consumer
                // receives for this message id.
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_User, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_SourceFloor, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_DestinationFloor, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_FloorSide, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorIllegalDOP : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The id constant here is spelled ElevatorIllegalDopID, while the key constant is spelled
        /// ElevatorIllegalDOP. Each must be referenced with its own casing.
        /// </summary>
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorIllegalDopID;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorIllegalDOP;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorIllegalDOPFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                // The DOP name tag comes first and the object tag second. That is the reverse of
                // the online and offline types, where the object tag is the only entry.
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_DopName, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_ElevatorIllegalFloor : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The illegal floor type mirrors the illegal DOP type, with a floor name tag in place of
        /// the DOP name tag.
        /// </summary>
        public override int MessageId
        {
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorIllegalFloorID;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.ElevatorIllegalFloor;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.ElevatorIllegalFloorFormat; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                // The floor name tag comes before the object tag, matching the order used by the
                // illegal DOP type. Keep the two in step if either one is reordered.
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_FloorName, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_Object, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }/// <summary>
	/// Used for printing Elevator journal messages
	/// </summary>
    public class JournalElevatorMessageFormatString_LandingSelectionTimedOut : JournalElevatorMessageFormat
    {
        /// <summary>
        /// The timed-out type shares the user tag with the landing selection type but has its own
        /// id, key and format.
        /// </summary>
        public override int MessageId
        {
            get
            {
                // This id must stay distinct from VeldadexLandingSelectionId so a completed selection
                // and a timed-out one are logged as different events.
                return JournalElevatorMessageFormatStringData.LandingSelectionTimedOutId;
            }
        }

        public override string FormatKey
        {
            // This key is used to ensure that the correct message format is used when translating journal messages.
            get
            {
                return JournalElevatorMessageFormatStringData.LandingSelectionTimedOut;
            }
        }

        public override string DefaultFormatString
        {
            // This is the default format used for translating the message. If no special settings have been defined for the operator then this format will be used for translation.
            get { return JournalElevatorMessageFormatStringData.LandingSelectionTimedOutFormatMessage; }
        }

        public override FormatTagData[] MessageItemTags
        {
            // This is the structure that holds the actual log message data. It is sent from the server to the client holding all the originating log message data prior to translation.
            get
            {
                // Unlike the Veldadex landing selection type, this one carries only the user and a
                // single floor name. It has no source, destination or side tags.
                List<FormatTagData> result = new List<FormatTagData>
                    {
                        new FormatTagData(JournalElevatorMessageFormatStringData.TAG_User, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),
new FormatTagData(JournalElevatorMessageFormatStringData.TAG_FloorName, LogFormatTranslationOptions.UsernameTranslation | LogFormatTranslationOptions.DateTimeTranslation | LogFormatTranslationOptions.EventIdTranslation | LogFormatTranslationOptions.CardNumberTranslation),

                    };
                return result.ToArray();
            }
        }
    }
}
