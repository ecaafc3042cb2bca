using LanneDex.CrossFire.Common.Shared;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;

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
    }
}
