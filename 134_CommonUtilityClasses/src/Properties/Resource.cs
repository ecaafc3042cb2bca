namespace Integrations.Helpers.Properties
{
    /// <summary>
    /// Texts the keypad shows to the operator.
    /// </summary>
    internal static class Resource
    {
        internal static string OperatorLinkNotAvailable
        {
            get { return "The logged-in operator is not linked to a personnel record with a PIN for this panel. The virtual keypad cannot be opened."; }
        }
    }
}
