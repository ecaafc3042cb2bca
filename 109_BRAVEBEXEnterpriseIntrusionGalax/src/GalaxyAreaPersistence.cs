namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System.Collections.Concurrent;

    using ObjectModel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;

    /// <summary>
    /// GalaxyAreaPersistence class.
    /// </summary>
    public class GalaxyAreaPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GalaxyAreaPersistence"/> class.
        /// </summary>
        public GalaxyAreaPersistence()
        {
            // Keyed by area number; a concurrent dictionary so status reports and readers on other
            // threads can update and read it without an outer lock.
            this.AreaStatusCache = new ConcurrentDictionary<int, ObjectModel.GalaxyModeStatus>();
        }

        /// <summary>
        /// Gets or sets the AreaStatusCache.
        /// </summary>
        public ConcurrentDictionary<int, ObjectModel.GalaxyModeStatus> AreaStatusCache { get; set; }
    }
}
