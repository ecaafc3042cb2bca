using System;
using System.Collections.Generic;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using System.Drawing;
using LanneDex.CrossFire.Client.Core;
using LanneDex.CrossFire.Common.Objects;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    /// <summary>
    /// Floors open in their editor by default and use the landing icon for both the tree icon and
    /// the larger image.
    /// </summary>
    [ClientComponent(typeof(BRAVEBEX.Enterprise.Objects.BelriBex.VeldadexCCUREFloor), DefaultVerb = "LanneDex.CrossFire.Client.ClientComponentsFramework.EditExecutor", IconResourceName = "LandingIcon", ImageResourceName = "LandingIcon")]
    public class VeldadexFloorClientComponent : PlatformClientComponent
    {
        [ClientComponentEditUIAttribute]
        public System.Windows.Forms.Control ClientComponentEditUI
        {
            // A new editor control is built on every read.
            get { return new VeldadexFloorEditor(); }
        }

        public override void RegisterExecutors()
        {
            // The base commands must exist before they can be removed or added to below.
            base.RegisterExecutors();

            // Remove view executors
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.PopupViewExecutor");
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.ViewCurrentTabExecutor");

            // Floors also lose creation from a template, which elevators keep.
            this.Executors.Remove("LanneDex.CrossFire.Client.ClientComponentsFramework.NewFromTemplateExecutor");

            // Remove export executor, we won't have implementation for VeldadexESObject
            if (this.Executors.Contains(ExportSelectionExecutor.MenuID))
            {
                // Removal is guarded so that a base set without export is left untouched.
                this.Executors.Remove(ExportSelectionExecutor.MenuID);
            }

            // Secure and unsecure commands are keyed by their full type name; adding either one a
            // second time under the same key would throw.
            this.Executors.Add(typeof(SecureInput).FullName, new SecureInput());
            this.Executors.Add(typeof(UnSecureInput).FullName, new UnSecureInput());

            // put back maintenance on/off executors
            Executors.Add(typeof(MaintenanceModeOnExecutor).FullName, new MaintenanceModeOnExecutor());
            // These are added after the base call so they are present even if the base left them
            // out.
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
                // Check if we have just one (1) selected floor. According to the current interface design,
                // we always do since monitor state is a per-device operation but let's check nevertheless.
                if (this.DataObjects.Count == 1)
                {
                    // Get the type instance that corresponds to the currently selected client component.
                    VeldadexCCUREFloor VeldadexCCUREFloorObject = this.DataObjects[0] as VeldadexCCUREFloor;
                    // Only a single selected floor replaces the incoming state value with its own
                    // monitor state; any other selection keeps the caller's value.
                    if (VeldadexCCUREFloorObject != null)
                    {
                        // Product type is one of the enumerated custom items, set the current state
                        // to the one that matches the item.
                        stateEnumValue = (int)VeldadexCCUREFloorObject.MonitorState;
                    }
                }

                // Now for either normal machine state or current floor state, get the correct image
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
                // Enum casts never throw, so unmatched values fall through to return null rather
                // than reaching the catch.
                try
                {
                    // Match enumerated values of the floor states.
                    FloorStatus floorStatus = (FloorStatus)stateEnumValue;
                    // Unlike the elevator, floors have no second pass against common image states,
                    // so a common state value gets a floor image only if it equals one of these
                    // floor states.
                    if (floorStatus == FloorStatus.Normal)
                    {
                        return Enterprise.Client.Veldadex.Properties.Resources.FloorNormal;
                    }
                    if (floorStatus == FloorStatus.Secure)
                    {
                        return Enterprise.Client.Veldadex.Properties.Resources.FloorSecure;
                    }

                    if (floorStatus == FloorStatus.Unsecure)
                    {
                        return Enterprise.Client.Veldadex.Properties.Resources.FloorUnsecure;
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
