/*
 * Lists two virtual-zone actions, Activate and Deactivate, implicitly numbered 0 and 1.
 */
namespace IntrusionLiteObjects
{
    #region system input


    public enum ITV2VirtualZoneActions
    {
        Activate,
        Deactivate
    }

    #endregion
}
