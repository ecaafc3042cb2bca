/*
 * Handles the "UpdateItv2User" command. setUserDetails stores the index string and the model, then
 * execute hands them to UpdateItV2User. That method finds the existing user by index and device,
 * rewrites it from the model and persists it. No user is created here, so a missing slot leaves
 * the store unchanged. Calling execute before setUserDetails parses the empty index, fails and
 * changes nothing.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction
{
    class UpdateUserAction:IUserActionAbstractBase
    {
        string userIndex = string.Empty;
        ITV2PersonnelExtUserModel itv2UserModel = new ITV2PersonnelExtUserModel();
        public UpdateUserAction()
        { strCommand = "UpdateItv2User"; }
        public override void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            userIndex = userindex;
            itv2UserModel = userdetails;
        }
        public override void execute()
        {
            UpdateItV2User(userIndex, itv2UserModel);
        }

        /// <summary>
        /// Links the panel's user at the index to the person: its personnel GUID, its name
        /// (LastName_FirstName_PanelName_Index), the person's PIN (stored encrypted) and the system-contact
        /// flag. False when the panel has no user at that index.
        /// </summary>
        private bool UpdateItV2User(string userindex, ITV2PersonnelExtUserModel userdetails)
        {
            int index;
            // A non-numeric or empty index returns false before any lookup, so nothing is written.
            if (!int.TryParse(userindex, out index))
            {
                return false;
            }

            var user = ClientServerConnection.Instance.FindObject(typeof(Itv2CCureUser), "UserIndex = ? and DeviceID = ?", index, userdetails.DeviceID) as Itv2CCureUser;
            if (user == null)
            {
                return false;
            }

            // Unlike removal, there is no ownership check: any GUID already on the slot is
            // overwritten.
            user.PersonnelGUID = userdetails.guid;
            // Example: LastName "L", FirstName "F", PanelName "P" and index 7 give "L_F_P_7". The
            // invariant culture keeps the number's formatting independent of the machine's locale.
            user.Name = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}", userdetails.LastName, userdetails.FirstName, userdetails.PanelName, index);
            user.UserPin = userdetails.Userpin;
            user.SystemContact = userdetails.IsSystemContact;
            ClientServerConnection.Instance.PersistObject(user);
            return true;
        }
    }
}
