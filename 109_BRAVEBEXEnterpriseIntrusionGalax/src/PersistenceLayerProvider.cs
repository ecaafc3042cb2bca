using Common.Logging;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System;

    using Common;
    /// <summary>
    /// Intent of this class is to provide a centralized data access layer route for access to all the other class references for a particular object.
    /// The intent is to maintaining the reference of this class, so that each time we don't have to create a new instance of this class para.
    /// </summary>
    class PersistenceLayerProvider
    {
        #region Objects
        /// <summary>
        /// Panel Object
        /// </summary>
        private readonly GalaxyPanel _panel = new GalaxyPanel();
        /// <summary>
        /// Area Object
        /// </summary>
        private readonly GalaxyArea _area = new GalaxyArea();
        /// <summary>
        /// Zone Object
        /// </summary>
        private readonly GalaxyZone _zone = new GalaxyZone();
        /// <summary>
        /// Output Object
        /// </summary>
        private readonly GalaxyOutput _output = new GalaxyOutput();
        /// <summary>
        /// Secondary Device Object
        /// </summary>
        private readonly GalaxySecondaryDevice _secondaryDevice = new GalaxySecondaryDevice();
        #endregion

        #region Properties

        /// <summary>
        /// Property to access the Panel data access object
        /// </summary>
        internal GalaxyPanel Panel
        {
            // Each accessor returns the same instance that was created when the provider was
            // built, so every caller shares one data access object per kind.
            get 
            {
                return this._panel;
            }
        }

        /// <summary>
        /// Property to access the Area data access object
        /// </summary>
        internal GalaxyArea Area
        {
            get
            {
                return this._area;
            }
        }
        
        /// <summary>
        /// Property to access the Zone data access object
        /// </summary>
        internal GalaxyZone Zone
        {
            get
            {
                return this._zone;
            }
        }

        /// <summary>
        /// Property to access the Output data access object
        /// </summary>
        internal GalaxyOutput Output
        {
            get
            {
                return this._output;
            }
        }

        /// <summary>
        /// Property to access the Secondary Device data access object
        /// </summary>
        internal GalaxySecondaryDevice SecondaryDevice
        {
            get
            {
                return this._secondaryDevice;
            }
        }
        #endregion
    }

}
