/*
 * Provides a checkbox grid column whose cell template getter returns a new
 * DataGridViewCheckBoxTextCell on every read.
 */
namespace BRAVEBEX.Enterprise.Client.Veldadex {
  internal class DataGridViewCheckBoxTextColumn : System.Windows.Forms.DataGridViewCheckBoxColumn {
    public override System.Windows.Forms.DataGridViewCell CellTemplate {
      get => new DataGridViewCheckBoxTextCell();
    }
  }
}
