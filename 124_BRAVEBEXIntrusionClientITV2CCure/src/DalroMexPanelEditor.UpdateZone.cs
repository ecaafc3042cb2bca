/*
 * Adds three static members to the panel editor partial class: a shared flag, an action type name
 * held as a string, and a resource manager over the assembly's embedded resource table. It also
 * adds a toolbar click handler for zone updates whose body is empty.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using Properties;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.Objects;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;

    public partial class DalroMexPanelEditor : UserControl, IClientComponentControlBuilder, IClientComponentControlEvents, ISupportedCommonTabs
    {
        /// <summary>
        /// Static, so one value is shared by every editor instance in the process rather than held
        /// per editor.
        /// </summary>
        private static bool isChangeInUserAssociation = false;
        private static string _ViewAccessCodeExecutorString = "BRAVEBEX.Intrusion.Client.ITV2CCureClient.ViewEncryptedTextAction";
        /// <summary>
        /// Created once when the class is initialized, and reads strings from the
        /// Properties.Resources table embedded in the executing assembly.
        /// </summary>
        private static readonly ResourceManager Rm = new System.Resources.ResourceManager("BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties.Resources", System.Reflection.Assembly.GetExecutingAssembly());

        private void ToolStripButtonUpdateZoneClick(object sender, EventArgs e)
        {
        }
    }
}
