using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Intrusion.Galaxy.Client.VictorResourceObjects
{
    /// <summary> The CoreMessageFormatLayout
    /// provides the common message CoreDSO/CoreMessageFormatBase members 
    /// and methods for CrossFire Event Journal messages.  Each derived CoreMessageFormatBase packages helper 
    /// methods and data members for the construction of a formatted journal message
    /// if there are CoreDsos/objects that are involved with the message.
    /// </summary>
    public class GalaxyMessageFormat : CoreMessageFormatBase
    {
        /// <summary>
        /// Tag names used by the derived formats' MessageItemTags; a tag's position in each array
        /// must match the placeholder index it fills.
        /// </summary>
        public const string TAG_DateTime = "DateTime";
        public const string TAG_Message = "Message";
        public const string TAG_ObjectType = "ObjectType";
        /// <summary>
        /// Shared by formats 9001 to 9004, so renaming a value changes the tag sent for all four.
        /// </summary>
        public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
        public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
        public const string TAG_New_State_Change = "NewStateChange";
    }
}
