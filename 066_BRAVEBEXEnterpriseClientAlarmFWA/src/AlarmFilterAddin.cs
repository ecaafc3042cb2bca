namespace BRAVEBEX.Enterprise.Client.AlarmFWAddin
{
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.AddIn;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using BRAVEBEX.Enterprise.Client.AlarmFWVictorObjects;


    /// <summary>
    /// Add-in that provides the alarm filter type to the client: its verbs,
    /// its class image and the UI used to edit it and to show its context menu.
    /// </summary>
    [AddIn("AlarmFilterAddin")]
    public class AlarmFilterAddin : JALBERIO.Unified.Client.Framework.AddIn.AddInBase, IDisposable
    {
        #region Fields
        /// <summary>
        /// Set from the first element of the Instance argument each time GetVerbs gets a CoreDSO
        /// array. A later call without one leaves the previous value in place.
        /// </summary>
        private DataServiceObject dsoPoint;

        #endregion

        #region Methods

        /// <summary>
        /// Call the base class for generic get image source support.
        /// </summary>
        /// <param name="methodArgs">key/value pair arguments.</param>
        /// <returns>DataSet containing ImageSource</returns>
        private DataSet GetClassImageSource(DataSet methodArgs)
        {
            // Delegates to the base class. The type argument picks the image source type used for
            // the class image.
            return GetClassImageSourceCore<JALBERIO.Unified.Client.Core.MiscControls.StateImageSourceBase>(methodArgs);
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Allow a client process to demand this Dispose method to be called via Addin's Shutdown().
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only dispose if disposing is set..otherwise this object will exist until it is garbage collected.
        /// </summary>
        /// <param name="disposing">if true, dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing runs the full Shutdown, so the class image handler is unpublished and
                // the base add-in is shut down. Dispose(false) does nothing.
                this.Shutdown();
            }
        }

        #endregion

        #region AddInBase members
        /// <summary>
        /// May be called by client proccess to find out what events and methods an Addin supports.
        /// All methods must be registered, otherwise an "unhandled exception" exception is thrown
        /// when a client process invokes a method by name.  Note that a client process can look query
        /// the appropriate column of the client_class table to see if a named method or event is supported.
        /// </summary>
        public override void PublishEventsAndMethods()
        {
            DataSet pub = JALBERIO.Unified.Client.Framework.Utilities.CreatePublication(this.InstanceId);
            DataTable methods = pub.Tables["Methods"];

            // The last three columns line up by position. Context, Datatype, Instance and
            // ExecuteVerb come in, and Verbs goes out. The method name here must match the one
            // registered on the next line.
            methods.Rows.Add(new object[] { "AlarmFilterAddin", "GetVerbs", "in,in,in,in,out", "string,string,CoreDSO,string,List<AddinVerb>", "Context,Datatype,Instance,ExecuteVerb,Verbs", "Retrieve this addins list of supported verbs." });
            // Pairs the published "GetVerbs" name with its handler. A published method without a
            // handler fails when the client invokes it by name.
            this.RegisterMethodHandler("AlarmFilterAddin", "GetVerbs", this.GetVerbs);
            this.PublishGetClassImageSourceMethod(methods, this.GetClassImageSource);
            // Sent last, after every method row is in the table, so the client gets the complete
            // list.
            this.PublishEventsAndMethods(this.InstanceId, pub);

           

        }

        /// <summary>
        /// Build the name is used for the UI to display in the Designer.
        /// Publish this method to the client so client's Unknown column is correctly displayed.
        /// </summary>
        /// <value>Object containing name/value pairs.</value>
        public override DataSet UITypeNames
        {
            get
            {
                // Each row maps the alarm filter type and a verb to the assembly and class that
                // provide its UI. "Edit" opens AlarmFilterEdit.
                var uiTypeSet = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs(
                    "Type", typeof(AlarmFilterLite).ToString(),
                    "Verb", "Edit",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(AlarmFilterEdit).FullName);

                DataTable table = uiTypeSet.Tables[0];
                // This second row goes into the same table, so one data set carries both mappings.
                // For a non-generic type ToString() and FullName give the same text, so both rows
                // key on one type name.
                JALBERIO.Unified.Client.Framework.Utilities.AddRowToTable(
                    ref table,
                    "Type",typeof(AlarmFilterLite).FullName,
                    "Verb", "ContextMenu",
                    "Assembly", System.Reflection.Assembly.GetExecutingAssembly().Location,
                    "Class", typeof(Itv2AlarmFilterContextMenu).FullName);
               
                return uiTypeSet;

               
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Naming convention required by the system.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Switch statements cause metrics to jump.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed - ignore.")]
        public override DataSet AddInInfo
        {
            get
            {
                // The invariant locale keeps the table's formatting independent of the operator's
                // culture.
                var addInDataSet = new DataSet("AddInInfo")
                {
                    Locale = System.Globalization.CultureInfo.InvariantCulture
                };

                // MultiInstance is true, so the table name carries the instance id. Each loaded
                // instance then describes itself under its own table name.
                var addInTable = JALBERIO.Unified.Client.Framework.Utilities.GenerateTable(
                    "AlarmFilter" + this.InstanceId,
                    "AddInName", "AlarmFilterAddin",
                    "AddInInstance", this.InstanceId,
                    "DisplayName", "AlarmFilter",
                    "TypeList", new[] { typeof(AlarmFilterLite) },
                    "MultiInstance", true,
                    "Unloadable", true,
                    "IsHost", false,
                    "IsGUI", true,
                    "GUIPosition", string.Empty,
                    "HasVerbs", true,
                    "RoleBaseTypeList", new[] { typeof(AlarmFilterLite) },
                    "RoleTabTypeList", new[] { "AlarmFilterAddin_Setup" },
                    "RoleGroupTypeList", new[] { "AlarmFilterAddin_Group" },
                    "RoleIconTypeList", new[]
                    {
                        "_4233_IntrusionPanel"
                    });

                addInDataSet.Tables.Add(addInTable);

                return addInDataSet;
            }
        }

        /// <summary>
        /// Gets the verbs for the Add-In.
        /// </summary>
        /// <param name="methodArgs">Instance, Datatype, Context (All VerbContext), ExecuteVerb - Method Name.</param>
        /// <returns>Object containing verbs.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "bool", Justification = "Naming convention required by the system.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Switch statements cause metrics to jump.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed - ignore.")]
        public virtual DataSet GetVerbs(DataSet methodArgs)
        {
            try
            {
                var dataType = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(methodArgs, "Datatype", string.Empty);
                // A missing Context argument falls back to Design. A value that is not a
                // VerbContext name makes Enum.Parse throw, and the method then ends in the catch
                // below.
                var context = (JALBERIO.Unified.Client.Core.Misc.VerbContext)Enum.Parse(typeof(JALBERIO.Unified.Client.Core.Misc.VerbContext), JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(methodArgs, "Context", JALBERIO.Unified.Client.Core.Misc.VerbContext.Design.ToString()));
                object defaultValue = null;

                // Anything other than a CoreDSO array, including a missing argument, leaves this
                // null. The verbs are then built with a null instance list.
                var validatedInstance = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(methodArgs, "Instance", defaultValue) as CoreDSO[];
                if (validatedInstance != null)
                {
                    // Only the first instance is kept here, but the verbs below still get the
                    // whole array. An empty array throws at this point, so the method returns
                    // null.
                    this.dsoPoint = validatedInstance[0].ToDataServiceObject();
                }

                var executeVerbName = JALBERIO.Unified.Client.Framework.Utilities.GetArgValue(methodArgs, "ExecuteVerb", string.Empty);
                var verbs = new List<JALBERIO.Unified.Client.Core.Misc.AddInVerb>();
                // Contexts not listed below give an empty verb list, which is still written back
                // as Verbs.
                switch (context)
                {
                    case JALBERIO.Unified.Client.Core.Misc.VerbContext.ContextMenu:
                    case JALBERIO.Unified.Client.Core.Misc.VerbContext.Design:
                        // Design and ContextMenu share these four plain verbs. None has an image
                        // or a handler, and all sit in group 0. Each verb is keyed by a Deny name
                        // and shows a localized caption.
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInVerb("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyCreate", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("New"), null, 0));
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInVerb("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyRead", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("Show"), null, 0));
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInVerb("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyUpdate", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("Edit"), null, 0));
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInVerb("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyDelete", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("Delete"), null, 0));
                        break;

                    case JALBERIO.Unified.Client.Core.Misc.VerbContext.Host:
                        var imageNew = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_NewAdd");
                        // Host commands carry an image and an execute handler and sit in group 1.
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyCreate", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("New"), imageNew, 1, true, this.ExecuteVerbNew));
                        var imageShowAll = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_ShowAll");
                        JALBERIO.Unified.Client.Core.Misc.AddInVerb showAllVerb = new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyRead", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("ShowAll"), imageShowAll, 1, true, this.ExecuteVerbShowAll);
                        verbs.Add(showAllVerb);
                        break;

                    // Edit and Delete are always offered for an instance, in group 0.
                    case JALBERIO.Unified.Client.Core.Misc.VerbContext.Instance:
                        var editImage = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Edit", JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyUpdate", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("Edit"), editImage, 0, true, this.ExecuteVerbEdit));
                        var deleteImage = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("_4233_IntrusionPanel_Delete", JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.SmallIconSize);
                        verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "LanneDex.CrossFire.Common.Core.DenyDelete", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("Delete"), deleteImage, 0, true, this.ExecuteVerb_Delete));

                        // Find in journal and find on map need exactly one instance. With none or
                        // several they are left out. The journal verb is added before the map verb
                        // even though its group number is higher (2 against 1).
                        if (validatedInstance != null && validatedInstance.Length == 1)
                        {
                            verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "DenyFindInJournal", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DenyFindInJournal"), JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("_Journal_Find_in_Journal", JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.SmallIconSize), 2, true, this.ExecuteVerbFindInJournal));
                            var findInMapImage = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceImageSource("Maps_FindInMap", JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.SmallIconSize);
                            verbs.Add(new JALBERIO.Unified.Client.Core.Misc.AddInCommand("AlarmFilterAddin", dataType, validatedInstance, "DenyFindInMap", JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("DenyFindInMap"), findInMapImage, 1, true, this.ExecuteVerbFindInMap));
                        }

                        break;
                }

                // The verbs go back in the same data set the caller passed in, under the out
                // argument Verbs.
                JALBERIO.Unified.Client.Framework.Utilities.SetArgValue(ref methodArgs, "Verbs", verbs);
                return methodArgs;
            }
            catch (Exception e)
            {
                // Any failure is only traced. The caller then gets null instead of the argument
                // set.
                System.Diagnostics.Trace.WriteLine("Exception details:" + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Gets called from the host, to start up the AddIn.
        /// </summary>
        public override void Startup()
        {
            base.Startup();
        }

        /// <summary>
        /// Process the Edit Verb.
        /// </summary>
        /// <param name="sender">Verb being executed.</param>
        /// <param name="e">Ignored.</param>
        /// <returns>True if successfully executed edit.</returns>
        private bool ExecuteVerbEdit(object sender, EventArgs e)
        {
            // Each handler below passes the sender on as an AddInVerb. Any other sender reaches
            // the library as null.
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessEditVerb(sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the verb delete.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        /// <returns>True if successfully execute delete.</returns>
        private bool ExecuteVerb_Delete(object sender, EventArgs e)
        {
            // Unlike the other handlers, delete is not given the host system.
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessDeleteVerb(sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb);
        }

        /// <summary>
        /// Executes the find in map verb.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Events.</param>
        /// <returns>True if successfully execute find in map.</returns>
        private bool ExecuteVerbFindInMap(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessFindInMap(sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the new verb.
        /// </summary>
        /// <param name="sender">Verb being executed.</param>
        /// <param name="e">Ignored.</param>
        /// <returns>True if successfully executed new.</returns>
        private bool ExecuteVerbNew(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessNewVerb(sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the show all verb.
        /// </summary>
        /// <param name="sender">Verb being executed.</param>
        /// <param name="e">Ignored.</param>
        /// <returns>True if successfully executed show all.</returns>
        private bool ExecuteVerbShowAll(object sender, EventArgs e)
        {
            return JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.ProcessShowAllVerb(sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb, this.HostSystem);
        }

        /// <summary>
        /// Executes the find in journal verb.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Event.</param>
        /// <returns>Always returns true.</returns>
        private bool ExecuteVerbFindInJournal(object sender, EventArgs e)
        {
            JALBERIO.Unified.Client.Core.Misc.AddInVerb itemVerb = sender as JALBERIO.Unified.Client.Core.Misc.AddInVerb;
            // Sends only for a verb that carries at least one object.
            if (itemVerb != null && itemVerb.DsoList.Count > 0)
            {
                DataSet methodArgs = JALBERIO.Unified.Client.Framework.Utilities.GenerateArgs("objects", itemVerb.DsoList);
                // Targets every host ("*") and passes the verb's objects to the DataVisualizer
                // under the "objects" key.
                this.InvokeMethod("Host", "*", "DataVisualizer", "SetSearchOjects", methodArgs);
            }

            // The result is true whether or not anything was sent.
            return true;
        }

        public override void Shutdown()
        {
            // Removes the class image handler published in PublishEventsAndMethods before the base
            // shuts the add-in down.
            this.UnpublishGetClassImageSourceMethod(this.GetClassImageSource);
            base.Shutdown();
        }


        #endregion AddInBase members
    }
}
