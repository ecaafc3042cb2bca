// The check-box cell DataGridViewCheckBoxTextColumn and the landing-matrix editors use (its floor is
// carried in ToolTipText by the editors).
namespace BRAVEBEX.Enterprise.Client.Veldadex {
  internal class DataGridViewCheckBoxTextCell : System.Windows.Forms.DataGridViewCheckBoxCell {
  }
}
