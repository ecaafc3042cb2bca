/*
 * Exposes a default landing matrix record as a client row that allows associations, holding only
 * its matrix values, name and description in the inherited _dataObject store. Unset name and
 * description read as a non-null default text, and the matrix values come back uncast. SetCoreDso
 * runs the base call and then registers an ActionSourceLite association for this object's GUID.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using TORLEVO.Enterprise.Client.Core.Objects;

using JALBERIO.Unified.Client.Core.Misc;

using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using LanneDex.NextGen.Common.SecurityObjects;

#endregion

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// Allows associations and groups objects for the association view, keeps the class out of the
    /// device list and maps, and leaves it available to the object selector.
    /// </summary>
    [ClientDisplay(DisplayInDynamicView = true,
                        ShowInMaps = false,
                        AllowAssociations = true,
                        SupportClassFoldersInDeviceList = true,
                        EnableHealthMonitoring = false,
                        ExcludeFromDeviceList = true,
                        GroupObjectsforAssociationView = true,
                        ExcludeFromObjectSelector = false,
                        DisplayAsFilterInDeviceList = false)]
    public class DefaultLandingMatrixLite : CoreDeviceLite
    {
        public override bool InternalSave(ref string errMessage)
        {
            // Returns success and leaves errMessage untouched, with no check of the held values.
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            // The base call runs before GUID is read, so the association uses the GUID present
            // after the base has taken dso.
            base.SetCoreDso(dso);
            // ActionSourceLite is paired with the text SourceGUID=? for
            // AccessMisc.UpdateLiteContainer.
            Dictionary<Type, string> associationDict = new Dictionary<Type, string>
                {
                    { typeof(ActionSourceLite), "SourceGUID=?" } 
                };
            AccessMisc.UpdateLiteContainer(this, associationDict, GUID);
        }

        /// <summary>
        /// Init
        /// </summary>
        public DefaultLandingMatrixLite()
            : base(VeldadexLiteType.DlmTypeFullName)
        {
        }

        /// <summary>
        ///  Init
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        public DefaultLandingMatrixLite(CoreDSO dso)
            : base(dso, VeldadexLiteType.DlmTypeFullName)
        {
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DefaultLandingMatrixLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="dso">Core data service object.</param>
        /// <param name="type">Type of the full class to instantiate.</param>
        public DefaultLandingMatrixLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        public virtual object LandingMatrixValues
        {
            get
            {
                // No cast is applied, so callers get whatever object was stored, or null when
                // absent.
                object o = _dataObject["LandingMatrixValues"];
                if (null == o)
                {
                    return null;
                }
                return o;
            }
            set
            {
                _dataObject["LandingMatrixValues"] = value;
            }
        }

        /// <summary>
        /// Name and Description sit at view columns 1 and 2.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                // A stored non-string value makes the cast throw.
                object o = _dataObject["Name"];
                if (null == o)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Description
        {
            get
            {
                object o = _dataObject["Description"];
                if (null == o)
                {
                    return "";
                }
                return (string)o;
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }
    }
}
