using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using System;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;

namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>
    /// This creates the Action buttona nand Class for UnSecure Landing
    /// </summary>
    public class UnSecureInput : ManualActionExecutor
    {
        /// <summary>
        /// Separate from the flag in SecureInput. Each class only records whether its own menu
        /// entry has been queried.
        /// </summary>
        private static bool show = false;

        /// <summary>
        /// Constructor to create the button name
        /// </summary>
        public UnSecureInput() : base("Un-Secure Landing", null, new OTISEsUnSecureCommand(), true)
        {
        }

        /// <summary>
        /// Function to return the flag set once the button was shown on the context menu
        /// </summary>
        /// <returns></returns>
        public static bool ShowFlag()
        {
            // Stays false until ShowOnContextMenu on any UnSecureInput has been read, and then
            // remains true.
            return show;
        }

        /// <summary>
        /// This is to always show the Button on Context menu and set the flag
        /// </summary>
        public override bool ShowOnContextMenu
        {
            get
            {
                // The getter has a side effect: every read sets the shared flag before returning
                // true.
                show = true;
                return show;
            }
        }

        /// <summary>
        /// Left to the base logic, since visibility on the menu is unconditional.
        /// </summary>
        protected override bool CanExecute() => base.CanExecute();

        /// <summary>
        /// It execute the Action Class
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override object Execute(EventArgs args)
        {
            return base.Execute(args);
        }
    }
}
