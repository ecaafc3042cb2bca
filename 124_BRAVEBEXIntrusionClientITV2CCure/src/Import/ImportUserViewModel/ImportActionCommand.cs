/*
 * Implements import actions as commands. ImportActionInvoker holds one create action and one
 * update action and hands out the one whose strCommand matches the requested name. A caller passes
 * user details in with setUserDetails and then calls execute; the create action builds an
 * Itv2CCureUser through the shared ClientServerConnection and persists it. The invoker keeps a
 * single instance of each action, so details from the previous setUserDetails call stay in place
 * until they are replaced.
 */
using System;
using System.Collections;
using System.Globalization;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using ITv2CCureObjects = BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using ITv2Objects = BRAVEBEX.Intrusion.Common.ITV2Objects;
using Itv2UserLib = BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface;
using System.Diagnostics;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserViewModel
{
    public abstract class IImportActionAbstractBase
    {
        /// <summary>
        /// Name that getCommand uses to find this action; each subclass sets it in its constructor.
        /// </summary>
        public string strCommand = "";

        public virtual bool execute()
        {
            return true;
        }

        public virtual void setUserDetails(string userindex, Itv2UserModel userdetails, string userSelectedPersonnelField)
        {

        }
    }
    /////////////////END ABSTRACT BASE/////////////
    /////////////BEGIN INVOKER////////////////
    public class ImportActionInvoker
    {
        /// <summary>
        /// Holds one instance of each action for the life of the invoker, so every getCommand call
        /// for the same name returns that same object.
        /// </summary>
        private ArrayList objArrayList = new ArrayList();

        public ImportActionInvoker()
        {
            objArrayList.Add(new ImportCreateUserAction());
            objArrayList.Add(new ImportUpdateUserAction());
        }

        /// <summary>
        /// Searches in order using exact, case-sensitive comparison. For example, "CreateItv2User"
        /// yields the create action, while an unknown name returns null, so callers must check the
        /// result before calling execute.
        /// </summary>
        public IImportActionAbstractBase getCommand(string strCommand)
        {
            foreach (IImportActionAbstractBase iListAction in objArrayList)
            {
                if (iListAction.strCommand == strCommand)
                {
                    return iListAction;
                }
            }
            return null;
        }
    }


    ////////////////END INVOKER///////////////////
    ////////////////START COMMAND/////////////////
    /// <summary>
    /// CreateUserCommand to create user 
    /// </summary>
    internal class ImportCreateUserAction : IImportActionAbstractBase
    {
        string userIndex = string.Empty;
        string  userselectedField = string.Empty;
        Itv2UserModel itv2UserModel = new Itv2UserModel();

        public ImportCreateUserAction()
        {
            strCommand = "CreateItv2User";
        }

        public override bool execute()
        {
            return createItV2User(userIndex, itv2UserModel, userselectedField);
        }

        public override void setUserDetails(string userindex, Itv2UserModel userdetails, string userSelectedPersonnelField)
        {
            userIndex = userindex;
            userselectedField = userSelectedPersonnelField;
            itv2UserModel = userdetails;
        }

        /// <summary>
        /// Failures are traced and reported as false, which execute returns to the caller.
        /// </summary>
        private bool createItV2User(string userindex, Itv2UserModel userdetails, string userSelectedPersonnelField)
        {
            try
            {
                ITv2CCureObjects.Itv2CCureUser obj = ClientServerConnection.Instance.CreateObject(typeof(ITv2CCureObjects.Itv2CCureUser)) as ITv2CCureObjects.Itv2CCureUser;
                if (obj != null)
                {
                    // int.TryParse sets the value to 0 when parsing fails, so a non-numeric index
                    // gives UserIndex 0 and a name ending in _0, not -1.
                    int lIntUserNumber = -1;
                    int.TryParse(userindex, out lIntUserNumber);

                    obj.UserIndex = lIntUserNumber;
                    obj.UserPin = userdetails.Userpin;
                    obj.IsOneTimeUse = false;
                    obj.IsBellSquack = false;
                    obj.IsDuressCode = false;
                    obj.IsRemoteAccess = false;
                    obj.IsSupervisor = false;
                    obj.IsZoneBypass = false;
                    obj.Enabled = true;

                    // Builds a name such as Last_First_Panel1_5 from the last name, first name,
                    // panel name and parsed index. The name is written back into userdetails so
                    // the caller sees it.
                    string userName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2}_{3}",
                                                    userdetails.LastName, userdetails.FirstName,
                                                    userdetails.PanelName, lIntUserNumber);
                    userdetails.UserName = userName;
                    obj.Name = userdetails.UserName;
                    obj.DeviceID = userdetails.UserObjectID;
                    obj.PersonnelGUID = userdetails.guid;
                    // CsvValidation stores every accepted flag as "Yes", so this test matches rows
                    // marked Yes or YES there. A null IsSystemContact throws here and ends in the
                    // general catch, which returns false.
                    bool systemContactEnabled = userdetails.IsSystemContact.Contains("Yes") ? true : false;
                    obj.SystemContact = systemContactEnabled;
                    // Persisting happens only after every field is set, and the success trace is
                    // written only when PersistObject returns without throwing.
                    ClientServerConnection.Instance.PersistObject(obj, null);

                    Trace.TraceInformation(string.Format(CultureInfo.InvariantCulture, "{0} User creation is successful  for user - {1} for the Panel {2} with User name {3} ",
                                                                                                                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                                                                                                                userdetails.ExternalObjectID,
                                                                                                                userdetails.PanelName, userName));
                    return true;
                }
            }
            catch (DataServiceException)
            {
                Trace.TraceInformation(" ImportUserDataAccessHelper : createItV2User : DataServiceException");
            }
            catch (Exception)
            {
                Trace.TraceInformation(" ImportUserDataAccessHelper : createItV2User : Exception");
            }
            // Reached when CreateObject does not yield an Itv2CCureUser, or after either caught
            // exception.
            return false;
        }
    }

    /// <summary>
    /// UpdateUserCommand to update user Personnel field
    /// </summary>
    internal class ImportUpdateUserAction : IImportActionAbstractBase
    {
        string userIndex = string.Empty;
        string userselectedField = string.Empty;
        Itv2UserModel itv2UserModel = new Itv2UserModel();

        public ImportUpdateUserAction()
        {
            strCommand = "UpdateItv2User";
        }

        public override bool execute()
        {
            return true;
        }

        public override void setUserDetails(string userindex, Itv2UserModel userdetails, string userSelectedPersonnelField)
        {
            userIndex = userindex;
            userselectedField = userSelectedPersonnelField;
            itv2UserModel = userdetails;
        }
    }
}
