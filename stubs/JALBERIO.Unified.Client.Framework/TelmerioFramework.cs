// Stand-in for JALBERIO unified client framework members first needed by the Telmerio user-type add-in
// (034): the add-in resource loader (string and image look-ups, as ManagedResources answers them) and
// the kinds of client an add-in addresses (ClientType).
using System.Windows.Controls;

namespace JALBERIO.Unified.Client.Framework
{
    /// <summary>The client's resource loader: localized strings and images by key.</summary>
    public class ResourceLoader
    {
        private static readonly ResourceLoader instance = new ResourceLoader();
        public static ResourceLoader Instance { get { return instance; } }

        public string FindResourceString(string key) { return ManagedResources.FindResourceString(key); }
        public Image FindResourceImage(string key) { return ManagedResources.FindResourceImage(key); }
        public Image FindResourceImage(string key, double size) { return ManagedResources.FindResourceImage(key, size); }
    }

    /// <summary>The kinds of client an add-in call is addressed to.</summary>
    public enum ClientType
    {
        Host,
    }
}
