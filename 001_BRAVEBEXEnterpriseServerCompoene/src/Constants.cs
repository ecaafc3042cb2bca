/*
 * Declares a constant root element name and a result record holding a panel name, success and
 * error flags, error text and an ErorrType.
 */
namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport
{
    public class Constants
    {
        public const string RootElement = "Panels";
    }

    public class TaskResult
    {
        public string PanelName { get; set; }
        public bool IsSucceeded { get; set; }

        public bool IsErrored { get; set; }
        public string ErrorInfo { get; set; }
        public ErorrType ErrorType { get; set; }
    }
}
