// Stand-in for TORLEVO.Enterprise.Client.Framework.ManagedResources: localized strings and images.
// No resource store: a string lookup gives the key back, an image lookup an empty element.
using System.Windows.Controls;
using System.Windows.Media;

namespace TORLEVO.Enterprise.Client.Framework
{
    public static class ManagedResources
    {
        public static string FindResourceString(string key) { return key; }
        /// <summary>The translated name of an enum value; no resource store, so the value's name (104).</summary>
        public static string GetTranslatedEnumValue(System.Type enumType, string valueName) { return valueName; }
        public static ImageSource FindResourceImageSource(string key, double size) { return null; }
        public static Image FindResourceImage(string key, double size) { return new Image { Width = size, Height = size }; }
    }
}
