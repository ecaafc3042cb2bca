// Written for the build: DataGridViewCheckBoxTextColumn and the landing-matrix editors name this cell,
// declared nowhere in the tree. A check-box cell (its floor is carried in ToolTipText by the editors).
namespace BRAVEBEX.Enterprise.Client.Veldadex {
  internal class DataGridViewCheckBoxTextCell : System.Windows.Forms.DataGridViewCheckBoxCell {
  }
}
