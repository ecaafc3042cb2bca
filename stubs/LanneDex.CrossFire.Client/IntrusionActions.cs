// Stand-in for the LanneDex CrossFire client's broadcast executors (LanneDex.CrossFire.Client.Core) as the
// intrusion client components (124 ITV2, 047 Galaxy) implement them: context-menu commands with their own
// text, icon and visibility for the selection.
using System;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;

namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>Args of IBroadcastExecutor.ExecuteInvoked.</summary>
    public class BroadcastExecutorEventArgs : EventArgs
    {
        public object Result { get; set; }
    }

    /// <summary>A context-menu executor: its text, icon and whether the menu shows it for the selection.</summary>
    public interface IBroadcastExecutor : IExecutor
    {
        Icon DisplayIcon { get; }
        bool Separator { get; }
        bool ShowOnContextMenu { get; }
        event EventHandler<BroadcastExecutorEventArgs> ExecuteInvoked;
        void Execute(object sender, EventArgs args);
    }
}
