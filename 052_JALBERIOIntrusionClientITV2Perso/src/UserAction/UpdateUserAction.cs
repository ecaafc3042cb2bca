using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction
{
    /// <summary>
    /// Update command keyed "UpdateItv2User"; holds the index and model until execute runs.
    /// </summary>
    class UpdateUserAction:IUserActionAbstractBase
    {
        string userIndex = string.Empty;
        ITV2PersonnelExtUserModel itv2UserModel = new ITV2PersonnelExtUserModel();
        public UpdateUserAction()
        { strCommand = "UpdateItv2User"; }
        /// <summary>
        /// Must be called before execute, or the update uses an empty index and a blank model.
        /// </summary>
        public override void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            userIndex = userindex;
            itv2UserModel = userdetails;
        }
        public override void execute()
        {
            // The result of the update is dropped, so execute gives no sign of success.
            UpdateItV2User(userIndex, itv2UserModel);
        }

        private bool UpdateItV2User(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            return false;
        }
    }
}
