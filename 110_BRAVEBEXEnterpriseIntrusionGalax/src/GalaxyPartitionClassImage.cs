/*
 * Turns a partition's lite data object into a state key for its icon and health icon. Each class
 * fills two parallel arrays, image keys and description keys, and its private enum's values line
 * up with positions in those arrays. LoadCustomImage gets the GalaxyPartitionLite from the CoreDSO
 * data object and sets the current key from its Enabled, ArmedState or HealthStatus.
 * GalaxyPartitionAddinClassImage keeps its key in base fields, while
 * GalaxyPartitionAddinClassImageSource uses base properties and names the former as its class
 * image type.
 */
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Framework;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using HealthStates = JALBERIO.Unified.Client.Core.Misc.HealthStates;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPartitionAddin
{
    /// <summary>
    /// Class that controls the display of the state image.
    /// </summary>
    public class GalaxyPartitionAddinClassImage : StateImageBase
    {
        /// <summary>
        /// Informational values passed back by the host so it knows the extents and state of
        /// the image and can perform any tooltip type of lookups.
        /// </summary>
        public GalaxyPartitionAddinClassImage()
        {
            // Both arrays must stay in the same order as the enum below: position 0 is the
            // standard image, 1 armed, 2 disarmed, 3 disabled.
            base.StateImageKeys = new[] { "_4230_Partition", "_4230_Partition_Armed", "_4230_Partition_Disarmed", "_4230_Partition_Disabled" };
            base.StateImageDescriptionKeys = new[]
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    "Galaxy_ARMED_STATE_ARMED",
                    "Galaxy_ARMED_STATE_DISARM",
                    "Galaxy_PARTITION_DISABLED"
                };
        }

        /// <summary>
        /// The enum starts at 1 so that 0 stays free for the standard image: ARMED_STATE_ARMED is
        /// 1, ARMED_STATE_DISARM 2 and PARTITION_DISABLED 3.
        /// </summary>
        private enum key : int
        {
            ARMED_STATE_ARMED = 1,
            ARMED_STATE_DISARM,
            PARTITION_DISABLED
        }

        /// <summary>
        /// This method will load a custom image into the CurrentImage variable.
        /// </summary>
        public override void LoadCustomImage()
        {
            // Section to load an image based on some of the properties of the dataobject.
            if (_dataObject != null)
            {
                GalaxyPartitionLite galaxyPartitionLite = (_dataObject as CoreDSO).GetLiteDsoFromCoreDso() as GalaxyPartitionLite;

                if (galaxyPartitionLite != null)
                {
                    // Disabled wins over armed state, so a disabled partition that is armed still
                    // gets key 3. An armed state other than Armed or Disarmed, or a null lite
                    // object, leaves _currentKey at its previous value.
                    if (galaxyPartitionLite.Enabled == false)
                    {
                        _currentKey = (int)key.PARTITION_DISABLED;
                    }
                    else if (galaxyPartitionLite.ArmedState == GalaxyModeStatusLiteEnum.Armed)
                    {
                        _currentKey = (int)key.ARMED_STATE_ARMED;
                    }
                    else if (galaxyPartitionLite.ArmedState == GalaxyModeStatusLiteEnum.Disarmed)
                    {
                        _currentKey = (int)key.ARMED_STATE_DISARM;
                    }
                }
            }
            else
            {
                // With no data object the key falls back to 0, the standard image.
                _currentKey = 0;
            }
        }
    }

    /// <summary>
    /// Class that controls the display of the state image.
    /// </summary>
    public class GalaxyPartitionAddinClassImageSource : StateImageSourceBase
    {
        /// <summary>
        /// Same numbering as the enum in GalaxyPartitionAddinClassImage, so both classes give the
        /// same key for the same partition state.
        /// </summary>
        private enum key : int
        {
            ARMED_STATE_ARMED = 1,
            ARMED_STATE_DISARM,
            PARTITION_DISABLED
        }
        
        /// <summary>
        /// Chains to the other constructor with a null data object, and LoadCustomImage then
        /// changes nothing until DataObject is set.
        /// </summary>
        public GalaxyPartitionAddinClassImageSource() : this(null) { }

        public GalaxyPartitionAddinClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new[]
                {
                    "ACVS.Enterprise.Client.Core.Objects.IconStateStandard",
                    "Galaxy_ARMED_STATE_ARMED",
                    "Galaxy_ARMED_STATE_DISARM",
                    "Galaxy_PARTITION_DISABLED"
                };
        }

        /// <summary>
        /// Ties this source to GalaxyPartitionAddinClassImage by that class's full type name.
        /// </summary>
        protected override string ClassImageTypeName
        {
            get
            {
                return typeof(GalaxyPartitionAddinClassImage).FullName;
            }
        }

        /// <summary>
        /// Builds a new array on each get, in the same order as the keys in
        /// GalaxyPartitionAddinClassImage, so enum values index it the same way.
        /// </summary>
        public override string[] StateImageKeys
        {
            get
            {
                return new[] { "_4230_Partition", "_4230_Partition_Armed", "_4230_Partition_Disarmed", "_4230_Partition_Disabled" };
            }
        }
        
        /// <summary>
        /// This method will load a custom image into the CurrentImage variable.
        /// </summary>
        public override void LoadCustomImage()
        {
            // Section to load an image based on some of the properties of the dataobject.
            if (DataObject != null)
            {
                // The using block disposes the lite object as soon as the key is chosen.
                using (GalaxyPartitionLite galaxyPartitionLite = (DataObject as CoreDSO).GetLiteDsoFromCoreDso() as GalaxyPartitionLite)
                {
                    if (galaxyPartitionLite != null)
                    {
                        if (galaxyPartitionLite.Enabled == false)
                        {
                            CurrentKey = (int)key.PARTITION_DISABLED;
                        }
                        else
                        {
                            // Only Armed and Disarmed are mapped, and any other armed state keeps
                            // the current key.
                            switch (galaxyPartitionLite.ArmedState)
                            {
                                case GalaxyModeStatusLiteEnum.Armed:
                                    CurrentKey = (int)key.ARMED_STATE_ARMED;
                                    break;
                                case GalaxyModeStatusLiteEnum.Disarmed:
                                    CurrentKey = (int)key.ARMED_STATE_DISARM;
                                    break;
                            }
                        }

                    }
                    else
                    {
                        // Unlike the other class, a data object that yields no GalaxyPartitionLite
                        // resets the key to the standard image here.
                        CurrentKey = 0;
                    }
                }
            }
        }
    }

    public class GalaxyPartitionHealthImage : StateImageBase
    {
        /// <summary>
        /// Construction of health image.
        /// </summary>
        public GalaxyPartitionHealthImage()
        {
            // Three health images, indexed from 0: Unknown 0, AtRisk 1, Normal 2, matching the
            // enum below.
            StateImageKeys = new[] { "_PartitionHealth_Unknown", "_PartitionHealth_AtRisk", "_PartitionHealth_Normal" };
            StateImageDescriptionKeys = new[] { "HealthImageState_Unknown", "HealthImageState_AtRisk", "HealthImageState_Normal" };
        }

        /// <summary>
        /// Enumerated list of the possible health states.
        /// </summary>
        private enum key : int
        {
            PartitionHealthUnknown,
            PartitionHealthAtRisk,
            PartitionHealthNormal
        }

        public override void LoadCustomImage()
        {
            // Section to load an image based on some of the properties of the dataobject.
            if (_dataObject != null)
            {
                GalaxyPartitionLite galaxyPartitionLite = (_dataObject as CoreDSO).GetLiteDsoFromCoreDso() as GalaxyPartitionLite;

                if (galaxyPartitionLite != null)
                {
                    // Warning and Error both give AtRisk (1), Normal gives 2 and Unknown gives 0.
                    // Any other status leaves _currentKey unchanged.
                    switch (galaxyPartitionLite.HealthStatus)
                    {
                        case HealthStates.Unknown:
                            _currentKey = (int)key.PartitionHealthUnknown;
                            break;

                        case HealthStates.Normal:
                            _currentKey = (int)key.PartitionHealthNormal;
                            break;

                        case HealthStates.Warning:
                        case HealthStates.Error:
                            _currentKey = (int)key.PartitionHealthAtRisk;
                            break;
                    }
                }
            }
            else
            {
                // Here 0 is the Unknown health image, so a missing data object shows unknown
                // health.
                _currentKey = 0;
            }
        }
    }
}
