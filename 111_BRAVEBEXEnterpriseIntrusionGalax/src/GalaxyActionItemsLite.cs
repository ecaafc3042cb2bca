/*
 * Client-side lite wrappers that expose Galaxy intrusion action items, actions and outputs as
 * typed properties over a CoreDSO field bag. Each simple property reads one named field from
 * _dataObject and substitutes a fixed default when the field is null, and ClientDisplay attributes
 * control how the property appears in dynamic views. An action item turns its stored DeviceGUID
 * into a name by querying panels, partitions, zones and outputs in turn, and turns its ActionID
 * into text by casting it to the action enum that matches its DeviceType. An action has no device
 * fields of its own, so it queries action items whose ParentObjectID equals its ObjectID and reads
 * the first row returned. An output adds wiring numbers, an active status that drives its health
 * state, and the resource keys for its health strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    #region GalaxyActionItemsLite
	 
	/// <summary>
	/// Wraps one action-item record. The calculated DeviceName and ActionName properties are not
	/// stored: each read repeats the server lookups, so binding them in a large grid issues queries
	/// per row.
	/// </summary>
	public class GalaxyActionItemsLite : JALBERIO.Unified.Client.Core.Misc.DsoLiteBase
	{
	    #region Constructors

        /// <summary>
        /// The parameterless and DSO constructors fix the type name to GalaxyActionItemsFullName;
        /// the string overloads let a caller supply a different type name.
        /// </summary>
        public GalaxyActionItemsLite()
            : base(Types.GalaxyActionItemsFullName)
        {
        }

        public GalaxyActionItemsLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
            : base(dataObject, Types.GalaxyActionItemsFullName)
        {
        }

        public GalaxyActionItemsLite(string type)
            : base(type)
        {
        }

        public GalaxyActionItemsLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        {
        }

	    #endregion	
	    #region Public Prperities



        public virtual string DeviceType
        {
            get
            {
                var result = _dataObject["DeviceType"];
                // Returns the raw stored string, which GetLocalizedActionName compares against the
                // device type full names; a missing field gives an empty string, which matches
                // none of them.
                return result == null ? "" : (string)result;
            }
            set
            {
                _dataObject["DeviceType"] = value;
            }
        }


        /// <summary>
        /// This just allows us to display it in the view
        /// </summary>
        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public virtual string DeviceType2
        {
            get
            {
                var result = _dataObject["DeviceType"];
                // Shares the DeviceType field but passes the stored value through
                // FindResourceString, so views show translated text while DeviceType keeps the raw
                // key; the setter stores whatever it is given unchanged.
                return result == null ? "" : JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString((string)result);
            }
            set
            {
                _dataObject["DeviceType"] = value;
            }
        }


        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = false)]
        public virtual int DeviceID
        {
            get
            {
                var result = _dataObject["DeviceID"];
                // A missing device ID reads as Int32.MinValue, unlike ActionID, which reads as 0.
                return result == null ? Int32.MinValue : (int)result;
            }
            set
            {
                _dataObject["DeviceID"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = false)]
        public virtual Guid DeviceGUID
        {
            get
            {
                var result = _dataObject["DeviceGUID"];
                // A missing value yields a freshly generated GUID on every read, so two reads of
                // an unset field differ and neither equals Guid.Empty.
                return result == null ? Guid.NewGuid() : (Guid)result;
            }
            set
            {
                _dataObject["DeviceGUID"] = value;
            }
        }

        public virtual string ActionType
        {
            get
            {
                var result = _dataObject["ActionType"];
                // Unlike DeviceType, the getter returns translated text while the setter writes
                // the raw value, so reading and writing back stores the translation.
                return result == null ? "" : JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString((string)result);
            }
            set
            {
                _dataObject["ActionType"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = false)]
        public virtual int ActionID
        {
            get
            {
                var result = _dataObject["ActionID"];
                // A missing action ID reads as 0, which is then cast to whichever action enum
                // DeviceType selects.
                return result == null ? 0 : (int)result;
            }
            set
            {
                _dataObject["ActionID"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = false)]
        public virtual Guid ActionGUID
        {
            get
            {
                var result = _dataObject["ActionGUID"];
                // Same null rule as DeviceGUID: an unset field gives a new random GUID on each
                // read.
                return result == null ? Guid.NewGuid() : (Guid)result;
            }
            set
            {
                _dataObject["ActionGUID"] = value;
            }
        }
  
	    #endregion
	    #region Calculated Public Properties


        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName
        {
            get
            {
                // Resolves the name from DeviceGUID alone; DeviceType is not consulted, so every
                // device table is tried until one matches.
                return GetLocalizedDeviceName(DeviceGUID);
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName
        {
            get
            {
                // Depends on both ActionID and DeviceType, since the same number maps to different
                // enum members per device type.
                return GetLocalizedActionName(ActionID);
            }
        }

        public override string ToString()
        {
            return base.ToString();
        }
        

	    #endregion
        #region Private Methods


        /// <summary>
        /// Finds the record whose GUID column equals value and returns its display text. The search
        /// order is panel, partition, zone, output; the first type with a match wins and later
        /// queries are skipped. With no match, or for Guid.Empty, the localized "NoneSelected" text
        /// is returned.
        /// </summary>
        private static string GetLocalizedDeviceName( Guid value)
        {
            string result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("NoneSelected");
            // Guid.Empty skips all four server queries and keeps "NoneSelected".
            if (value != Guid.Empty)
            {
                //this is a sequential search, since we dont have any key to the associated device.
                //the caching of the results in our usage scenarios will make the overhead of this acceptable.

                LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
                  JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyPanelLite).FullName), "GUID = ?",
                   new object[] { value }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                if (dso != null)
                {
                  // If the DSO does not convert to this lite type, control falls through to the
                  // next device type rather than returning.
                  var panelLite = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyPanelLite;
                  if (panelLite != null)
                  {
                    result = panelLite.ToString();
                    // The lite is disposed once its text is taken; the string already held in
                    // result stays usable.
                    panelLite.Dispose();
                    return result;
                  }
                }

                // Reached only when no panel matched, so a panel and a partition sharing a GUID
                // resolve to the panel.
                dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
                     JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyPartitionLite).FullName), "GUID = ?",
                      new object[] { value }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                if (dso != null)
                {
                  var partitionLite = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyPartitionLite;
                  if (partitionLite != null)
                  {
                    result = partitionLite.ToString();
                    partitionLite.Dispose();
                    return result;
                  }
                }

                dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
                  JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyZoneLite).FullName), "GUID = ?",
                   new object[] { value }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                if (dso != null)
                {
                  var zoneLite = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyZoneLite;
                  if (zoneLite != null)
                  {
                    result = zoneLite.ToString();
                    zoneLite.Dispose();
                    return result;
                  }
                }

                // Outputs are checked last; failing this query too leaves result as "NoneSelected"
                // from the top of the method.
                dso = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCoreDSO(
                  JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyOutputLite).FullName), "GUID = ?",
                   new object[] { value }, false) as LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO;
                if (dso != null)
                {
                  var outputLite = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as GalaxyOutputLite;
                  if (outputLite != null)
                  {
                    result = outputLite.ToString();
                    outputLite.Dispose();
                    return result;
                  }
                }
            }

            return result;
        }

        /// <summary>
        /// Chooses the action enum by comparing the raw DeviceType against the four type full
        /// names, casts value to it, and uses the enum's name as the resource key without any
        /// prefix. A number with no matching member converts to its digits, so 99 looks up the key
        /// "99". An unrecognised DeviceType leaves "NoneSelected" whatever the value.
        /// </summary>
        private string GetLocalizedActionName( int value)
        {
            string result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("NoneSelected");
            if (DeviceType == Types.PanelTypeFullName)
            {
                result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(((BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions)value).ToString());
            }
            else if (DeviceType == Types.PartitionTypeFullName)
            {
                result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(((BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPartitionActions)value).ToString());
            }
            else if (DeviceType == Types.ZoneTypeFullName)
            {
                result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(((BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneActions)value).ToString());
            }
            else if (DeviceType == Types.OutputTypeFullName)
            {
                result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(((BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyOutputActions)value).ToString());
            }

            return result;

        }

	    #endregion
	}
    #endregion
	 
	
    #region GalaxyActionLite
	 
    /// <summary>
    /// Wraps an action record whose device and action names come from its child action items,
    /// located through its ObjectID.
    /// </summary>
    public class GalaxyActionLite : ActionItemLite
    {
        #region Constructors

        /// <summary>
        /// The parameterless and DSO constructors fix the type to GalaxyActionFullName; the string
        /// overloads pass a caller-chosen type through.
        /// </summary>
        public GalaxyActionLite() : base(Types.GalaxyActionFullName) { }

        public GalaxyActionLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
            : base(dataObject, Types.GalaxyActionFullName)
        {
        }

        public GalaxyActionLite(string type) : base(type) { }

        public GalaxyActionLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        #endregion
        #region Public Properties



        /// <summary>
        /// Overridden only to attach display metadata such as the first column position and
        /// validation bounds; storage is left to the base class.
        /// </summary>
        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, InitNewShimProperty = true, Validate = true, ReadOnly = true, MinValue = 1, MaxValue = 100)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName
        {
            get
            {
                // The action's own ObjectID is the key: child action items store it in
                // ParentObjectID. Each read runs a fresh collection query.
                return GetLocalizedDeviceName(base.ObjectID);
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName
        {
            get
            {
                // Runs its own separate query with the same criteria as DeviceName, so showing
                // both columns costs two queries per action.
                return GetLocalizedActionName(base.ObjectID);
            }
        }

        #endregion

        #region private method


        /// <summary>
        /// Returns the translated DeviceType of the first action item whose ParentObjectID equals
        /// value, or "NoneSelected" when no item matches. Any further items under the same parent
        /// are ignored.
        /// </summary>
        private static string GetLocalizedDeviceName(int value)
        {
            string result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("NoneSelected");

            // A page size of int.MaxValue with page 1 fetches every matching item in one page,
            // though only the first row is read below.
            var collection =
                       LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                       new LanneDex.CrossFire.Common.Core.CollectionCriteria()
                       {
                           TypeFullName = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyActionItemsLite)),
                           WhereClause = "ParentObjectID = ?",
                           Arguments = new object[] { value },
                           PageSize = int.MaxValue,
                           PageNumber = 1,
                           RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.Client
                       }) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;

            // A null or empty collection keeps "NoneSelected" and avoids indexing row zero of an
            // empty table.
            if (collection != null && collection.Any())
            {
                System.Data.DataTable dt = collection.DataTable;
                if (dt != null && dt.Rows != null)
                {
                    // Only row zero is read; which item that is depends on the order in which the
                    // query returns rows.
                    var val = dt.Rows[0]["DeviceType"];
                    if (val != null)
                    {
                        // The stored device type string itself is the resource key, as with
                        // DeviceType2 on the item class.
                        result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString(val.ToString());
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads DeviceType and ActionID from the first child action item and builds a resource key
        /// of the form "&lt;enum full name&gt;_&lt;member name&gt;". Unlike the item class, the key
        /// carries the enum's full name as a prefix, so the two classes look up different keys for
        /// the same action. An unknown device type or a null ActionID keeps "NoneSelected".
        /// </summary>
        private string GetLocalizedActionName(int value)
        {
            string result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("NoneSelected");

            var collection =
                       LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindCollection(
                       new LanneDex.CrossFire.Common.Core.CollectionCriteria()
                       {
                           TypeFullName = JALBERIO.Unified.Client.Core.Misc.GuiStaticLibrary.GetDsoTypeFromClientType(typeof(GalaxyActionItemsLite)),
                           WhereClause = "ParentObjectID = ?",
                           Arguments = new object[] { value },
                           PageSize = Int32.MaxValue,
                           PageNumber = 1,
                           RemoteProxyOption = LanneDex.CrossFire.Common.Core.RemoteProxyOption.Client
                       }) as LanneDex.CrossFire.Common.DataServiceLayer.DataServiceCollection;

            if (collection != null && collection.Any())
            {
                System.Data.DataTable dt = collection.DataTable;
                // An ActionID with no stored value (DBNull) keeps "NoneSelected".
                if (dt != null && dt.Rows != null && dt.Rows[0]["ActionID"] != System.DBNull.Value)
                {
                    // This local is the row's column value and hides the property name; it is an
                    // object and is compared through ToString.
                    var DeviceType = dt.Rows[0]["DeviceType"];
                    // Convert.ToInt32 accepts any numeric column type or numeric string, so the
                    // cast below does not depend on the column being stored as int.
                    var ActionID = Convert.ToInt32(dt.Rows[0]["ActionID"]);

                    if (DeviceType != null && DeviceType.ToString() == Types.PanelTypeFullName)
                    {
                        BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions action = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions)ActionID;
                        // A number with no matching enum member converts to its digits: ActionID 7
                        // with no such member looks up
                        // "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions_7".
                        result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPanelActions_" + action.ToString());
                    }
                    else if (DeviceType != null && DeviceType.ToString() == Types.PartitionTypeFullName)
                    {
                        BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPartitionActions action = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPartitionActions)ActionID;
                        result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyPartitionActions_" + action.ToString());
                    }
                    else if (DeviceType != null && DeviceType.ToString() == Types.ZoneTypeFullName)
                    {
                        BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneActions action = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneActions)ActionID;
                        result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyZoneActions_" + action.ToString());
                    }
                    else if (DeviceType != null && DeviceType.ToString() == Types.OutputTypeFullName)
                    {
                        BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyOutputActions action = (BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyOutputActions)ActionID;
                        // The four branches are exclusive; a device type matching none of them
                        // leaves result unchanged.
                        result = JALBERIO.Unified.Client.Framework.ManagedResources.FindResourceString("BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyOutputActions_" + action.ToString());
                    }
                }
            }

            return result;
        }


        #endregion
    }
    #endregion
	 
	
    #region GalaxyOutputLite

	/// <summary>
	/// Marks outputs as listable, placeable in maps, associable and health-monitored in the client.
	/// </summary>
	[JALBERIO.Unified.Client.Core.Misc.ClientDisplay(DisplayInDynamicView = true, ReadOnly = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, AllowAssociations = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true)]
    public class GalaxyOutputLite : TORLEVO.Enterprise.Client.Core.Objects.CoreEdgeDeviceLite
	{
        #region 	partial class method implementations
        
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso( LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso)
        {
            base.SetCoreDso(dso);
           
        }

    #endregion
	    #region Constructors

        /// <summary>
        /// Only a newly created output is forced to Enabled = true; the DSO constructors keep
        /// whatever Enabled value the record already holds.
        /// </summary>
        public GalaxyOutputLite()
            : base(Types.OutputTypeFullName)
        {
            _dataObject["Enabled"] = true;
        }

        public GalaxyOutputLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
            : base(dataObject, Types.OutputTypeFullName)
        {

        }

        public GalaxyOutputLite(string type)
            : base(type)
        {

        }

        public GalaxyOutputLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject, string type)
            : base(dataObject, type)
        {

        }

	    #endregion

        #region Public Properties

        public override JALBERIO.Unified.Client.Core.Misc.HealthStates HealthStatus
        {
            get 
            { 
                // Health comes only from ActiveStatus: its GetHealthStatus result is turned into a
                // HealthStates bitmask, so a change to ActiveStatus changes HealthStatus without a
                // separate notification for it.
                return JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper.GetHealthStateBitMask(this.ActiveStatus.GetHealthStatus()); 
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = JALBERIO.Unified.Client.Core.Misc.ColumnSortOrder.ASC, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;

                // The change event fires after the base value is stored so bound views read the
                // new name; Description and Enabled follow the same order.
                this.NotifyPropertyChanged("Name");
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public override string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                base.Description = value;

                this.NotifyPropertyChanged("Description");
            }
        }


        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;

                this.NotifyPropertyChanged("Enabled");
            }
        }


        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public int OutputNumber
        {
            get
            {
                var result = _dataObject["OutputNumber"];
                // A missing output number reads as 0.
                return result == null ? 0 : (int)result;
            }
            set
            {
                _dataObject["OutputNumber"] = value;

                this.NotifyPropertyChanged("OutputNumber");
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 5)]
        public virtual GalaxyOutputTypesLiteEnum OutputType
        {
            get
            {
                var result = _dataObject["OutputType"];
                // A missing field reads as Unknown; the value set here also drives OutputFunction.
                return result == null ? GalaxyOutputTypesLiteEnum.Unknown : (GalaxyOutputTypesLiteEnum)result;
            }
            set
            {
                _dataObject["OutputType"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 12)]
        public string OutputFunction
        {
            get
            {
                // Maps the output type to the function enum by member name; Enum.Parse throws
                // ArgumentException when OutputType's name, Unknown included, has no member of the
                // same name in GalaxyOutputFunctions.
                return Enum.Parse(typeof(BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.GalaxyOutputFunctions), OutputType.ToString()).ToString();
            }
            // The value is discarded; the text is always derived from OutputType.
            set { }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ShowInMaps = true, DefaultDynamicViewDisplayIndex = 6)]
        public OutputActiveStatusLiteEnum ActiveStatus
        {
            get
            {
                var result = _dataObject["ActiveStatus"];
                // A missing status reads as Unknown, which HealthStatus then maps through
                // GetHealthStatus.
                return result == null ? OutputActiveStatusLiteEnum.Unknown : (OutputActiveStatusLiteEnum)result;
            }
            set
            {
                _dataObject["ActiveStatus"] = value;
                this.NotifyPropertyChanged("ActiveStatus");
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 7)]
        public int OutputIndex
        {
            get
            {
                var result = _dataObject["OutputIndex"];
                return result == null ? 0 : (int)result;
            }
            set
            {
                _dataObject["OutputIndex"] = value;
                this.NotifyPropertyChanged("OutputIndex");
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 8)]
        public virtual int BoardID
        {
            get
            {
                var result = _dataObject["BoardID"];
                return result == null ? 0 : (int)result;
            }
            set
            {
                _dataObject["BoardID"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 9)]
        public virtual int DeviceID
        {
            get
            {
                var result = _dataObject["DeviceID"];
                return result == null ? 0 : (int)result;
            }
            set
            {
                _dataObject["DeviceID"] = value;
            }
        }


        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 10)]
        public virtual bool SendToMonitorStation
        {
            get
            {
                // The stored field key is "OpSendToMonitorStation", not the property name, and a
                // missing value reads as false.
                var result = _dataObject["OpSendToMonitorStation"];
                return result == null ? false : (bool)result;
            }
            set
            {
                _dataObject["OpSendToMonitorStation"] = value;
            }
        }

        [JALBERIO.Unified.Client.Core.Misc.ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 11)]
        public virtual bool SendToJournal
        {
            get
            {
                // Stored under "OpSendToJournal"; a missing value reads as false.
                var result = _dataObject["OpSendToJournal"];
                return result == null ? false : (bool)result;
            }
            set
            {
                _dataObject["OpSendToJournal"] = value;
            }
        }

        #endregion
        #region Public Methods

        public override List<string> GetHealthInfoStrings()
        {
            // Returns the resource keys for the two health states in the order Inactive then
            // Active, each built as the enum's full name, an underscore and the member name.
            // Formatting with the invariant culture keeps the keys identical whatever the user's
            // locale.
            return new List<string> { 
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusLiteEnum", "Inactive"),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", "BRAVEBEX.Enterprise.Common.IntrusionObjects.OutputActiveStatusLiteEnum", "Active"),
            };
        }

        #endregion
	}
	
    #endregion
}
