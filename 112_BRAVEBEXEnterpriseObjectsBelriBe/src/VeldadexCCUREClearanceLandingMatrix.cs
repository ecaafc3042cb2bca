using System;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using LanneDex.NextGen.Common.SecurityObjects;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;

namespace BRAVEBEX.Enterprise.Objects.BelriBex
{
    /// <summary>
    /// The C-CURE clearance landing matrix of a Veldadex elevator (named by 056's lite types and 071's
    /// editor and tree); everything it holds is 083's VeldadexESClearanceLandingMatrix.
    /// </summary>
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexESClearanceLandingMatrix")]
    public class VeldadexCCUREClearanceLandingMatrix : VeldadexESClearanceLandingMatrix
    {
        /// <summary>The folder (elevator system) a new matrix is created under, as 071's editor reads it
        /// (the same FolderID pairing as VeldadexCCUREDefaultLandingMatrix).</summary>
        public int ParentObjectID
        {
            get { return FolderID; }
            set { FolderID = value; }
        }

        /// <summary>
        /// Gets / Sets the key of the clearance (bound by 071's editor), as VeldadexCCUREDOPClearanceLandingMatrix has it.
        /// </summary>
        public ObjectKey ClearanceName
        {
            get
            {
                // An unset ClearanceIndex (Int32.MinValue) maps to a Clearance key of 0.
                return new ObjectKey(
                    typeof(Clearance),
                    (ClearanceIndex == Int32.MinValue) ? 0 : ClearanceIndex);
            }

            set
            {
                // The first identifier value must be an Int32, or the cast throws.
                ClearanceIndex = (Int32)((ObjectIdentifier)value).Values[0];
            }
        }
    }
}
