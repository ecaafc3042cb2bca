using System;
using System.Collections.Generic;
using System.Drawing;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Elevator objects open in their editor by default and use the elevator icon for both the tree
    /// icon and the larger image.
    /// </summary>
    [ClientComponent(typeof(BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREES), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "ElevatorIcon", ImageResourceName = "ElevatorIcon")]
    public class VeldadexESClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUIAttribute]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            // A new editor control is built on every read, so callers must not expect the same
            // instance twice.
            get { return new VeldadexESEditor(); }
        }

        public override void RegisterExecutors()
        {
            // The base registers the default command set first; the removals and additions below
            // only work on what it has already put in place.
            base.RegisterExecutors();

            // Remove view executors
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // Remove export executor, we won't have implementation for VeldadexESObject
            if (this.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                // Export is removed only when the base registered it, so the call never depends on
                // the key being present.
                this.Executors.Remove(ExportSelectionExecutor.MenuID);
            }

            // put back maintenance on/off executors
            Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            // Added after the base call, so these entries exist whatever the base registered; if
            // the base had already added either key, Add would throw.
            Executors.Add(typeof(MaintenanceModeOffExecutor).FullName, new MaintenanceModeOffExecutor());
        }

        /// <summary>
        /// Finds the appropriate image corresponding to a given enum value for MonitorState field. Defauts
        /// parameter controls which set of images to match against. If defauls is true then the image is
        /// looked up in the default states list otherwise in the custom state list.
        /// </summary>
        /// <param name="stateEnumValue"></param>
        /// <param name="defaults"></param>
        /// <returns></returns>
        public override Image StateImage(int stateEnumValue, bool defaults)
        {
            // Initialize the custom image first (return value).
            Image image = null;
            
            // Are we looking for custom images?
            if (!defaults)
            {
                // Check if we have just one (1) selected elevator. According to the current interface design,
                // we always do since monitor state is a per-device operation but let's check nevertheless.
                if (this.DataObjects.Count == 1)
                {
                    // Get the type instance that corresponds to the currently selected client component.
                    VeldadexCCUREES VeldadexCCUREESObject = this.DataObjects[0] as VeldadexCCUREES;
                    // When the selection is empty, holds several objects or is not an elevator,
                    // the caller's state value is used unchanged.
                    if (VeldadexCCUREESObject != null)
                    {
                        // Product type is one of the enumerated custom items, set the current state
                        // to the one that matches the item.
                        stateEnumValue = (int)VeldadexCCUREESObject.MonitorState;
                    }
                }

                // Now for either normal machine state or current elevator state, get the correct image
                // for the value of stateEnumValue that we've set above. Check if the images come from the
                // machine states list or the current state list by calling base class method.
                image = base.StateImage(stateEnumValue, defaults);
                if (image != null)
                {
                    // Match has been found, return matched value.
                    return image;
                }
            }

            // Last chane here. If no match was found, get generic images. Remember that this method will be
            // called either to return the overlay image or the state image. In that case, we will not be able
            // to determine the type of the image either. Just do a best-effort match for either one.
            if (image == null || defaults)
            {
                // Casting an int to an enum never throws, so the catch does not filter values;
                // values outside the enum simply match no branch and fall through.
                try
                {
                    // Match enumerated values of both custom and default device states.
                    VeldadexESMonitorState monitorState = (VeldadexESMonitorState)stateEnumValue;
                    // This runs both when the base found no custom image and when defaults is
                    // true, so the same value is matched against elevator states first.
                    if (monitorState == VeldadexESMonitorState.Online)
                    {
                        // Elevator is online, map to custom online image.
                        return Enterprise.Client.Veldadex.Properties.Resources.ElevatorOnline;
                    }
                    if (monitorState == VeldadexESMonitorState.Offline)
                    {
                        // Elevator is offline, map to custom offline image.
                        return Enterprise.Client.Veldadex.Properties.Resources.ElevatorOffline;
                    }

                    if (monitorState == VeldadexESMonitorState.Unknown)
                    {
                        return Enterprise.Client.Veldadex.Properties.Resources.ElevatorUnknown;
                    }
                }
                // We needed to do it this way, matching both default and custom values of MonitorState
                // member field of VeldadexCCUREES type. It doesn't matter which type of CommonImageState
                // we will try to match next since we're done with all custom elevator states already.
                catch { }

                // Do the second part - match CommonImageState enumerated values. This will only occur when
                // we're dealing with the state image, not the overlay one. If match fails, no big deal because
                // we might have found the offline/online image already. If, however, we receive no match for
                // default or custom image, we'll just fallback to base method, either returning offline or
                // online images on for both state and overlay.
                try
                {
                    // Match CommonImageState enumerated member.
                    CommonImageState commonStateImageType = (CommonImageState)stateEnumValue;
                    // The same number is checked again as a common state, so a value that matched
                    // no elevator state above can still map to an image here.
                    if (commonStateImageType == CommonImageState.Offline)
                    {
                        // Device is offline, map to custom offline image.
                        return Enterprise.Client.Veldadex.Properties.Resources.ElevatorOffline;
                    }
                    // The online common state maps to the online image.
                    if (commonStateImageType == CommonImageState.Online)
                    {
                        return Enterprise.Client.Veldadex.Properties.Resources.ElevatorOnline;
                    }
                }
                catch { }
            }

            // Either we've found match here or not, in both cases return value either points to match or null
            // which starts the call chain in client framework. In case of overlay, base class will return
            // correct image, for state it won't matter, it will use the item-specific custom images.
            return null;
        }
    }
}
