/*
 * Handles the "DeleteItv2User" command. setUserDetails stores the index string and the model, and
 * execute passes them to DeleteItV2User. That method parses the index, looks up the user by index
 * and device, and deletes it by its object key. setUserDetails must run first; otherwise execute
 * parses the empty index, fails and deletes nothing.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction
{
    class RemoveUserAction:IUserActionAbstractBase
    {
        string userIndex = string.Empty;
        ITV2PersonnelExtUserModel itv2UserModel = new ITV2PersonnelExtUserModel();
        public RemoveUserAction()
        { strCommand = "DeleteItv2User"; }
        public override void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            userIndex = userindex;
            itv2UserModel = userdetails;
        }
        public override void execute()
        {
            DeleteItV2User(userIndex, itv2UserModel);
        }

        /// <summary>
        /// Deletes the panel's user at the index when it is the person's (its personnel GUID is the
        /// model's), freeing the slot. False when there is no such user.
        /// </summary>
        private bool DeleteItV2User(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            int index;
            // An index string that is empty or not an integer, such as "abc", returns false before
            // any lookup is made.
            if (!int.TryParse(userindex, out index))
            {
                return false;
            }

            // The lookup matches on both index and device, so the same index on another panel is
            // never touched.
            var user = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureUser), "UserIndex = ? and DeviceID = ?", index, userdetails.DeviceID) as Itv2CCureUser;
            if (user == null || user.PersonnelGUID != userdetails.guid)
            {
                return false;
            }

            ClientServerConnection.Instance.DeleteObject(user.ObjectKey);
            return true;
        }
    }
}
