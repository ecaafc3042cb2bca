/*
 * Picks the icon shown for a Galaxy secondary device from its current state. The first two classes
 * cover module status and share the same seven icon names and description keys. One reads the
 * protected `_dataObject` and sets `_currentKey`. The other is built around a CoreDSO, reports the
 * first class's full type name and sets `CurrentKey`. The third class does the same for health
 * status with three icons. Each `LoadCustomImage` turns the core object into its lite form,
 * switches on a status value and stores an integer that matches a position in the key arrays.
 */
using System;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;
using BRAVEBEX.Enterprise.Common.IntrusionObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxySecondaryDeviceAddin
{
    /// <summary>
    /// Module-status image. The constructor fills both key arrays, and `LoadCustomImage` picks the
    /// key from the device's ModuleStatus.
    /// </summary>
    public class GalaxySecondaryDeviceAddinClassImage : StateImageBase
    {
        /// <summary>
        /// Each value equals a position in `StateImageKeys` and `StateImageDescriptionKeys`, and
        /// numbering starts at 1 because position 0 holds the default icon. For example,
        /// `MODULE_STATUS_TAMPER` = 2 lines up with "SecondaryDeviceStatusTamper" and
        /// "MODULE_STATUS_TAMPER".
        /// </summary>
        private enum key
        {
            MODULE_STATUS_UNKNOWN = 1,
            MODULE_STATUS_TAMPER = 2,
            MODULE_STATUS_NORMAL = 3,
            MODULE_STATUS_TROUBLE = 4,
            /// <summary>
            /// Position 5 in the image array is "SecondaryDeviceAddinPreFailure", so a missing
            /// module gets that icon.
            /// </summary>
            MODULE_STATUS_MODULEMISSING = 5,
            MODULE_STATUS_MODULERESTORED = 6,
        }

        public GalaxySecondaryDeviceAddinClassImage()
        {
            // The two arrays are parallel with the enum, so they must keep the same length and
            // order. Inserting an entry shifts every later key onto the wrong icon and
            // description.
            StateImageKeys = new[]
                                 {
                                     "SecondaryDeviceDefaultIcon",
                                     "SecondaryDeviceStatusUnknown",
                                     "SecondaryDeviceStatusTamper",
                                     "SecondaryDeviceStatusNormal",
                                     "SecondaryDeviceStatusTrouble",
                                     "SecondaryDeviceAddinPreFailure",
                                     "SecondaryDeviceStatusDeviceRestored"
                                 };
            StateImageDescriptionKeys = new[]
                                            {
                                                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                                                "MODULE_STATUS_UNKNOWN",
                                                "MODULE_STATUS_TAMPER",
                                                "MODULE_STATUS_NORMAL",
                                                "MODULE_STATUS_TROUBLE",
                                                "MODULE_STATUS_MODULEMISSING",
                                                "MODULE_STATUS_MODULERESTORED"
                                            };
        }

        /// <summary>
        /// Converts the core object to its lite form, reads ModuleStatus and stores the matching
        /// enum value as an integer key.
        /// </summary>
        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                var dso = _dataObject.GetLiteDsoFromCoreDso() as GalaxySecondaryDeviceLite;
                // If the lite object is not a `GalaxySecondaryDeviceLite`, the key keeps whatever
                // value it had before the call.
                if (dso != null)
                {
                    switch (dso.ModuleStatus)
                    {
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusUnknown:
                            _currentKey = (Int32) key.MODULE_STATUS_UNKNOWN;
                            break;
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusTamper:
                            _currentKey = (Int32) key.MODULE_STATUS_TAMPER;
                            break;
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusNormal:
                            _currentKey = (Int32) key.MODULE_STATUS_NORMAL;
                            break;
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusTrouble:
                            _currentKey = (Int32) key.MODULE_STATUS_TROUBLE;
                            break;
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusMissing:
                            _currentKey = (Int32) key.MODULE_STATUS_MODULEMISSING;
                            break;
                        case GalaxySecondaryDeviceModuleStatus.ModuleStatusRestored:
                            _currentKey = (Int32) key.MODULE_STATUS_MODULERESTORED;
                            break;
                        // Any status outside the six listed leaves `_currentKey` unchanged rather
                        // than resetting it.
                        default:
                            break;
                    }
                }
            }
            else
            {
                // With no data object the key becomes 0, the default icon at the front of both
                // arrays.
                _currentKey = 0;
            }
        }
    }

    /// <summary>
    /// Source-side counterpart of the image above. It holds its own CoreDSO, names the image class
    /// through `ClassImageTypeName`, and sets `CurrentKey` with the same mapping.
    /// </summary>
    public class GalaxySecondaryDeviceAddinClassImageSource : StateImageSourceBase
    {
        private enum key
        {
            MODULE_STATUS_UNKNOWN = 1,
            MODULE_STATUS_TAMPER = 2,
            MODULE_STATUS_NORMAL = 3,
            MODULE_STATUS_TROUBLE = 4,
            MODULE_STATUS_MODULEMISSING = 5,
            MODULE_STATUS_MODULERESTORED = 6,
        }

        /// <summary>
        /// Chains to the other constructor with null, so `LoadCustomImage` does nothing until a
        /// data object is supplied.
        /// </summary>
        public GalaxySecondaryDeviceAddinClassImageSource()
            : this(null)
        {
        }
        public GalaxySecondaryDeviceAddinClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            StateImageDescriptionKeys = new[]
                                            {
                                                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                                                "MODULE_STATUS_UNKNOWN",
                                                "MODULE_STATUS_TAMPER",
                                                "MODULE_STATUS_NORMAL",
                                                "MODULE_STATUS_TROUBLE",
                                                "MODULE_STATUS_MODULEMISSING",
                                                "MODULE_STATUS_MODULERESTORED"
                                            };
        }
        /// <summary>
        /// Returns the full name of `GalaxySecondaryDeviceAddinClassImage`, linking this source to
        /// that image type.
        /// </summary>
        protected override string ClassImageTypeName
        {
            get
            {
                return typeof (GalaxySecondaryDeviceAddinClassImage).FullName;
            }
        }
        /// <summary>
        /// A new array is built on every read, so a caller changing the result affects no one else.
        /// Its order must still match the enum and the description keys.
        /// </summary>
        public override string[] StateImageKeys 
        {
            get
            {
                return new[]
                           {
                               "SecondaryDeviceDefaultIcon",
                               "SecondaryDeviceStatusUnknown",
                               "SecondaryDeviceStatusTamper",
                               "SecondaryDeviceStatusNormal",
                               "SecondaryDeviceStatusTrouble",
                               "SecondaryDeviceAddinPreFailure",
                               "SecondaryDeviceStatusDeviceRestored"
                           };
            }
        }

        public override void LoadCustomImage()
        {
            if (DataObject != null)
            {
                // The lite object is disposed when the block ends, after the switch has read
                // ModuleStatus.
                using (var dso = DataObject.GetLiteDsoFromCoreDso() as GalaxySecondaryDeviceLite)
                {
                    if (dso != null)
                    {
                        switch (dso.ModuleStatus)
                        {
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusUnknown:
                                CurrentKey = (Int32) key.MODULE_STATUS_UNKNOWN;
                                break;
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusTamper:
                                CurrentKey = (Int32) key.MODULE_STATUS_TAMPER;
                                break;
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusNormal:
                                CurrentKey = (Int32) key.MODULE_STATUS_NORMAL;
                                break;
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusTrouble:
                                CurrentKey = (Int32) key.MODULE_STATUS_TROUBLE;
                                break;
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusMissing:
                                CurrentKey = (Int32) key.MODULE_STATUS_MODULEMISSING;
                                break;
                            case GalaxySecondaryDeviceModuleStatus.ModuleStatusRestored:
                                CurrentKey = (Int32)key.MODULE_STATUS_MODULERESTORED;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // A failed cast resets the key to 0 here, while a null DataObject leaves
                        // `CurrentKey` as it was.
                        CurrentKey = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Health image with three states. Unlike the module-status classes, it has no separate default
    /// icon.
    /// </summary>
    public class GalaxySecondaryDeviceHealthImage : StateImageBase
    {
        /// <summary>
        /// Numbering starts at 0 because there is no default slot: Unknown 0 selects
        /// "SecondaryDeviceStatusUnknown" and "HealthImageState_Unknown", AtRisk 1 selects
        /// "SecondaryDeviceAddinAtRisk", and Normal 2 selects "SecondaryDeviceStatusNormal".
        /// </summary>
        private enum key
        {
            SecondaryDeviceHealthUnknown = 0,
            SecondaryDeviceHealthAtRisk = 1,
            SecondaryDeviceHealthNormal = 2,
        }

        public GalaxySecondaryDeviceHealthImage()
        {
            StateImageKeys = new[]
                                 {
                                     "SecondaryDeviceStatusUnknown", "SecondaryDeviceAddinAtRisk",
                                     "SecondaryDeviceStatusNormal"
                                 };
            StateImageDescriptionKeys = new[]
                                            {
                                                "HealthImageState_Unknown", "HealthImageState_AtRisk",
                                                "HealthImageState_Normal"
                                            };
        }

        public override void LoadCustomImage()
        {
            if (_dataObject != null)
            {
                var dso = _dataObject.GetLiteDsoFromCoreDso() as GalaxySecondaryDeviceLite;

                // A non-lite object returns early and keeps the previous key.
                if (dso == null) return;

                // Only Normal, Unknown and AtRisk are handled, and any other HealthStates value
                // leaves `_currentKey` unchanged.
                switch (dso.HealthStatus)
                {
                    case HealthStates.Normal:
                        _currentKey = (Int32) key.SecondaryDeviceHealthNormal;
                        break;
                    case HealthStates.Unknown:
                        _currentKey = (Int32) key.SecondaryDeviceHealthUnknown;
                        break;
                    case HealthStates.AtRisk:
                        _currentKey = (Int32) key.SecondaryDeviceHealthAtRisk;
                        break;
                }
            }
            else
            {
                // Key 0 is the Unknown entry in this class, so a missing data object shows the
                // unknown-health icon.
                _currentKey = 0;
            }
        }
    }
}
