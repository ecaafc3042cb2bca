namespace BRAVEBEX.Enterprise.Elevator.TK.KioskAddin
{
    using System;

    using TORLEVO.Enterprise.Client.Core.Objects;
    using JALBERIO.Unified.Client.Core.Misc;
    using JALBERIO.Unified.Client.Core.MiscControls;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using BRAVEBEX.Enterprise.Elevator.TK.LiteObjects;

    public class ClassImageSource : StateImageSourceBase
    {
        #region Class Members

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassImageSource"/> class.
        /// </summary>
        public ClassImageSource()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClassImageSource"/> class.
        /// </summary>
        /// <param name="dataObject">
        /// The data object.
        /// </param>
        public ClassImageSource(CoreDSO dataObject)
            : base(dataObject)
        {
            // Description order must line up with StateImageKeys: index 0 standard, then Online,
            // Offline, Unknown.
            StateImageDescriptionKeys = new[] {
                "ACVS.Enterprise.Client.Core.Objects.IconStateStandard", 
                CommunicationStateEnum.Online.ToString(), 
                CommunicationStateEnum.Offline.ToString(),
                CommunicationStateEnum.Unknown.ToString() 
            };
        }
        /// <summary>
        /// Values index StateImageKeys; they must stay in step with the same enum in ClassImage.
        /// </summary>
        private enum key
        {
            ONLINE_STATUS_ONLINE = 1,
            ONLINE_STATUS_OFFLINE = 2,
            ONLINE_STATUS_UNKNOWN = 3
        }
        #endregion

        /// <summary>
        /// Gets the class image type name.
        /// </summary>
        /// <value>The class image type name.</value>
        protected override string ClassImageTypeName
        {
            get
            {
                // Links this source to ClassImage so both resolve the same image set.
                return typeof(ClassImage).FullName;
            }
        }

        #region ImageSourceImpl implementation


        /// <summary>
        /// Gets array of image key that are associated with a given class
        /// and can be retrieved by GetStateImageSource.
        /// </summary>
        /// <returns>Array of image keys.</returns>
        public override string[] StateImageKeys
        {
            get
            {
                // A new array is returned on each call, so callers cannot change the shared key
                // list.
                return new[] { 
                    "4610-ElevatorKiosk", 
                    "4610-ElevatorKiosk-Online", 
                    "4610-ElevatorKiosk-Offline", 
                    "4610-ElevatorKiosk-Unknown" 
                };
            }
        }


        /// <summary>
        /// Load Custom Image based on BelreRenESKiosk.CommunicationStatus
        /// </summary>
        public override void LoadCustomImage()
        {
            if (DataObject != null)
            {
                // Cast the CoreDso to LiteBase using GUI
                BelreRenESKioskLite liteObject = GuiStaticLibrary.GetLiteDsoFromCoreDso(DataObject) as BelreRenESKioskLite;

                if (liteObject != null)
                {
                    // Get the current channelState
                    if (liteObject.CommunicationStatus == CommunicationStateEnum.Online)
                    {
                        CurrentKey = (int)key.ONLINE_STATUS_ONLINE;
                    }
                    else if (liteObject.CommunicationStatus == CommunicationStateEnum.Offline)
                    {
                        CurrentKey = (int)key.ONLINE_STATUS_OFFLINE;
                    }
                    else if (liteObject.CommunicationStatus == CommunicationStateEnum.Unknown)
                    {
                        // An unhandled status leaves CurrentKey as it was, and a null DataObject
                        // leaves it untouched.
                        CurrentKey = (int)key.ONLINE_STATUS_UNKNOWN;
                    }
                }
                else
                {
                    // A data object that does not convert to a kiosk shows the standard image at
                    // index 0.
                    CurrentKey = 0;
                }
            }
        }

        #endregion
    }
}
