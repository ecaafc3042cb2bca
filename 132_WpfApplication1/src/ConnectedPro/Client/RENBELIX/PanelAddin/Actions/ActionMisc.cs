/*
 * Supplies the image types for the keypad and the armed, disarmed, command-output and alarm
 * commands, plus a context menu built from add-in verbs. Each image type sets a fixed state image
 * key and the standard icon-state description key. Its paired image-source class returns the same
 * key and names that image type by its full type name. The context menu fills itself from the verb
 * list in Initialize, which stores the services and instance id. Startup later uses those stored
 * values to unload the add-in, so Initialize must run before Startup.
 */
#region using Directives

using System.Data;
using System.Windows;
using System.Text.RegularExpressions;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using System.Data.SqlTypes;


using LanneDex.CrossFire.Common.DataServiceLayer;
using JALBERIO.Unified.Client.Framework.Interfaces;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Core.MiscControls;

#endregion

namespace ConnectedPro.Client.RENBELIX.PanelAddin.Actions
{
    #region Classes

    /// <summary>
    /// Sets the keypad state image key and the standard description key; DSCKeypadClassImageSource
    /// below reports the same key, and the two must stay in step.
    /// </summary>
    public class DSCKeypadClassImage : StateImageBase
    {
        public DSCKeypadClassImage()
        {
            StateImageKeys = new string[] { "DSC_Keypad_Type" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }
    }
    /// <summary>
    /// Image source for the keypad image. Every constructor ends in the CoreDSO one, and an object
    /// that is not a CoreDSO becomes null through the `as` cast, just as with the parameterless
    /// form.
    /// </summary>
    public class DSCKeypadClassImageSource : StateImageSourceBase
    {
        public DSCKeypadClassImageSource() : this(null) { }
        public DSCKeypadClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }
        public DSCKeypadClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }

        /// <summary>
        /// Builds a new one-element array on each get, so changing a returned array does not affect
        /// later results.
        /// </summary>
        public override string[] StateImageKeys
        {
            get { return new string[] { "DSC_Keypad_Type" }; }
        }

        /// <summary>
        /// Ties this source to its image class by full type name, so renaming or moving
        /// DSCKeypadClassImage changes this string.
        /// </summary>
        protected override string ClassImageTypeName
        {
            get { return typeof(DSCKeypadClassImage).FullName; }
        }
    }

    /// <summary>
    /// Context menu whose entries come from the add-in verbs; the add-in unloads itself on Startup
    /// because only the menu is needed.
    /// </summary>
    public class DSCVictorAddinContextMenu : ContextMenu, ISystemClient
    {
        /// <summary>
        /// Set in Initialize and read by Startup to unload this instance.
        /// </summary>
        public string InstanceId { get; private set; }

        private IAppServices _appServices = null;

        public DSCVictorAddinContextMenu()
            : base()
        {

        }

        public void Initialize(IAppServices appServices, string uniqueInstance, DataSet optionalArgs)
        {
            InstanceId = uniqueInstance;
            _appServices = appServices;

            // Verb list for the "PaneAddin" context, built from the services and the optional
            // arguments.
            List<AddInVerb> verbs = GuiStaticLibrary.GetListVerbsForContextMenu(appServices, optionalArgs, "PaneAddin");

            // Starting at 0 means verbs in group 0 get no leading separator; a separator goes in
            // only when a group number rises above the last one seen. For groups 0,0,1,3 the menu
            // reads verb, verb, separator, verb, separator, verb, and a later lower group number
            // adds no separator.
            int currentGroup = 0;
            foreach (AddInVerb verb in verbs)
            {
                if (verb.GroupNumber > currentGroup)
                {
                    // New Group, put separator
                    this.Items.Add(new Separator());
                    currentGroup = verb.GroupNumber;
                }

                MenuItem mi = new MenuItem();
                mi.Header = verb.DisplayName;
                mi.Icon = verb.Icon;
                // Enablement is checked once while the menu is built and is not re-evaluated
                // afterwards.
                mi.IsEnabled = verb.CanExecute(appServices);
                mi.Click += (verb.Execute);
                mi.Tag = verb;
                // The suffix is Items.Count before this item is added, so separators count too.
                // Example: after verb, separator, the next verb gets ".2".
                AutomationProperties.SetAutomationId(mi, "ConnectedPro.Client.DSC.DSCVictorContextMenu." + verb.CoreVerbFullName + "." + Items.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));
                Items.Add(mi);
            }
        }
        public void Shutdown()
        {

        }

        /// <summary>
        /// Needs Initialize to have set _appServices and InstanceId first; otherwise _appServices
        /// is still null here.
        /// </summary>
        public void Startup()
        {
            // Unload Addin (This whole addin only needed for context menu in DIS)
            _appServices.UnloadAddIn(InstanceId);
        }
    }
    class ActionRibbonBars
    {
    }

    /// <summary>
    /// The armed, disarmed, command-output and alarm image types below all use the same salvo image
    /// key and differ only in the image type their sources name.
    /// </summary>
    public class DSCArmedCommandClassImage : StateImageBase
    {
        public DSCArmedCommandClassImage()
        {
            StateImageKeys = new string[] { "_Salvo_Action_design" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }
    }
    /// <summary>
    /// Source for the armed command image; the constructors and key follow the same pattern as the
    /// keypad source.
    /// </summary>
    public class DSCArmedCommandClassImageSource : StateImageSourceBase
    {
        public DSCArmedCommandClassImageSource() : this(null) { }
        public DSCArmedCommandClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }

        public DSCArmedCommandClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }

        public override string[] StateImageKeys
        {
            get { return new string[] { "_Salvo_Action_design" }; }
        }

        protected override string ClassImageTypeName
        {
            get { return typeof(DSCArmedCommandClassImage).FullName; }
        }
    }

    public class DSCDisarmedCommandClassImage : StateImageBase
    {
        public DSCDisarmedCommandClassImage()
        {
            StateImageKeys = new string[] { "_Salvo_Action_design" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }
    }
    /// <summary>
    /// Source for the disarmed command image; its ClassImageTypeName points at
    /// DSCDisarmedCommandClassImage.
    /// </summary>
    public class DSCDisarmedCommandClassImageSource : StateImageSourceBase
    {
        public DSCDisarmedCommandClassImageSource() : this(null) { }
        public DSCDisarmedCommandClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }

        public DSCDisarmedCommandClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }

        public override string[] StateImageKeys
        {
            get { return new string[] { "_Salvo_Action_design" }; }
        }

        protected override string ClassImageTypeName
        {
            get { return typeof(DSCDisarmedCommandClassImage).FullName; }
        }
    }

    public class DSCCommandOutputCommandClassImage : StateImageBase
    {
        public DSCCommandOutputCommandClassImage()
        {
            StateImageKeys = new string[] { "_Salvo_Action_design" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }
    }
    /// <summary>
    /// Source for the command-output image, paired by type name with
    /// DSCCommandOutputCommandClassImage.
    /// </summary>
    public class DSCCommandOutputCommandClassImageSource : StateImageSourceBase
    {
        public DSCCommandOutputCommandClassImageSource() : this(null) { }
        public DSCCommandOutputCommandClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }

        public DSCCommandOutputCommandClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }

        public override string[] StateImageKeys
        {
            get { return new string[] { "_Salvo_Action_design" }; }
        }

        protected override string ClassImageTypeName
        {
            get { return typeof(DSCCommandOutputCommandClassImage).FullName; }
        }
    }

    public class DSCFAPAlarmCommandClassImage : StateImageBase
    {
        public DSCFAPAlarmCommandClassImage()
        {
            StateImageKeys = new string[] { "_Salvo_Action_design" };
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }
    }
    /// <summary>
    /// Source for the alarm command image, paired by type name with DSCFAPAlarmCommandClassImage.
    /// </summary>
    public class DSCFAPAlarmCommandClassImageSource : StateImageSourceBase
    {
        public DSCFAPAlarmCommandClassImageSource() : this(null) { }
        public DSCFAPAlarmCommandClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }

        public DSCFAPAlarmCommandClassImageSource(CoreDSO dataObject) : base(dataObject)
        {
            StateImageDescriptionKeys = new string[] { "ACVS.Enterprise.Client.Core.Objects.IconStateStandard" };
        }

        public override string[] StateImageKeys
        {
            get { return new string[] { "_Salvo_Action_design" }; }
        }

        protected override string ClassImageTypeName
        {
            get { return typeof(DSCFAPAlarmCommandClassImage).FullName; }
        }
    }
    #endregion
}
