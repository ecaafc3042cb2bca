/*
 * Holds two-digit string codes for image file kinds: master, slave and language file.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
    public class ImageFileID
    {
        public const string Master = "01";
        public const string Slave = "02";
        // Language file
        public const string LanguageFile = "03";
    }
}
