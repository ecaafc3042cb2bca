namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System.Windows.Forms;
    using DataGridViewCheckBoxTextCell = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewCheckBoxTextCell;
    
    class DataGridViewCheckBoxTextColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoxTextColumn()
        {
            base.CellTemplate = new DataGridViewCheckBoxTextCell();
        }

        public override DataGridViewCell CellTemplate
        {
            // Returns the column's text-carrying checkbox cell used for new rows.
            get { return base.CellTemplate; }
        }
    }
}
