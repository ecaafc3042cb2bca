/*
 * A serializable unsecure command whose constructor passes one fixed string, naming the Veldadex
 * unsecure floor, to the base UnSecureCommand.
 */
#region Usings

using System;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    [Serializable]
    public class VeldadexEsUnSecureCommand : UnSecureCommand
    {
        public VeldadexEsUnSecureCommand()
            : base("BRAVEBEX.Enterprise.Client.Veldadex.UnSecureFloor") { }
        
    }
}
