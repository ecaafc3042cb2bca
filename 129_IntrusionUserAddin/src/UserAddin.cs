/*
 * Lets a host load this add-in to display and act on Itv2UserLite objects. AddInInfo describes the
 * add-in, UITypeNames maps the Edit, ClassImage and ContextMenu verbs to the classes that serve
 * them, and PublishEventsAndMethods publishes GetVerbs and a class-image method under InstanceId.
 * When the host calls GetVerbs, it reads the context and selection from the argument set, reloads
 * the first selected object from the server, and returns verbs whose handlers pass the work to
 * GuiStaticLibrary or to the host's DataVisualizer. Shutdown, which Dispose(true) also reaches,
 * unpublishes the class-image method again.
 */
using System;
using System.AddIn;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;

using IntrusionLiteObjects;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.Objects;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.AddInView;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using Utilities = JALBERIO.Unified.Client.Framework.Utilities;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace IntrusionUserAddin
{
    /// <summary>
    /// The System.AddIn attribute makes the class discoverable under this name, which matches the
    /// class name used in the published method row and in every verb.
    /// </summary>
    [AddIn("ITV2UserAddin")]
    public class UserAddin :
                AddInBase,
                IDisposable

    {
        /// <summary>
        /// Public permission-style key in the same dotted form as the Deny keys passed to the verbs
        /// in GetVerbs.
        /// </summary>
        public static readonly string DenyViewEncryptedText = "BRAVEBEX.Intrusion.ITV2.Panel.ViewEncryptedText";
        /// <summary>
        /// Overwritten on each GetVerbs call that has a selection: first the local copy of the
        /// first selected object, then the server copy if the lookup finds one.
        /// </summary>
        private DataServiceObject dsoPoint;

        #region IDispose Implementation
        /// <summary>
        /// Cleanup runs in Dispose(bool), then finalization is suppressed for this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing happens, so Shutdown runs only on an explicit Dispose call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Shut down the Add In if its being disposed of
            if (disposing)
            {
                Shutdown();
            }
        }

        #endregion // IDispose implementation

        /// <summary>
        /// The GetVerbs row, its handler and the class-image method all go into one publication
        /// keyed by InstanceId before that publication is handed to the host.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            var methodList = Utilities.CreatePublication(InstanceId);

            DataTable methodsTable = methodList.Tables["Methods"];
            // The comma-separated direction, type and name lists must line up by position; the
            // fifth entry (out, List<AddinVerb>, Verbs) is the "Verbs" value that GetVerbs writes
            // back.
            methodsTable.Rows.Add(new object[]
            {
                "ITV2UserAddin",                      // Class Name
                "GetVerbs",     // Method
                // Direction - The direction of the parameters passed
                "in,in,in,in,out",           
                // Types - Same length as direction lists the types 
                "string,string,CoreDSO,string,List<AddinVerb>",             
                // Names - the names of each paramter
                "Context,Datatype,Instance,ExecuteVerb,Verbs",     
                // Description, enough said
                "Retrieve this addins list of supported verbs."    
            });

            // The class and method strings must match the row above so the host's call is routed
            // to GetVerbs.
            RegisterMethodHandler("ITV2UserAddin", "GetVerbs", GetVerbs);

            // Adds the class-image method to the same methods table and binds it to
            // GetClassImageSource; Shutdown removes it with the same delegate.
            PublishGetClassImageSourceMethod(methodsTable, GetClassImageSource);

            PublishEventsAndMethods(InstanceId, methodList);

        }

        // Provide a list of types that this AddIn handles. These must be valid full type names
        public override DataSet UITypeNames
        {
            get
            {
                // GenerateArgs builds a dataset whose first table holds this Edit row, pointing
                // the host at the UserEdit class in this assembly.
                DataSet def = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs
                    (
                        "Type", typeof(Itv2UserLite).ToString(),
                        "Verb", "Edit",
                        "Assembly", Assembly.GetExecutingAssembly().Location,
                        "Class", typeof(UserEdit).FullName
                    );
                // Taken out so the ClassImage and ContextMenu rows below are appended to the same
                // table that def returns.
                DataTable defTable = def.Tables[0];

                Utilities.AddRowToTable(ref defTable,
                     "Type", typeof(Itv2UserLite).ToString(),
                     "Verb", "ClassImage", // Built in verb
                     "Assembly", Assembly.GetExecutingAssembly().Location,
                     "Class", typeof(Itv2UserClassImage).FullName
                    );

                Utilities.AddRowToTable(ref defTable,
                          "Type", typeof(Itv2UserLite).FullName,
                          "Verb", "ContextMenu",
                          "Assembly", Assembly.GetExecutingAssembly().Location,
                          "Class", typeof(Itv2UserContextMenu).FullName
                          );

                return def;
            }
        }

        // Provide information on the AddIn back to the host
        public override DataSet AddInInfo
        {
            get
            {
                // Invariant culture keeps the dataset's formatting independent of the machine's
                // regional settings.
                var dataSet = new DataSet("AddInInfo")
                {
                    Locale = CultureInfo.InvariantCulture
                };
                // The table name includes InstanceId, e.g. "User3" for instance 3, so tables from
                // several instances (MultiInstance is true) stay distinct.
                DataTable table = Utilities.GenerateTable
                    (
                        "User" + InstanceId,
                        "AddInName", "ITV2UserAddin",
                        "AddInInstance", InstanceId, // Unique name to publish ourselves with, makes published method names unique
                        "DisplayName", "User",  // This is the class name as it appears in the Data Visualizer
                        "TypeList", new[] { typeof(Itv2UserLite) },
                        "MultiInstance", true,
                        "Unloadable", true,
                        "IsHost", false,
                        "IsGUI", true,
                        "GUIPosition", "",
                        "HasVerbs", true,
                        "RoleBaseTypeList", new[] { typeof(Itv2UserLite) },
                        "RoleTabTypeList", new[] { "Itv2UserAddin_Setup" },
                        "RoleGroupTypeList", new[] { "Itv2UserAddin_Group" },
                        "RoleIconTypeList", new[] { "_4242_User" }
                    );
                dataSet.Tables.Add(table);
                return dataSet;
            }
        }

        /// <summary>
        /// Provide a list of verbs for the particulat context
        /// </summary>
        /// <param name="methodArgs"></param>
        /// <returns></returns>
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            // Any failure, such as an unknown context name or a failed server lookup, is traced
            // and null is returned instead of the arguments.
            try
            {
                string datatype = Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                // A missing Context defaults to Global; Enum.Parse throws on a name that is not a
                // VerbContext member, which lands in the catch.
                string context = Utilities.GetArgValue(methodArgs, "Context", VerbContext.Global.ToString());
                VerbContext currentContext = (VerbContext)Enum.Parse(typeof(VerbContext), context);
                object _dsoList = null; //Get rid of object requain to GetArgValue casting
                // The object-typed default makes GetArgValue return object, so the cast yields
                // null when Instance is missing or is not a CoreDSO array.
                var dsoList = Utilities.GetArgValue(methodArgs, "Instance", _dsoList) as CoreDSO[];

                if (dsoList != null)
                {
                    // Only the first selected object is reloaded; an empty array throws here and
                    // GetVerbs returns null.
                    dsoPoint = dsoList[0].ToDataServiceObject();
                    // The single value fills the one "?" placeholder in the "ObjectID = ?" filter.
                    object[] criteria = { dsoPoint["ObjectID"] };
                    var newUserObj = ClientServerConnection.Instance.FindCoreDSO(LiteObjectTypes.Itv2UserTypeFullName, "ObjectID = ?", criteria, false) as CoreDSO;
                    // If the server returns nothing or a non-CoreDSO, dsoPoint keeps the local
                    // copy.
                    if (newUserObj != null)
                    {
                        dsoPoint = newUserObj.ToDataServiceObject();
                    }
                }
                string execute = Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                var verbs = new List<AddInVerb>();
                // Global and Store give four verbs without images or handlers, ActionBar gives
                // Show All and New commands, and ContextMenu gives Edit and Delete plus more for a
                // single selection. Any other context returns an empty list.
                switch (currentContext)
                {
                    case VerbContext.Global:
                    case VerbContext.Store:
                        // Each verb carries the add-in name, the requested datatype, the
                        // selection, a permission key and a localized label.
                        verbs.Add(new AddInVerb("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), null, 0, true));
                        verbs.Add(new AddInVerb("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("Show"), null, 0, true));
                        verbs.Add(new AddInVerb("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), null, 0, true));
                        verbs.Add(new AddInVerb("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), null, 0, true));
                        break;
                    case VerbContext.ActionBar:
                        // Show All and New run through their handlers when executed, unlike the
                        // plain Global/Store verbs.
                        ImageSource showAllImage = ManagedResources.FindResourceImageSource(@"_4242_User_ShowAll"); ;
                        var showAll = new AddInCommand("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyRead", ManagedResources.FindResourceString("ShowAll"), showAllImage, 1, true, ExecuteVerbShowAll);
                        verbs.Add(showAll);

                        ImageSource newImageSource = ManagedResources.FindResourceImageSource(@"_4242_User_NewAdd");
                        verbs.Add(new AddInCommand("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyCreate", ManagedResources.FindResourceString("New"), newImageSource, 1, true, ExecuteVerbNew));
                        break;
                    case VerbContext.ContextMenu:
                        // Edit gets an image from FindResourceImage, while the other verbs here
                        // use image sources.
                        var editImage = ManagedResources.FindResourceImage(@"_4242_User_Edit", GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new AddInVerb("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyUpdate", ManagedResources.FindResourceString("Edit"), editImage, 0, true, ExecuteVerbEdit));

                        ImageSource deleteImageSource = ManagedResources.FindResourceImageSource("Red", GuiStaticLibrary.SmallIconSize);
                        AddInVerb deleteVerb = new AddInCommand("ITV2UserAddin", datatype, dsoList, "LanneDex.CrossFire.Common.Core.DenyDelete", ManagedResources.FindResourceString("Delete"), deleteImageSource, 0, true, ExecuteVerbDelete);
                        verbs.Add(deleteVerb);

                        // Journal and map lookups are offered only for exactly one selected
                        // object; with two selected, only Edit and Delete appear.
                        if (dsoList != null && dsoList.Length == 1)
                        {
                            // These verbs use the short keys "DenyFindInJournal" and
                            // "DenyFindInMap" rather than the dotted keys above.
                            var findInJournalVerb = new AddInCommand("ITV2UserAddin", datatype, dsoList, "DenyFindInJournal", ManagedResources.FindResourceString("DenyFindInJournal"), ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", GuiStaticLibrary.SmallIconSize), 2, true, ExecuteVerbFindInJournal);
                            verbs.Add(findInJournalVerb);

                            ImageSource findInMapImageSource = ManagedResources.FindResourceImageSource("Maps_FindInMap", GuiStaticLibrary.SmallIconSize);
                            verbs.Add(new AddInCommand("ITV2UserAddin", datatype, dsoList, "DenyFindInMap", ManagedResources.FindResourceString("DenyFindInMap"), findInMapImageSource, 1, true, ExecuteVerbFindInMap));
                        }
                        break;
                    default:
                        break;
                }

                // The list is written into the incoming argument set under "Verbs", and that same
                // set is returned to the caller.
                Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);

                return methodArgs;
            }
            catch (Exception ex)
            {
                // Only the message is traced; the stack trace is dropped and the caller receives
                // null.
                Trace.WriteLine("Exception details:" + ex.Message);
                return null;
            }
        }
        #region Verb Handlers
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Each handler receives the verb as sender; if sender is not an AddInVerb, the cast gives
        /// null and that null is passed on unchanged.
        /// </summary>
        bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessEditVerb(sender as AddInVerb, HostSystem);
        }

        bool ExecuteVerbDelete(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessDeleteVerb(sender as AddInVerb);
        }

        bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessFindInMap(sender as AddInVerb, HostSystem);
        }

        bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessShowAllVerb(sender as AddInVerb, HostSystem);
        }

        /// <summary>
        /// Sends the verb's selection to the host DataVisualizer's SetSearchOjects method. It
        /// returns true even when there is no verb or no objects and nothing is sent.
        /// </summary>
        bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            var verb = sender as AddInVerb;
            if (verb != null && verb.DsoList.Count > 0)
            {
                DataSet myArgs = Utilities.GenerateArgs("objects", verb.DsoList);
                InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", myArgs);
            }
            return true;
        }
        bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return GuiStaticLibrary.ProcessNewVerb(sender as AddInVerb, HostSystem);
        }
        #endregion // Verb Handlers

        /// <summary>
        /// Removes the class-image publication added in PublishEventsAndMethods before the base
        /// shutdown runs.
        /// </summary>
        public override void Shutdown()
        {
            UnpublishGetClassImageSourceMethod(GetClassImageSource);
            base.Shutdown();
        }
        /// <summary>
        /// Null or any non-CoreDSO value gives null; a CoreDSO gets an image source built from that
        /// object.
        /// </summary>
        protected override object GetClassImageSourceFromDataObject(object dataObject)
        {
            if (!(dataObject is CoreDSO))
            {
                return null;
            }
            return new Itv2UserClassImageSource(dataObject as CoreDSO);
        }
        /// <summary>
        /// The type is ignored; every call returns a new image source without an object.
        /// </summary>
        protected override object GetClassImageSourceFromClientType(Type type)
        {
            return new Itv2UserClassImageSource();
        }
        /// <summary>
        /// The type name is ignored, as with the Type overload.
        /// </summary>
        protected override object GetClassImageSourceFromClientTypeName(string typeName)
        {
            return new Itv2UserClassImageSource();
        }
        protected override object GetDefaultClassImageSource()
        {
            return new Itv2UserClassImageSource();
        }

        /// <summary>
        /// Handler published for class-image requests; it passes the arguments to the base with
        /// StateImageSourceBase as the type argument.
        /// </summary>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            return base.GetClassImageSourceCore<StateImageSourceBase>(methodArgs);
        }
    }
}
