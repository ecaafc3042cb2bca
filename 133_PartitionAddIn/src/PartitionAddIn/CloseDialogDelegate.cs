namespace PartitionAddIn
{
    /// <summary>
    /// Delegate used for closing the dialog
    /// </summary>
    public delegate void CloseDialogDelegate();
}
