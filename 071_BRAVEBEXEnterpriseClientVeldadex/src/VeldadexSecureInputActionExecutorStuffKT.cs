/*
 * Defines two context-menu executors that each hand a fixed command to ManualActionExecutor under
 * a display label: VeldadexEsSecureCommand for SecureInput and VeldadexEsUnSecureCommand for
 * UnSecureInput. CanExecute and Execute defer entirely to the base class. Each class keeps its own
 * static show flag, which starts false and turns true the first time ShowOnContextMenu is read.
 * ShowFlag reports false until some caller has read that property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Interfaces;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using System.Drawing.Design;
using LanneDex.CrossFire.Client.Actions;
using BRAVEBEX.Enterprise.Objects.BelriBex;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    public class SecureInput : ManualActionExecutor
    {

        /// <summary>
        /// Shared by every SecureInput instance, separate from UnSecureInput's flag, and never set
        /// back to false.
        /// </summary>
        static private bool show;
        /// <summary>
        /// Runs VeldadexEsSecureCommand when chosen from the context menu, with no icon.
        /// </summary>
        public SecureInput() : base("Secure Landing", (Icon)null, new VeldadexEsSecureCommand(), true)
        {
        }

        public static bool ShowFlag()
        { return show; }

        /// <summary>
        /// Reading this sets show as a side effect, so it always answers true.
        /// </summary>
        public override bool ShowOnContextMenu { get { show = true; return show; } }
        protected override bool CanExecute()
        {
            return base.CanExecute();
        }
        public override object Execute(EventArgs args)
        {
            return base.Execute(args);
        }
    }

    public class UnSecureInput : ManualActionExecutor
    {
        static private bool show;
        /// <summary>
        /// Runs VeldadexEsUnSecureCommand when chosen from the context menu, with no icon.
        /// </summary>
        public UnSecureInput() : base("Un-Secure Landing", (Icon)null, new VeldadexEsUnSecureCommand(), true)
        { }

        public static bool ShowFlag()
        { return show; }

        public override bool ShowOnContextMenu { get { show = true; return show; } }
        protected override bool CanExecute()
        {
            return base.CanExecute();

        }
        public override object Execute(EventArgs args)
        {

            return base.Execute(args);

        }
    }
}
