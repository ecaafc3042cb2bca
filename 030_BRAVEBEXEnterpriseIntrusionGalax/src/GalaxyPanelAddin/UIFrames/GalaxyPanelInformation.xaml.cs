/*
 * Code-behind for the panel information frame. Its constructor only calls InitializeComponent to
 * build the XAML-declared content, and there are no other members.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin.UIFrames
{
    /// <summary>
    /// Interaction logic for GalaxyPanelInformation.xaml
    /// </summary>
    public partial class GalaxyPanelInformation : UserControlBase
    {
        public GalaxyPanelInformation()
        {
            InitializeComponent();
        }
    }
}
