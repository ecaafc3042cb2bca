using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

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

        /// <summary>
        /// Creates the ITV2 user of the panel for the person (name, index, panel and link from the
        /// model; the PIN, which the user object stores encrypted, as the lookups by PIN expect) and saves it, unless another
        /// user of the panel already holds the PIN.
        /// </summary>
        public override void execute()
        {
            if (ITV2PersonnelExtensionDataAccessHelper.CheckDuplicatUserObject(itv2UserModel, -1))
            {
                return;
            }

            var user = ITV2PersonnelExtensionDataAccessHelper.GetUserObject(userIndex, itv2UserModel) as Itv2CCureUser;
            if (user != null)
            {
                user.UserPin = itv2UserModel.Userpin;
                user.SystemContact = itv2UserModel.IsSystemContact;
                ClientServerConnection.Instance.PersistObject(user);
            }
        }

    }
}
