/*
 * Tells the host tree framework where Galaxy hardware sits in the configuration tree, which child
 * types each node can show and create, and how their class folders are captioned and drawn. The
 * hierarchy runs from the root (a null node) to HardwareFolder, then to GalaxyCCurePanel, then to
 * partitions, zones, outputs and secondary devices, and stops there. Both SupportedTypesForNode
 * overloads and SupportedTypesForCreation repeat this same table, so a change to one level must be
 * made in all three. The captions and folder images cover the same five Galaxy types.
 */
using System;
using LanneDex.CrossFire.Client.NavigationFramework;
using System.Windows.Forms;
using LanneDex.CrossFire.Common.Actions;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.EventArgs;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient.Properties;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class GalaxyTreeExtender : CrossFireTreeExtender
    {
        /// <summary>
        /// Maps a parent node type to the child types shown under it; a node type outside the
        /// table, such as GalaxyCCureZone, gets null, so nothing is listed below it.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node)
        {
            if (node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] { typeof(GalaxyCCurePanel) };
            }
            else if (node == typeof(GalaxyCCurePanel))
            {
                return new Type[] {typeof(GalaxyCCurePartition),typeof(GalaxyCCureZone),typeof(GalaxyCCureOutput)
                                  ,typeof(GalaxyCCureSecondaryDevice)
                };
            }
            else 
            {
                return null;
            }
        }

        /// <summary>
        /// The key is not read, so every instance of a node type gets the same children as the
        /// type-only overload.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            if (node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] { typeof(GalaxyCCurePanel) };
            }
            else if (node == typeof(GalaxyCCurePanel))
            {
                return new Type[] {typeof(GalaxyCCurePartition),typeof(GalaxyCCureZone),typeof(GalaxyCCureOutput)
                                  ,typeof(GalaxyCCureSecondaryDevice)                  
                                  
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Allowed creation targets match the display hierarchy level for level, so a panel can be
        /// created only under HardwareFolder and zones only under a panel.
        /// </summary>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            if(node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] {typeof(GalaxyCCurePanel)};
            }
            else if (node == typeof(GalaxyCCurePanel))
            {
                return new Type[] { typeof(GalaxyCCurePartition),typeof(GalaxyCCureZone),typeof(GalaxyCCureOutput)
                                  ,typeof(GalaxyCCureSecondaryDevice)

                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Null for every node, so no Galaxy type offers creation from a template.
        /// </summary>
        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            return null;
        }

        /// <summary>
        /// Only the five Galaxy types get a caption; any other type, HardwareFolder included, falls
        /// through and yields the empty string rather than null.
        /// </summary>
        public override string DisplayTextForClassFolder(Type node)
        {
            string result = string.Empty;
            if (node == typeof(GalaxyCCurePanel))
            {
                result = Resources.GalaxyCCurePanel;
            }
            else if (node == typeof(GalaxyCCurePartition))
            {
                result = Resources.GalaxyCCurePartition;
            }
            else if (node == typeof(GalaxyCCureZone))
            {
                result = Resources.GalaxyCCureZone;
            }
            else if (node == typeof(GalaxyCCureOutput))
            {
                result = Resources.GalaxyCCureOutput;
            }
            else if (node == typeof(GalaxyCCureSecondaryDevice))
            {
                result = Resources.GalaxyCCureSecondaryDevice;
            }

            return result;
        }

        public override ImageList ClassFoldersImageList
        {
            get
            {
                // A new ImageList is built on each access; its keys are the type name plus
                // "_Folder", for example "GalaxyCCureZone_Folder", so renaming one of these
                // classes changes its key.
                return new ImageList()
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    Images = {
                        { typeof(GalaxyCCurePanel).Name + "_Folder", Resources.Panel_folder_2 },
                        { typeof(GalaxyCCurePartition).Name + "_Folder", Resources.PartitionFolder },
                        { typeof(GalaxyCCureZone).Name + "_Folder", Resources.ZoneFolder },
                        { typeof(GalaxyCCureOutput).Name + "_Folder", Resources.OutputFolder },
                        { typeof(GalaxyCCureSecondaryDevice).Name + "_Folder", Resources.SecondaryDeviceFolder }


                    }
                };

            }
        }
    }
}
