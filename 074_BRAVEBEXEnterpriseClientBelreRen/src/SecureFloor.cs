/*
 * Pairs a server-side configurable action with a client-side manual executor, both built around
 * BelreRenESSecureCommand. SecureFloor aims its command at LanlaVelFloor and names itself as the
 * configuration type. SecureInput is a context-menu command labelled "Secure Landing". It records
 * in a static flag whether its menu visibility has been queried, and ShowFlag exposes that flag to
 * other code.
 */
namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Common.IxteRex;
    using BRAVEBEX.Enterprise.Objects.LanlaVel;
    using LanneDex.CrossFire.Client.Actions;
    using LanneDex.CrossFire.Common.Actions;
    using LanneDex.CrossFire.Common.Interfaces;
    using LanneDex.CrossFire.Client.ClientComponentsFramework;
    using LanneDex.CrossFire.Client.NavigationFramework;
    using System;

    #region Server Action Part

    public class SecureFloor : SetPropertyActionBase, IActionConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the SecureFloor class.
        /// </summary>
        public SecureFloor()
        {
            // Target and configuration are stored as full type-name strings, so renaming or moving
            // LanlaVelFloor or SecureFloor changes these values.
            this.ActionObject = new BelreRenESSecureCommand
            {
                TargetType = typeof(LanlaVelFloor).FullName,
                ConfigurationType = typeof(SecureFloor).FullName,
            };
        }

        public override System.Windows.Forms.Control Editor
        {
            get
            {
                return base.Editor;
            }
        }

    }
    #endregion

    #region Client Action Part
    public class SecureInput : ManualActionExecutor
    {
        /// <summary>
        /// Initializes a new instance of the SecureInput class.
        /// </summary>
        public SecureInput() : base(
            "Secure Landing",
            null,
            new BelreRenESSecureCommand(),
            true)
        {
        }
        /// <summary>
        /// This flag is shared by every SecureInput instance. It stays false until
        /// ShowOnContextMenu is first read and then remains true, since nothing resets it.
        /// </summary>
        static bool show;

        public static bool ShowFlag()
        {
            return show;
        }

        public override bool ShowOnContextMenu
        {
            get
            {

                // Reading this property has a side effect: it sets the shared static flag, so
                // ShowFlag returns true afterwards no matter which instance is asked.
                show = true;

                return show;
            }
        }
        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns>true if this instance can execute; otherwise, false.</returns>
        protected override bool CanExecute()
        {
            return base.CanExecute();
        }


        public override object Execute(EventArgs args)
        {

            return base.Execute(args);
        }
    }
    #endregion

}
