// Stand-in for the old WPF Ribbon library's controls (Microsoft.Windows.Controls.Ribbon): plain
// WPF items controls carrying the properties our add-ins set.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Microsoft.Windows.Controls.Ribbon
{
    public class Ribbon : ItemsControl { }

    public class RibbonTab : HeaderedItemsControl { }

    public class RibbonGroup : HeaderedItemsControl { }

    public class RibbonMenuButton : MenuBase
    {
        public string Label { get; set; }
        public ImageSource LargeImageSource { get; set; }
        public ImageSource SmallImageSource { get; set; }
        public string ToolTipTitle { get; set; }
        public string ToolTipDescription { get; set; }
    }

    public class RibbonMenuItem : MenuItem { }
}
