using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction
{
    /// <summary>
    /// Add command, found under the name "CreateItv2User".
    /// </summary>
    class AddUserAction : IUserActionAbstractBase
    {
        string userIndex = string.Empty;
        ITV2PersonnelExtUserModel itv2UserModel = new ITV2PersonnelExtUserModel();

        public AddUserAction()
        {
            strCommand = "CreateItv2User";
        }

        /// <summary>
        /// Keeps the caller's model object itself, so later edits to it show up at execute time.
        /// </summary>
        public override void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            userIndex = userindex;
            itv2UserModel = userdetails;
        }

        public override void execute()
        {
        }

    }
}
