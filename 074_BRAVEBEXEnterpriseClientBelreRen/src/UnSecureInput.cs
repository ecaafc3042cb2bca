/*
 * Wraps a new un-secure command in a manual executor labelled "Un-Secure Landing", and sets a
 * static flag, read through ShowFlag, once any instance is asked about the context menu.
 */
using System;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using BRAVEBEX.Enterprise.Common.IxteRex;

namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    public class UnSecureInput : ManualActionExecutor 
    {
        /// <summary>
        /// Shared by all instances; only the ShowOnContextMenu getter sets it, and nothing here
        /// resets it.
        /// </summary>
        private static bool show = false;
        public UnSecureInput() : base("Un-Secure Landing", null, new BelreRenESUnSecureCommand(), true)
        {            
        }

        public static bool ShowFlag()
        {
            return show;
        }

        public override bool ShowOnContextMenu
        {
            get
            {
                show = true;
                return show;
            }            
        }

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
