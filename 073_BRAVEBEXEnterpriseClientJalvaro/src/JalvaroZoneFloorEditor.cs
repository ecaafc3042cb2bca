/*
 * Provides a WinForms user control that serves as the edit UI for the zone-floor component. Its
 * constructor only creates a component container and sets font auto-scaling. The interface
 * properties are getter-only and never assigned here, so they read null, except DataObject, which
 * callers set. The save and cancel callbacks do nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.Client.Jalvaro.Properties;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.Objects;


namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class JalvaroZoneFloorEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents
    {
        #region Private Fields
        /// <summary>
        /// Holds the container created in InitializeComponent and released in Dispose.
        /// </summary>
        private IContainer components;
        #endregion

        #region Public Constructor
        public JalvaroZoneFloorEditor()
        {
            this.InitializeComponent();            
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// These are never assigned in this class, so they read null.
        /// </summary>
        public string HelpNameSpace { get; }
        public string HelpKeyWord { get; }
        public ErrorProvider ComponentErrorProvider { get; }
        public HelpProvider ComponentHelpProvider { get; }
        public ToolTip ComponentToolTip { get; }
        /// <summary>
        /// This is the only settable property, and nothing in this class reads it back.
        /// </summary>
        public IDataServiceObject DataObject { get; set; }
        public BindingSource ComponentBindingSource { get; }
        public ClientComponentFormBehavior Behavior { get; }
        #endregion

        #region Event Handlers
        /// <summary>
        /// This and the two save handlers below are empty, so there is no validation or rollback.
        /// </summary>
        public void Canceled(object sender, EventArgs args)
        {
        }
        public void Saved(object sender, SaveObjectEventArgs args)
        {
        }
        public void Saving(object sender, SaveObjectEventArgs args)
        {
        }
        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, not on the finalizer path.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Private Methods
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
