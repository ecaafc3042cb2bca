// Stand-ins for the JALBERIO client controls the Galaxy add-ins (030 039 041 050 110 122) place:
// the expandable label that heads an information/status panel (a plain WPF Expander) and the
// labeled content field (a plain ContentControl).
using System.Windows;
using System.Windows.Controls;

namespace JALBERIO.Unified.Client.Core.Misc
{
    /// <summary>A titled, collapsible panel; DisplayExpander shows or hides the expander toggle.</summary>
    public class ExpandableLabel : Expander
    {
        public static readonly DependencyProperty DisplayExpanderProperty =
            DependencyProperty.Register("DisplayExpander", typeof(bool), typeof(ExpandableLabel), new PropertyMetadata(true));

        public bool DisplayExpander
        {
            get { return (bool)GetValue(DisplayExpanderProperty); }
            set { SetValue(DisplayExpanderProperty, value); }
        }
    }

    /// <summary>A label beside its content; LabelText is the label.</summary>
    public class LabeledContent : ContentControl
    {
        public static readonly DependencyProperty LabelTextProperty =
            DependencyProperty.Register("LabelText", typeof(string), typeof(LabeledContent), new PropertyMetadata(null));

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
    }

    /// <summary>Resource keys of the client's shared styles the Galaxy panels name in XAML (properties, so the
    /// class still loads where WPF is missing).</summary>
    public static partial class GuiStaticLibrary
    {
        public static ComponentResourceKey NormalLabelContentBrush { get { return new ComponentResourceKey(typeof(GuiStaticLibrary), "NormalLabelContentBrush"); } }
        public static ComponentResourceKey NormalValueContentTextBlock { get { return new ComponentResourceKey(typeof(GuiStaticLibrary), "NormalValueContentTextBlock"); } }
        public static ComponentResourceKey ReadOnlyCheckBoxStyle { get { return new ComponentResourceKey(typeof(GuiStaticLibrary), "ReadOnlyCheckBoxStyle"); } }
    }
}
