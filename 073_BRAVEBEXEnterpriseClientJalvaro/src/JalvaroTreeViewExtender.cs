/*
 * Builds the child-type hierarchy that the navigation tree uses for these objects. A null node,
 * which stands for the top level, yields HardwareFolder. A HardwareFolder yields
 * JalvaroCCUREElevatorObject. An elevator object yields three child types, and any other type
 * yields null. The same mapping is repeated in three overrides, while template creation, class
 * folder text and the image list are given no content.
 */
using System;


using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Client.NavigationFramework;
using LanneDex.CrossFire.Client.ClientComponentsFramework;
using LanneDex.NextGen.Common.SecurityObjects;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Elevator.Jalvaro.CCURE.Objects;

using System.Windows.Forms;




namespace BRAVEBEX.Enterprise.Client.Jalvaro
{
    public class JalvaroTreeViewExtender : CrossFireTreeExtender
    {
        
       
        /// <summary>
        /// The node type is matched by exact equality, so subclasses of these types fall through to
        /// null.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node)
        {
            if (node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] { typeof(JalvaroCCUREElevatorObject) };
            }
            else if (node == typeof(JalvaroCCUREElevatorObject))
            {
                return new Type[] { typeof(JalvaroCCURECallTypeObject),
                                    typeof(JalvaroCCUREClearanceLandingMatrix),
                                    typeof(JalvaroCCUREUnrestrictedCLM)
                };
            }

            // Unlisted types get null rather than an empty array, so callers receive no child
            // types for them.
            return null;
        }

        /// <summary>
        /// The key is never read, so this returns the same arrays as the single-argument overload;
        /// a change to the hierarchy has to be made in all three methods to keep them consistent.
        /// </summary>
        public override Type[] SupportedTypesForNode(Type node, ObjectKey key)
        {
            if (node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] { typeof(JalvaroCCUREElevatorObject) };
            }
            else if (node == typeof(JalvaroCCUREElevatorObject))
            {
                return new Type[] { typeof(JalvaroCCURECallTypeObject),
                                    typeof(JalvaroCCUREClearanceLandingMatrix),
                                    typeof(JalvaroCCUREUnrestrictedCLM)
                };
            }

            return null;
        }

        /// <summary>
        /// Creation allows exactly the types that the browse mapping shows, so for example a
        /// HardwareFolder node offers only a new elevator object.
        /// </summary>
        public override Type[] SupportedTypesForCreation(Type node)
        {
            
            if (node == null)
            {
                return new Type[] { typeof(HardwareFolder) };
            }
            else if (node == typeof(HardwareFolder))
            {
                return new Type[] { typeof(JalvaroCCUREElevatorObject) };
            }
            else if (node == typeof(JalvaroCCUREElevatorObject))
            {
                return new Type[] { typeof(JalvaroCCURECallTypeObject),
                                    typeof(JalvaroCCUREClearanceLandingMatrix),
                                    typeof(JalvaroCCUREUnrestrictedCLM)
                 };
            }

            return null;
        }
        public override Type[] SupportedTypesForTemplateCreation(Type node)
        {
            // Returning null for every node turns off creation from templates for all of these
            // types.
            return null;            
        }
        public override string DisplayTextForClassFolder(Type node)
        {
            return String.Empty;
        }
        public override System.Windows.Forms.ImageList ClassFoldersImageList
        {
            get { return null; }
        }
    }    
}
