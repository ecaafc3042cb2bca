namespace BRAVEBEX.Intrusion.Common.Interfaces
{
    /// <summary>
    /// Defines interface for output related actions
    /// </summary>
    public interface IVkOutputActionHandler
    {
        /// <summary>
        /// Does activate or Deactivate of output based on specified output type
        /// </summary>
        /// <param name="outputType">Type of the output</param>
        /// <param name="mode">Output mode</param>
        void ActivateDeactivateOuput(int outputType, ActivateDeactivate mode);

    }
}
