using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction
{
    /// <summary>
    /// Remove command keyed "DeleteItv2User"; holds the index and model until execute runs.
    /// </summary>
    class RemoveUserAction:IUserActionAbstractBase
    {
        string userIndex = string.Empty;
        ITV2PersonnelExtUserModel itv2UserModel = new ITV2PersonnelExtUserModel();
        public RemoveUserAction()
        { strCommand = "DeleteItv2User"; }
        /// <summary>
        /// Must be called before execute, or the delete uses an empty index and a blank model.
        /// </summary>
        public override void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            userIndex = userindex;
            itv2UserModel = userdetails;
        }
        public override void execute()
        {
            // The result of the delete is dropped, so execute gives no sign of success.
            DeleteItV2User(userIndex, itv2UserModel);
        }

        private bool DeleteItV2User(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            return false;
        }
    }
}
