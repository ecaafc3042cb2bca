/*
 * Two lite wrappers present ITV2 intrusion-panel actions over CoreDSO data objects.
 * ITV2ActionItemsLite maps the fields of one action item to properties and builds display names by
 * querying the server. The device name comes from looking up DeviceGUID as a panel, partition,
 * zone, virtual zone and then output. The action name comes from casting ActionID to the action
 * enum chosen by DeviceType. ITV2ActionLite builds its names by fetching the action items whose
 * ParentObjectID equals its ObjectID and reading only the first row. Each name lookup runs again
 * on every property read and falls back to the localized "NoneSelected" string.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;

using System.Security.Principal;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;


using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using BRAVEBEX.Enterprise.Common.AlarmFWInterface;
using TORLEVO.Enterprise.Client.Core.Objects;

// ********************************************************************
// ITV2 Actions Lite
//
// ********************************************************************

namespace IntrusionLiteObjects
{
    /// <summary>
    /// Wraps one action item; each property reads or writes a named field of the _dataObject held
    /// by DsoLiteBase, and a null field maps to a per-property default.
    /// </summary>
    public class ITV2ActionItemsLite : DsoLiteBase
    {
        /// <summary>
        /// The parameterless and CoreDSO-only constructors fix the type name to the action item
        /// type, while the two overloads taking a string let a caller supply a different type name.
        /// </summary>
        public ITV2ActionItemsLite() : base(LiteObjectTypes.Itv2ActionItemsFullName) { }
        public ITV2ActionItemsLite(CoreDSO dataObject) : base(dataObject, LiteObjectTypes.Itv2ActionItemsFullName) { }
        public ITV2ActionItemsLite(string type) : base(type) { }
        public ITV2ActionItemsLite(CoreDSO dso, string type) : base(dso, type) { }

        /// <summary>
        /// Returns the stored value without localizing it, or "" when the field is null.
        /// GetLocalizedActionName compares this raw value against the LiteObjectTypes full names,
        /// so it has to stay unlocalized.
        /// </summary>
        public virtual string DeviceType
        {
            get { object value = _dataObject["DeviceType"]; if (value == null) return ""; else return (string)value; }
            set { _dataObject["DeviceType"] = value; }
        }

        /// <summary>
        /// Reads and writes the same "DeviceType" field as DeviceType but returns its localized
        /// resource string. Setting either property changes what both return.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public virtual string DeviceType2
        {
            get { object value = _dataObject["DeviceType"]; if (value == null) return ""; else return ManagedResources.FindResourceString((string)value); }
            set { _dataObject["DeviceType"] = value; }
        }

        /// <summary>
        /// A null field reads as int.MinValue. ActionID, by contrast, reads as 0.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual int DeviceID
        {
            get { object value = _dataObject["DeviceID"]; if (value == null) return int.MinValue; else return (int)value; }
            set { _dataObject["DeviceID"] = value; }
        }

        /// <summary>
        /// A null field yields a newly generated Guid on each read, so two reads differ and the
        /// value is never Guid.Empty. DeviceName therefore skips its Guid.Empty early return and
        /// runs its queries.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Guid DeviceGUID
        {
            get { object value = _dataObject["DeviceGUID"]; if (value == null) return Guid.NewGuid(); else return (Guid)value; }
            set { _dataObject["DeviceGUID"] = value; }
        }

        /// <summary>
        /// The getter localizes the stored string, but the setter stores the raw value given. A
        /// value read here and written back is therefore the localized text.
        /// </summary>
        public virtual string ActionType
        {
            get { object value = _dataObject["ActionType"]; if (value == null) return ""; else return ManagedResources.FindResourceString((string)value); }
            set { _dataObject["ActionType"] = value; }
        }

        /// <summary>
        /// A null field reads as 0, and that 0 is then cast to an action enum by ActionName.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual int ActionID
        {
            get { object value = _dataObject["ActionID"]; if (value == null) return 0; else return (int)value; }
            set { _dataObject["ActionID"] = value; }
        }

        [ClientDisplayAttribute(DisplayInDynamicView = false)]
        public virtual Guid ActionGUID
        {
            get { object value = _dataObject["ActionGUID"]; if (value == null) return Guid.NewGuid(); else return (Guid)value; }
            set { _dataObject["ActionGUID"] = value; }
        }

        /// <summary>
        /// Recomputed on every read with up to five server queries; nothing is cached between
        /// reads.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName { get { return GetLocalizedDeviceName(this.DeviceGUID); } }

        /// <summary>
        /// Resolved from the ActionID and DeviceType held on this object, with no server call.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName { get { return GetLocalizedActionName(this.ActionID); } }

        public override string ToString() { return base.ToString(); }
        /** Note that this method is called everytime the property is used. */
        private static string GetLocalizedDeviceName(Guid value)
        {
            // Guid.Empty returns "NoneSelected" at once. Otherwise the GUID is searched in each
            // device type in turn, and the first lite that can be built supplies the name.
            string returnValue = ManagedResources.FindResourceString("NoneSelected");
            if (value == Guid.Empty) return returnValue;

            //search the panel DSO
            CoreDSO dso = null;

            // Each query requests a fully loaded DSO of the mapped type whose GUID matches. The
            // order panel, partition, zone, virtual zone, output decides which name wins if the
            // same GUID matched in more than one type.
            dso = ClientServerConnection.Instance.FindCoreDSO(ObjectType: GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2PanelLite).FullName),
                                                              whereClause: "GUID = ?",
                                                              arguments: new object[] { value },
                                                              partialLoading: false) as CoreDSO;
            if (dso != null)
            {
                Itv2PanelLite tempLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2PanelLite;

                if (tempLite != null)
                {
                    // The device lite's ToString becomes the display name. The temporary lite is
                    // disposed before returning, so it is not held past this call.
                    returnValue = tempLite.ToString();
                    tempLite.Dispose();
                    return returnValue;
                }
            }

            //search the partition DSO
            dso = ClientServerConnection.Instance.FindCoreDSO(ObjectType: GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2PartitionLite).FullName),
                                                              whereClause: "GUID = ?",
                                                              arguments: new object[] { value },
                                                              partialLoading: false) as CoreDSO;
            if (dso != null)
            {
                Itv2PartitionLite tempLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2PartitionLite;

                if (tempLite != null)
                {
                    returnValue = tempLite.ToString();
                    tempLite.Dispose();
                    return returnValue;
                }
            }

            //search the zone DSO
            dso = ClientServerConnection.Instance.FindCoreDSO(ObjectType: GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2ZoneLite).FullName),
                                                              whereClause: "GUID = ?",
                                                              arguments: new object[] { value },
                                                              partialLoading: false) as CoreDSO;
            if (dso != null)
            {
                Itv2ZoneLite tempLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2ZoneLite;

                if (tempLite != null)
                {
                    returnValue = tempLite.ToString();
                    tempLite.Dispose();
                    return returnValue;
                }
            }

            //search the virtual zone DSO
            dso = ClientServerConnection.Instance.FindCoreDSO(ObjectType: GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2VirtualZoneLite).FullName),
                                                              whereClause: "GUID = ?",
                                                              arguments: new object[] { value },
                                                              partialLoading: false) as CoreDSO;
            if (dso != null)
            {
                Itv2VirtualZoneLite tempLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2VirtualZoneLite;

                if (tempLite != null)
                {
                    returnValue = tempLite.ToString();
                    tempLite.Dispose();
                    return returnValue;
                }
            }

            //search the output DSO
            dso = ClientServerConnection.Instance.FindCoreDSO(ObjectType: GuiStaticLibrary.GetDsoTypeFromClientType(typeof(Itv2OutputLite).FullName),
                                                              whereClause: "GUID = ?",
                                                              arguments: new object[] { value },
                                                              partialLoading: false) as CoreDSO;
            if (dso != null)
            {
                Itv2OutputLite tempLite = GuiStaticLibrary.GetLiteDsoFromCoreDso(dso) as Itv2OutputLite;

                if (tempLite != null)
                {
                    returnValue = tempLite.ToString();
                    tempLite.Dispose();
                    return returnValue;
                }
            }

            // Reached when none of the five types produced a lite of the expected class; the
            // result is then "NoneSelected".
            return returnValue;
        }

        /** Note that this method is called everytime the property is used. */
        private string GetLocalizedActionName(int value)
        {
            // Starts from "NoneSelected" and replaces it only when DeviceType matches one of the
            // five type names. The int is cast to that type's action enum, and the enum member's
            // name is the resource key. If the value is not a defined member, Enum.ToString yields
            // its digits, for example "42", and that is looked up instead.
            string returnValue = ManagedResources.FindResourceString("NoneSelected");
            //find the resource string for the action based on the DeviceType
            if (this.DeviceType == LiteObjectTypes.Itv2PanelTypeFullName)
            {
                returnValue = ManagedResources.FindResourceString(((ITV2PanelActions)value).ToString());
            }
            else if (this.DeviceType == LiteObjectTypes.Itv2PartitionTypeFullName)
            {
                returnValue = ManagedResources.FindResourceString(((ITV2PartitionActions)value).ToString());
            }
            else if (this.DeviceType == LiteObjectTypes.Itv2ZoneTypeFullName)
            {
                returnValue = ManagedResources.FindResourceString(((ITV2ZoneActions)value).ToString());
            }
            else if (this.DeviceType == LiteObjectTypes.Itv2OutputTypeFullName)
            {
                returnValue = ManagedResources.FindResourceString(((ITV2OutputActions)value).ToString());
            }
            else if (this.DeviceType == LiteObjectTypes.Itv2VirtualZoneTypeFullName)
            {
                returnValue = ManagedResources.FindResourceString(((ITV2VirtualZoneActions)value).ToString());
            }
            // An unrecognised or empty DeviceType falls through every branch and keeps
            // "NoneSelected".
            return returnValue;
        }
    }
}

namespace IntrusionLiteObjects
{
    /// <summary>
    /// ITV2 Action is a sub lite for Intrusion Actions Configuration
    /// </summary>
    public class ITV2ActionLite : TORLEVO.Enterprise.Client.Core.Objects.ActionItemLite
    {
        /// <summary>
        /// The parameterless and CoreDSO-only constructors fix the type name to the ITV2 action
        /// type. The string overloads pass a caller-supplied type through to ActionItemLite.
        /// </summary>
        public ITV2ActionLite() : base(LiteObjectTypes.Itv2ActionFullName) { }
        public ITV2ActionLite(CoreDSO dataObject) : base(dataObject, LiteObjectTypes.Itv2ActionFullName) { }
        public ITV2ActionLite(string type) : base(type) { }
        public ITV2ActionLite(CoreDSO dso, string type) : base(dso, type) { }

        /// <summary>
        /// Overrides Name only to attach these display settings; get and set delegate unchanged to
        /// ActionItemLite.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, InitNewShimProperty = true, Validate = true, MaxValue = 100, MinValue = 1, ReadOnly = true)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Passes this action's ObjectID, which is matched against the ParentObjectID of its action
        /// items.
        /// </summary>
        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName { get { return GetLocalizedDeviceName(base.ObjectID); } }

        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName { get { return GetLocalizedActionName(base.ObjectID); } }

        /** Note that this method is called everytime the property is used. */
        private static string GetLocalizedDeviceName(int value)
        {
            // Despite the name, this returns the localized DeviceType string of the first child
            // action item, not the name of a device record. Without child items it returns
            // "NoneSelected".
            string returnValue = ManagedResources.FindResourceString("NoneSelected");
            // A page size of Int32.MaxValue on page 1 asks for all matching items in a single
            // page.
            CollectionCriteria criteria = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ITV2ActionItemsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.CacheAndRetrieveFromCollectionStore
            };

            DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            // Any() guarantees at least one item before Rows[0] is read below. Only that first row
            // is used, and the criteria set no sort order.
            if (collection != null && collection.Any())
            {
                DataTable table = collection.DataTable;
                if (table != null && table.Rows != null)
                {
                    object deviceType = table.Rows[0]["DeviceType"];
                    if (deviceType != null)
                    {
                        // The stored type name itself is the resource key passed to the lookup.
                        returnValue = ManagedResources.FindResourceString(deviceType.ToString());
                    }
                }
            }
            return returnValue;
        }
        /** Note that this method is called everytime the property is used. */
        private string GetLocalizedActionName(int value)
        {
            // Repeats the same collection query as GetLocalizedDeviceName, so reading both
            // DeviceName and ActionName issues two identical requests.
            string returnValue = ManagedResources.FindResourceString("NoneSelected");
            CollectionCriteria criteria = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(ITV2ActionItemsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.CacheAndRetrieveFromCollectionStore
            };

            DataServiceCollection collection = ClientServerConnection.Instance.FindCollection(criteria) as DataServiceCollection;
            if (collection != null && collection.Any())
            {
                DataTable table = collection.DataTable;
                // An ActionID with no stored value (DBNull) keeps "NoneSelected".
                if (table != null && table.Rows != null && table.Rows[0]["ActionID"] != DBNull.Value)
                {
                    object deviceType = table.Rows[0]["DeviceType"];
                    // Convert.ToInt32 accepts any numeric column type; it runs only after the
                    // DBNull check above.
                    int itemvalue = Convert.ToInt32(table.Rows[0]["ActionID"]);
                    //find the resource string for the action based on the DeviceType
                    if (deviceType != null && deviceType.ToString() == LiteObjectTypes.Itv2PanelTypeFullName)
                    {
                        // Dispatch follows the same rule as
                        // ITV2ActionItemsLite.GetLocalizedActionName. For example, a first row
                        // whose DeviceType equals Itv2PanelTypeFullName has its ActionID cast to
                        // ITV2PanelActions. The member name is then localized.
                        returnValue = ManagedResources.FindResourceString(((ITV2PanelActions)itemvalue).ToString());
                    }
                    else if (deviceType != null && deviceType.ToString() == LiteObjectTypes.Itv2PartitionTypeFullName)
                    {
                        returnValue = ManagedResources.FindResourceString(((ITV2PartitionActions)itemvalue).ToString());
                    }
                    else if (deviceType != null && deviceType.ToString() == LiteObjectTypes.Itv2ZoneTypeFullName)
                    {
                        returnValue = ManagedResources.FindResourceString(((ITV2ZoneActions)itemvalue).ToString());
                    }
                    else if (deviceType != null && deviceType.ToString() == LiteObjectTypes.Itv2OutputTypeFullName)
                    {
                        returnValue = ManagedResources.FindResourceString(((ITV2OutputActions)itemvalue).ToString());
                    }
                    else if (deviceType != null && deviceType.ToString() == LiteObjectTypes.Itv2VirtualZoneTypeFullName)
                    {
                        returnValue = ManagedResources.FindResourceString(((ITV2VirtualZoneActions)itemvalue).ToString());
                    }
                }
            }
            // Returns "NoneSelected" when there are no items, ActionID is DBNull, or DeviceType
            // matches none of the five names.
            return returnValue;
        }
    }
}
