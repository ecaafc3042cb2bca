/*
 * Hooks the user import configuration type into a navigation tree and supplies its class folder
 * image and display text. At the root (a null node) the tree offers HardwareFolder. Under a
 * HardwareFolder it offers Itv2CCureUserImportConfiguration, both for showing nodes and for
 * creating them. The three SupportedTypes methods share this same mapping, and no node supports
 * template creation.
 */
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using System;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Intrusion.Common.ITV2CCureObjects;
using System.Windows.Forms;
using BRAVEBEX.Intrusion.Client.ITV2CCureClient.Properties;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.DalroMexUserImportConfigurationClient
{
    public class DalroMexCCureUserImportConfigurationTreeExtender : CrossFireTreeExtender
    {
        public override ImageList ClassFoldersImageList
        {
            get
            {
                // A new ImageList is built on every read of the property. Its single image key is
                // the type name plus "_Folder", which gives
                // "Itv2CCureUserImportConfiguration_Folder".
                ImageList imageList = new ImageList
                {
                    ColorDepth = ColorDepth.Depth32Bit,
                    Images =
                    {
                        { typeof (Itv2CCureUserImportConfiguration).Name + "_Folder", Resources.UserImportFolder }
                    }
                };

                return imageList;
            }
        }

        public override Type[] SupportedTypesForNode(Type node)
        {
            // A null node stands for the tree root, where HardwareFolder is the only type offered.
            if (node == null)
            {
                return new[]
                {
                    typeof (HardwareFolder)
                };
            }
            if (node == typeof (HardwareFolder))
            {
                return new Type[]
                {
                    typeof (Itv2CCureUserImportConfiguration)
                };

            }
            // Any other node type gets null rather than an empty array, so callers must handle
            // null.
            return null;
        }

        /// <summary>
        /// The key is never read, so this overload returns exactly what the one-argument overload
        /// returns.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            if (node == null)
            {
                return new[]
                {
                    typeof (HardwareFolder)
                };
            }
            if (node == typeof (HardwareFolder))
            {
                return new Type[]
                {
                    typeof (Itv2CCureUserImportConfiguration)
                };

            }
            return null;
        }

        /// <summary>
        /// Creation follows the same root-to-folder-to-configuration mapping as the display
        /// overloads above.
        /// </summary>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            if (node == null)
            {
                return new[]
                {
                    typeof (HardwareFolder)
                };

            }
            if (node == typeof (HardwareFolder))
            {
                return new Type[]
                {
                    typeof (Itv2CCureUserImportConfiguration)
                };
            }
            return null;
        }

        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            // Returns null for every node, so no template creation is offered anywhere in this
            // subtree.
            return null;
        }

        public override string DisplayTextForClassFolder(Type node)
        {
            if (node == typeof(Itv2CCureUserImportConfiguration))
            {
                return Resources.Itv2CCureUserImportConfiguration;
            }
            // Any other type gets an empty string instead of null, so callers can use the result
            // without a null check.
            return string.Empty;
        }
    }
}
