/*
 * Describes, for a tree navigator, which object types may appear under each node type in the
 * hardware hierarchy, which may be created there, and how their class folders are labelled and
 * drawn. Each lookup checks the parent type against a fixed chain: no parent yields the hardware
 * folder; the hardware folder yields ES, default landing matrix and global settings; an ES yields
 * floors, clearance matrices and the two call types; a floor yields kiosks. The type tables are
 * separate copies, so a change to the hierarchy must be made in each.
 */
namespace BRAVEBEX.Enterprise.Client.BelreRen
{
    using System;
    using System.Windows.Forms;

    using BRAVEBEX.Enterprise.Objects.LanlaVel;

    using LanneDex.CrossFire.Client.NavigationFramework;
    using LanneDex.NextGen.Common.SecurityObjects;

    /// <summary>
    /// type extender for the BelreRen objects.
    /// </summary>
    public class BelreRenTreeViewExtender : CrossFireTreeExtender
    {

        /// <summary>
        /// A null node is answered with HardwareFolder alone, as the top of the chain.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node)
        {
            if (node == null)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                return new[]
                    {
                        typeof(LanlaVelES), typeof(LanlaVelDefaultLandingMatrix),
                        typeof(TKECCUREGlobalSettings)
                    };
            }

            if (node == typeof(LanlaVelES))
            {
                return new[]
                           {
                               typeof(LanlaVelFloor), typeof(LanlaVelClearanceLandingMatrix),
                               typeof(TKCCUREElevatorDirectCall), typeof(TKCCUREElevatorRegistercall)
                           };
            }

            if (node == typeof(LanlaVelFloor))
            {
                return new[] { typeof(LanlaVelKiosk) };
            }

            // Leaf and unknown types, such as LanlaVelKiosk, get null rather than an empty array,
            // so callers must check for null.
            return null;
        }

        /// <summary>
        /// The key is never read, so every node type gets the same arrays as the one-argument
        /// overload, and the two must be edited together.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, LanneDex.CrossFire.Common.Core.ObjectKey key)
        {
            if (node == null)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                return new[]
                    {
                        typeof(LanlaVelES), typeof(LanlaVelDefaultLandingMatrix),
                        typeof(TKECCUREGlobalSettings)
                    };
            }

            if (node == typeof(LanlaVelES))
            {
                return new[]
                           {
                               typeof(LanlaVelFloor), typeof(LanlaVelClearanceLandingMatrix),
                               typeof(TKCCUREElevatorDirectCall), typeof(TKCCUREElevatorRegistercall)
                           };
            }

            if (node == typeof(LanlaVelFloor))
            {
                return new[] { typeof(LanlaVelKiosk) };
            }

            return null;
        }
        /// <summary>
        /// instantiates a new <see cref="BelreRenTreeViewExtender"/> instance.
        /// </summary>
        public BelreRenTreeViewExtender()
        {
        }

        public override Type[] SupportedTypesForCreation(Type node)
        {
            if (node == null)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                // Unlike the browse tables, this leaves out TKECCUREGlobalSettings: it is listed
                // under HardwareFolder but is not offered for creation there.
                return new[] { typeof(LanlaVelES), typeof(LanlaVelDefaultLandingMatrix) };
            }

            if (node == typeof(LanlaVelES))
            {
                return new[]
                           {
                               typeof(LanlaVelFloor), typeof(LanlaVelClearanceLandingMatrix),
                               typeof(TKCCUREElevatorDirectCall), typeof(TKCCUREElevatorRegistercall)
                           };
            }

            if (node == typeof(LanlaVelFloor))
            {
                return new[] { typeof(LanlaVelKiosk) };
            }

            return null;
        }

        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            // Returns null for every node, so no type is offered for template creation.
            return null;
        }

        /// <summary>
        /// Only the two class folders with resource strings get text; any other type, including
        /// null, gets string.Empty.
        /// </summary>
        public override string DisplayTextForClassFolder(Type node)
        {
            if (node == typeof(LanlaVelDefaultLandingMatrix))
            {
                return BRAVEBEX.Enterprise.Client.BelreRen.Properties.Resources.LanlaVelDefaultLandingMatrix;
            }

            if (node == typeof(TKECCUREGlobalSettings))
            {
                return BRAVEBEX.Enterprise.Client.BelreRen.Properties.Resources.TKECCUREGlobalSettings;
            }

            return string.Empty;
        }

        public override ImageList ClassFoldersImageList
        {
            get
            {
                // A new ImageList is built on each read, holding one 32-bit image keyed by type
                // name plus "_Folder", i.e. "LanlaVelDefaultLandingMatrix_Folder"; the global
                // settings folder has no entry.
                return new ImageList()
                           {
                               ColorDepth = ColorDepth.Depth32Bit,
                               Images =
                                   {
                                       {
                                           typeof(LanlaVelDefaultLandingMatrix).Name + "_Folder",
                                           BRAVEBEX.Enterprise.Client.BelreRen.Properties.Resources.LandingMatrix
                                       }
                                   }
                           };
            }
        }
    }
}
