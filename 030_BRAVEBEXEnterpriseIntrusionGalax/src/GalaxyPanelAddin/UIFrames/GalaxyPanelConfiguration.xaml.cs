/*
 * Code-behind for the panel configuration frame. Its constructor only calls InitializeComponent to
 * create the content declared in the matching XAML, and the class adds no other members of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using JALBERIO.Unified.Client.Framework.AddIn;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.AddIns.GalaxyPanelAddin.UIFrames
{
    /// <summary>
    /// Interaction logic for GalaxyPanelConfiguration.xaml
    /// </summary>
    public partial class GalaxyPanelConfiguration : UserControlBase
    {
        #region Constructor
        public GalaxyPanelConfiguration()
        {

            InitializeComponent();
        }
        #endregion Constructor
    }
}
