namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System.Windows.Forms;
    using DataGridViewCheckBoxTextCell = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewCheckBoxTextCell;
    
    class DataGridViewCheckBoxTextColumn : DataGridViewCheckBoxColumn
    {
        public override DataGridViewCell CellTemplate
        {
            // Each read returns a fresh text-carrying checkbox cell for new rows.
            get { return new DataGridViewCheckBoxTextCell(); }
        }
    }
}
