/*
 * Holds string language codes; English, as "en", is the only one defined.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.ServerComponentHelpers
{
    public class LanguageID
    {
        public const string English = "en";
    }
}
