using LanneDex.CrossFire.Client.Actions;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.CrossFire.Common.Interfaces;
using System;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;


namespace BRAVEBEX.Enterprise.Client.OTIS
{
    /// <summary>
    /// This creates the Action button and class for Secure Lading
    /// </summary>
    public class SecureInput : ManualActionExecutor

    {
        /// <summary>
        /// Static, so one flag is shared by every SecureInput instance. It starts false and only
        /// ever changes to true, once any instance has been asked whether to show on the context
        /// menu.
        /// </summary>
        private static bool show = false;
        /// <summary>
        /// Constructor to create the button name
        /// </summary>
        public SecureInput() : base("Secure Landing", null, new OTISEsSecureCommand(), true)
        {
        }

        /// <summary>
        /// Function to return the flag set once the button was shown on the context menu
        /// </summary>
        /// <returns></returns>
        public static bool ShowFlag()
        {
            // Returns false until ShowOnContextMenu has been read at least once in this process,
            // and true from then on.
            return show;
        }

        /// <summary>
        /// Always show the button on context menu and set the flag
        /// </summary>
        public override bool ShowOnContextMenu
        {

            // Reading this property is what sets the shared flag, so ShowFlag depends on the
            // context menu having queried it.
            get
            {
                show = true;
                return show;
            }
        }

        /// <summary>
        /// Defers entirely to the base check. The menu entry is always shown, so whether the
        /// command can run is decided here.
        /// </summary>
        protected override bool CanExecute() => base.CanExecute();

        /// <summary>
        /// It execute the Action Class
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override object Execute(EventArgs args)
        {
            // Runs the OTISEsSecureCommand passed to the base constructor, with no extra handling.
            return base.Execute(args);
        }
    }
}
