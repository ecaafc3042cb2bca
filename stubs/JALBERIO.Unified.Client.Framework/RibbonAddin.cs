// Stand-in for JALBERIO.Unified.Client.Framework.Interfaces.IRibbonAddin: a ribbon part an add-in
// gives the host (its element and the command bindings the host wires up). Added for the DSC add-ins.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace JALBERIO.Unified.Client.Framework.Interfaces
{
    public interface IRibbonAddin
    {
        DependencyObject RibbonElement { get; set; }
        List<CommandBinding> bindings { get; set; }
    }
}
