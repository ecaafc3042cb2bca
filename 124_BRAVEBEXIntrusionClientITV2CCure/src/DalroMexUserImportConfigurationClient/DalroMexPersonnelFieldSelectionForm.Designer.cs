namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    public partial class DalroMexPersonnelFieldSelectionForm : System.Windows.Forms.Form
    {
        #region Fields
        /// <summary>
        /// IContainer for desginer
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Holds List Of Personnel Fields From CrossFire Database
        /// </summary>
        private System.Windows.Forms.DataGridView dgvPersonnelFields;

        /// <summary>
        /// HelpProvider For this form
        /// </summary>
        private System.Windows.Forms.HelpProvider helpProvider1;

        /// <summary>
        /// Button Used To OK The Selection
        /// </summary>
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Button Used To Cancel The Selection
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Holds Database Name
        /// </summary>
        public string dbFieldName = string.Empty;

        /// <summary>
        /// Displays Full Name
        /// </summary>
        public string displayName = string.Empty;
        #endregion
    }
}
