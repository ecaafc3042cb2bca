#region


#endregion

namespace BRAVEBEX.Elevator.ServerComponent.Veldadex
{
    /// <summary>
    ///   Unbound method for retry scheduler.
    /// </summary>
    public delegate void SharedRetryMessageCallBack(CommandStructure objecTimerMessage);
}
