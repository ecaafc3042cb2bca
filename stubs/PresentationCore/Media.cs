// Run-time stand-in for WPF's PresentationCore (System.Windows.Media): the types the ITV2 objects name.
using System.Reflection;

[assembly: AssemblyVersion("4.0.0.0")]

namespace System.Windows.Media
{
    /// <summary>An image shown by a client.</summary>
    public abstract class ImageSource { }

    /// <summary>A colour.</summary>
    public struct Color
    {
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
    }

    /// <summary>Named colours.</summary>
    public static class Colors
    {
        public static Color ForestGreen { get { return Color.FromArgb(255, 34, 139, 34); } }
        public static Color Green { get { return Color.FromArgb(255, 0, 128, 0); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
    }

    /// <summary>A brush of one colour.</summary>
    public class SolidColorBrush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>An image loaded from a URI (not loaded here).</summary>
    public class BitmapImage : ImageSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
    }
}
