using System;
using System.Windows.Forms;
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Core;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using BRAVEBEX.Enterprise.Client.Veldadex.Properties;

namespace BRAVEBEX.Enterprise.Client.Veldadex
{
    public class VeldadexTreeViewExtender : CrossFireTreeExtender
    {
        /// <summary>
        /// Gets the types that are supported by this extender when the specified node
        /// is SELECTED in the tree.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node)
        {
            // A null node means the top of the tree, where only HardwareFolder is offered. Below
            // it sit the elevator system and the two landing matrix folders. Floors, clearance
            // matrices, COPs, direct calls and DOP clearance matrices sit under the elevator
            // system, and DOPs sit under a floor.
            if (node == null)
            {
                return new Type[] 
                { 
                    typeof(HardwareFolder),
                };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] 
                { 
                    typeof(VeldadexCCUREES),
					typeof(VeldadexCCUREDefaultLandingMatrix),
					typeof(VeldadexCcureGlobalLandingMatrix),
                    typeof(VeldadexCcureGlobalLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREES))
            {
                return new Type[]
                { 
                    typeof(VeldadexCCUREFloor),										
					typeof(VeldadexCCUREClearanceLandingMatrix),
                    typeof(VeldadexCCURECOP),
					typeof(VeldadexCCUREElevatorDirectCall),
					typeof(VeldadexCCUREDOPClearanceLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREFloor))
            {
                return new Type[]
                { 
					typeof(VeldadexCCUREDOP)
                };
            } 
                
            // Any node type not listed gets no child types from this extender.
            return null;
        }

        /// <summary>
        /// Gets the types that are supported by this extender when the specified node
        /// is SELECTED in the tree.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            // The same parent-to-child map as the overload without a key. The key is not used, and
            // a type added to only one overload is not seen by the other.
            if (node == null)
            {
                return new Type[] 
                { 
                    typeof(HardwareFolder),
                };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] 
                { 
                    typeof(VeldadexCCUREES),
					typeof(VeldadexCCUREDefaultLandingMatrix),
					typeof(VeldadexCcureGlobalLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREES))
            {
                return new Type[]
                { 
                    typeof(VeldadexCCUREFloor),										
					typeof(VeldadexCCUREClearanceLandingMatrix),
                    typeof(VeldadexCCURECOP),
					typeof(VeldadexCCUREElevatorDirectCall),
					typeof(VeldadexCCUREDOPClearanceLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREFloor))
            {
                return new Type[]
                { 
					typeof(VeldadexCCUREDOP)
                };
            }                

            return null;
        }

        /// <summary>
        /// Returns an array of Types that are model types used for Creation.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            // The creation map mirrors the navigation map. A type missing here cannot be created
            // under that parent, even though it is shown there.
            if (node == null)
            {
                return new Type[] 
                { 
                    typeof(HardwareFolder),
                };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] 
                { 
                    typeof(VeldadexCCUREES),
					typeof(VeldadexCCUREDefaultLandingMatrix),
					typeof(VeldadexCcureGlobalLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREES))
            {
                return new Type[]
                { 
                    typeof(VeldadexCCUREFloor),										
					typeof(VeldadexCCUREClearanceLandingMatrix),
                    typeof(VeldadexCCURECOP),
					typeof(VeldadexCCUREElevatorDirectCall),
					typeof(VeldadexCCUREDOPClearanceLandingMatrix)
                };
            }
            else if (node == typeof(VeldadexCCUREFloor))
            {
                return new Type[]
                { 
					typeof(VeldadexCCUREDOP)
                };
            }
            return null;
        }

        /// <summary>
        /// Types that the creation is disabled for. This allows creation of objects
        /// for types that have the same model type.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            // This extender lists no types for template creation.
            return null;
        }

        /// <summary>
        /// Gets the name of a class folder based on System.Type.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public override string DisplayTextForClassFolder(Type node)
        {
            // Only the two landing matrix types get a class folder name. Every other type gets an
            // empty string.
            if (node == typeof(VeldadexCCUREDefaultLandingMatrix))
            {
                return Resources.Veldadex_DefaultLandingMatrix;
            }
            if (node == typeof(VeldadexCcureGlobalLandingMatrix))
            {
                return Resources.Veldadex_GlobalLandingMatrix;
            }
            return string.Empty;
        }

        public override ImageList ClassFoldersImageList
        {
            get
            {
                var imageList = new ImageList {ColorDepth = ColorDepth.Depth32Bit};

                // Image keys are the type name plus "_Folder", for example
                // "VeldadexCcureGlobalLandingMatrix_Folder". A new ImageList is built on every read of
                // this property.
                imageList.Images.Add(typeof (VeldadexCCUREDefaultLandingMatrix).Name + "_Folder",
                                     Resources.LandingMatrixIcon);

                imageList.Images.Add(typeof(VeldadexCcureGlobalLandingMatrix).Name + "_Folder",
                                     Resources.GlobalLandingMatrix);

                return imageList;
            }
        }
    }
}
