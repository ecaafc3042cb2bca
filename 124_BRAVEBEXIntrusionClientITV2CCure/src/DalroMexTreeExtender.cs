/*
 * Tells a navigation tree which child node types go under each parent type, which types can be
 * created there, and which caption and image each type's class folder gets. The hierarchy is three
 * levels deep: the root holds a hardware folder, the hardware folder holds panels, and a panel
 * holds partitions, zones, outputs, virtual zones and users. The two node overloads and the
 * creation method each repeat this mapping, so a new child type must be added to all three. Folder
 * images are stored under keys built from each type's short name.
 */
namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient
{
    using LanneDex.CrossFire.Client.Core;
    using LanneDex.CrossFire.Client.NavigationFramework;
    using LanneDex.NextGen.Common.SecurityObjects;
    using System;
    using System.Windows.Forms;
    using BRAVEBEX.Enterprise.Common.IntrusionEventArgs;
    using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
    using Group = LanneDex.CrossFire.Common.Objects.Group;


    public class DalroMexTreeExtender : CrossFireTreeExtender
    {
        public override Type[] SupportedTypesForNode(Type node)
        {
            // A null type gets the hardware folder alone, which makes it the top of the chain
            // built here.
            if (null == node)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                return new[] { typeof(Itv2CCurePanel) };
            }

            // A panel yields its five child kinds. Any other type, those children included, falls
            // through to null, so they list no children of their own.
            if (node == typeof(Itv2CCurePanel))
            {
                return new[] { typeof(Itv2CCurePartition), typeof(Itv2CCureZone), typeof(Itv2CCureOutput), typeof(Itv2CCureVirtualZone), typeof(Itv2CCureUser) };
            }

            return null;
        }


        /// <summary>
        /// The key argument is never read, so the result depends only on node and matches the
        /// single-argument overload exactly.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, LanneDex.CrossFire.Common.Core.ObjectKey key)
        {
            if (null == node)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                return new[] { typeof(Itv2CCurePanel) };
            }

            if (node == typeof(Itv2CCurePanel))
            {
                return new[] { typeof(Itv2CCurePartition), typeof(Itv2CCureZone), typeof(Itv2CCureOutput), typeof(Itv2CCureVirtualZone), typeof(Itv2CCureUser) };
            }

            return null;
        }


        /// <summary>
        /// Creation uses the same mapping as the node queries, so every type listed under a node
        /// can also be created there.
        /// </summary>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            if (null == node)
            {
                return new[] { typeof(HardwareFolder) };
            }

            if (node == typeof(HardwareFolder))
            {
                return new[] { typeof(Itv2CCurePanel) };
            }

            if (node == typeof(Itv2CCurePanel))
            {
                return new[] { typeof(Itv2CCurePartition), typeof(Itv2CCureZone), typeof(Itv2CCureOutput), typeof(Itv2CCureVirtualZone), typeof(Itv2CCureUser) };
            }

            return null;
        }


        /// <summary>
        /// A request from the NavigationFramework for the Types of nodes that can be created from a template
        /// </summary>
        /// <param name="node">The node being selected</param>
        /// <returns>An array of types that can be created from the node. Return Null if no child is supported.</returns>
        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            // Returning null for every node means no type is offered for template creation
            // anywhere in this tree.
            return null;
        }


        /// <summary>
        /// A request from the NavigationFramework for the DisplayText for a "Class Folder"
        /// </summary>
        /// <param name="node">The type that is contained in the Class Folder</param>
        /// <returns>The text to use as a caption for the Class Folder.</returns>
        public override string DisplayTextForClassFolder(Type node)
        {
            // Each of the six types is matched to a resource string of the same name, e.g.
            // Itv2CCureZone gives Properties.Resources.Itv2CCureZone.
            if (node == typeof(Itv2CCurePanel))
            {
                return Properties.Resources.Itv2CCurePanel;
            }

            if (node == typeof(Itv2CCurePartition))
            {
                return Properties.Resources.Itv2CCurePartition;
            }

            if (node == typeof(Itv2CCureZone))
            {
                return Properties.Resources.Itv2CCureZone;
            }

            if (node == typeof(Itv2CCureOutput))
            {
                return Properties.Resources.Itv2CCureOutput;
            }

            if (node == typeof(Itv2CCureVirtualZone))
            {
                return Properties.Resources.Itv2CCureVirtualZone;
            }

            if (node == typeof(Itv2CCureUser))
            {
                return Properties.Resources.Itv2CCureUser;
            }

            // Any unmatched type, HardwareFolder included, gets an empty caption rather than null.
            return string.Empty;
        }


        /// <summary>
        /// Populate the Class Folder ImageList with images corresponding to their respective Types.
        /// </summary>
        public override System.Windows.Forms.ImageList ClassFoldersImageList
        {
            get
            {
                // A new ImageList is built on every get, so each caller receives a separate
                // instance, with 32-bit colour depth.
                ImageList rawImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
                // Keys are the type's short name plus "_Folder", e.g. "Itv2CCurePanel_Folder", so
                // renaming a type or changing the suffix changes its key.
                rawImageList.Images.Add(typeof(Itv2CCurePanel).Name + "_Folder", Properties.Resources.Panel_folder_2);
                rawImageList.Images.Add(typeof(Itv2CCurePartition).Name + "_Folder", Properties.Resources.PartitionFolder);
                rawImageList.Images.Add(typeof(Itv2CCureZone).Name + "_Folder", Properties.Resources.ZoneFolder);
                rawImageList.Images.Add(typeof(Itv2CCureOutput).Name + "_Folder", Properties.Resources.OutputFolder);
                // Virtual zones reuse the zone folder image, stored under their own key.
                rawImageList.Images.Add(typeof(Itv2CCureVirtualZone).Name + "_Folder", Properties.Resources.ZoneFolder);
                rawImageList.Images.Add(typeof(Itv2CCureUser).Name + "_Folder", Properties.Resources.UserFolder);
                return rawImageList;
            }
        }
    }
}
