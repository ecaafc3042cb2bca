// Stand-in for LanneDex CrossFire client members first named by the Veldadex client (071): the keys of
// the framework's default executors.
namespace LanneDex.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>The keys (executor full type names) of the framework's default executors.</summary>
    public static class DefaultExecutors
    {
        public const string Edit = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor";
        public const string BasicView = "LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor";
        public const string PopupView = "LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor";
        public const string ViewCurrentTab = "LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor";
    }
}
