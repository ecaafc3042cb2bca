/*
 * Base of the command actions. Each subclass sets strCommand in its constructor for the invoker to
 * match, and overrides setUserDetails and then execute; both do nothing by default.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel
{
    public abstract class IUserActionAbstractBase
    {
        public string strCommand = "";

        public virtual void setUserDetails(string userindex, ITV2PersonnelExtUserModel userdetails)
        { }

        public virtual void execute()
        { }

    }
}
