using BRAVEBEX.Enterprise.Common.IntrusionObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.BusinessLayer.PanelOperations;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    /// <summary>
    /// Response code to be entered for validation after receiving a command.
    /// </summary>
    public class ResponseCodes
    {
        /// <summary>
        /// The response to be acknowledged.
        /// </summary>
        public const string ResponseToBeAcknowledged = "83";


        /// <summary>
        /// The acknowledge data.
        /// </summary>
        public const string AckData = "00034af7";


        /// <summary>
        /// The valid response one.
        /// </summary>
        public const string ValidResponseOne = "84";


        /// <summary>
        /// The valid response two.
        /// </summary>
        public const string ValidResponseTwo = "85";


        /// <summary>
        /// The valid response three.
        /// </summary>
        public const string ValidResponseThree = "86";
    }
}
