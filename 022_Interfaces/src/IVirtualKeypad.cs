namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines the interface for a virtual keypad.
    /// </summary>
    public interface IVirtualKeypad
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        //UiHandlers
        /// <summary>
        /// Outputs action handler.
        /// </summary>
        IVkOutputActionHandler OutputActionHandler { get; }

        /// <summary>
        /// Outputs UI handler.
        /// </summary>
        IVkOutputUiHandler OutputUiHandler { get; }

        /// <summary>
        /// Partitions action handler.
        /// </summary>
        IVkPartitionActionHandler PartitionActionHandler { get; }

        /// <summary>
        /// Partitions UI handler.
        /// </summary>
        IVkPartitionUiHandler PartitionUiHandler { get; }

        /// <summary>
        /// Zones action handler.
        /// </summary>
        IVkZoneActionHandler ZoneActionHandler { get; }

        /// <summary>
        /// Zones UI handler.
        /// </summary>
        IVkZoneUiHandler ZoneUiHandler { get; }

        /// <summary>
        /// Troubles UI handler.
        /// </summary>
         ITroubleUiHandler TroubleUiHandler { get; }

        /// <summary>
        /// Alarms Handle.
        /// </summary>
         ITroubleUiHandler AlarmHandler { get; }

        /// <summary>
        /// Gets the PanelType.
        /// </summary>
         string PanelType { get; }




        //Methods
        /// <summary>
        /// Cleans up the VK, by unsubscribing the EventHandlers.
        /// </summary>
        void DoCleanUp();
    }
}
