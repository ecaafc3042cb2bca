using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.UserAction;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel
{
    /// <summary>
    /// Interact with ViewModel.
    /// </summary>
    public class UserActionInvoker
    {
        /// <summary>
        /// Create Array list of all the commands
        /// </summary>
        ArrayList objArrayList = new ArrayList();

        /// <summary>
        /// Constructor to initialize the Array List
        /// </summary>
        public UserActionInvoker()
        {
            this.objArrayList.Add(new AddUserAction());
            this.objArrayList.Add(new UpdateUserAction());
            this.objArrayList.Add(new RemoveUserAction());
        }

        /// <summary>
        /// Method to get the specific command.
        /// </summary>
        /// <param name="strCommand">Action Command</param>
        /// <returns>The matching command, or null.</returns>
        public IUserActionAbstractBase getCommand(string strCommand)
        {
            // Linear scan in insertion order; if two commands shared a name the first added would
            // win.
            foreach (IUserActionAbstractBase commandAction in this.objArrayList)
            {
                // Ordinal, case-sensitive match: "createitv2user" does not find the add command.
                if (commandAction.strCommand == strCommand)
                    return commandAction;
            }

            // Callers must check for null before calling execute.
            return null;
        }
    }
}
