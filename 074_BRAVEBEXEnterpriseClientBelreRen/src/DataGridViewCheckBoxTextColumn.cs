/*
 * A check-box grid column whose cells come from the framework's DataGridViewCheckBoxTextCell type.
 */
namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System.Windows.Forms;
    using DataGridViewCheckBoxTextCell = LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.DataGridViewCheckBoxTextCell;
    
    class DataGridViewCheckBoxTextColumn : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoxTextColumn()
        {
            // The grid copies this template for each new cell in the column.
            CellTemplate = new DataGridViewCheckBoxTextCell();
        }
    }
}
