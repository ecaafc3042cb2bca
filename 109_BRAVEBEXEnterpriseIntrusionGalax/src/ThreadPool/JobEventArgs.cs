namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Server.ServerComponent.ThreadPool
{
    using System;

    /// <summary>
    /// Data associated with job events like adding or removing jobs.
    /// </summary>
    public class JobEventArgs : EventArgs
    {
        /// <summary>
        /// Device controller working for current job
        /// </summary>
        private GalaxyPanelController worker;
        /// <summary>
        /// Indicates whether the process of jobs can be controlled or not
        /// </summary>
        private readonly bool _holdProcess;

        /// <summary>
        /// Initializes a new instance of the JobEventArgs class.
        /// </summary>
        /// <param name="w">Device controller working for current job</param>
        public JobEventArgs(GalaxyPanelController w)
        {
            // This constructor leaves HoldProcessing false.
            this.worker = w;
        }

        /// <summary>
        /// Initializes a new instance of the JobEventArgs class.
        /// </summary>
        /// <param name="w">Device controller working for current job</param>
        /// <param name="holdProcessing">Indicates weaather the process of jobs can be controlled or not</param>
        public JobEventArgs(GalaxyPanelController w,bool holdProcessing)
        {
            this.worker = w;
            this._holdProcess = holdProcessing;
        }

        /// <summary>
        /// Gets or sets device controller working for current job
        /// </summary>
        public GalaxyPanelController Worker
        {
            get { return this.worker; }
            set { this.worker = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the process of jobs can be controlled or not
        /// </summary>
        public bool HoldProcessing
        {
            get
            {
                return this._holdProcess;
            }
        }
    }
}
