// Stand-in for JALBERIO.Unified.Client.Framework.ManagedResources: an add-in assembly's localized
// strings, images and skins. The stand-in has no resource store: a string lookup gives the key
// back, a typed lookup its default, an image an empty element.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Media;

namespace JALBERIO.Unified.Client.Framework
{
    public class ManagedResources
    {
        private static CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;
        private static CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public ManagedResources(Assembly assembly)
        {
            Assembly = assembly;
        }

        public Assembly Assembly { get; private set; }

        public string this[string resourceName] { get { return resourceName; } }

        public T LocalResource<T>(string resourceName, T defaultValue) { return defaultValue; }

        public string CurrentSkin { get { return string.Empty; } }

        public ReadOnlyCollection<string> SkinNameList { get { return new List<string>().AsReadOnly(); } }

        /// <summary>Makes the named culture current (an unknown or empty name keeps the current one).</summary>
        public void LoadCulture(string cultureName)
        {
            if (string.IsNullOrEmpty(cultureName)) { return; }
            try { _uiCulture = _culture = CultureInfo.GetCultureInfo(cultureName); }
            catch (CultureNotFoundException) { }
        }

        public static CultureInfo CurrentUICulture { get { return _uiCulture; } }
        public static CultureInfo CurrentCulture { get { return _culture; } }
        public static ReadOnlyCollection<CultureInfo> CultureInfoList { get { return new List<CultureInfo> { _uiCulture }.AsReadOnly(); } }

        public static string FindResourceString(string key) { return key; }
        /// <summary>A resource by key; the stand-in gives the key back (as FindResourceString).</summary>
        public static object FindResource(string key) { return FindResourceString(key); }
        /// <summary>The translated name of an enum member; the stand-in gives the member name back.</summary>
        public static string GetTranslatedEnumValue(System.Type enumType, string valueName) { return valueName; }
        public static ImageSource FindResourceImageSource(string key) { return null; }
        public static ImageSource FindResourceImageSource(string key, double size) { return null; }
        /// <summary>An image with modifier overlays; the stand-in has no images.</summary>
        public static ImageSource CombineResourceImageSource(string key, double size, string[] modifierKeys) { return null; }
        public static Image FindResourceImage(string key, double size) { return new Image { Width = size, Height = size }; }
        public static Image FindResourceImage(string key) { return new Image(); }
    }
}
