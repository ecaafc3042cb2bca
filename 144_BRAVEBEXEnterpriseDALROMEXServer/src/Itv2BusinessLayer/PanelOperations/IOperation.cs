/*
 * Declares the kinds of configuration write and a panel operation contract whose only member,
 * Send, takes no arguments and returns nothing.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.PanelOperations
{
    internal enum ConfigurationWriteType
    {
        /// <summary>
        /// None is implicitly zero, so an unset field of this type reads as None.
        /// </summary>
        None,
        ZoneAssignment,
        ZoneDefinition,
        ZoneAttribute,
        SystemTimer,
        LateToOpen,
        UserCodeAttribute,
        ZoneLabel,
        OutputType, 
        OutputAttribute,
        OutputLabel,
        OutputZoneFollower
    }

    internal interface IOperation
    {
        void Send();
    }
}
