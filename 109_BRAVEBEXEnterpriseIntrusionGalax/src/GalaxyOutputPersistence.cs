namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent
{
    using System.Collections.Concurrent;

    using ObjectModel = BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
    using BRAVEBEX.Enterprise.Common.IntrusionObjects;

    /// <summary>
    /// GalaxyOutputPersistence class.
    /// </summary>
    public class GalaxyOutputPersistence
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GalaxyOutputPersistence"/> class.
        /// </summary>
        public GalaxyOutputPersistence()
        {
            // Keyed by output number; the value is the last known on/off state, read when a new
            // output record is created and written by each status report.
            this.OutputStatusCache = new ConcurrentDictionary<int, OutputActiveStatusEnum>();
        }

        /// <summary>
        /// Gets or sets the OutputStatusCache.
        /// </summary>
        public ConcurrentDictionary<int, OutputActiveStatusEnum> OutputStatusCache { get; set; }
    }
}
