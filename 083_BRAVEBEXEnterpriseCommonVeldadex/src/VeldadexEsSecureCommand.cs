/*
 * A serializable secure command whose constructor passes one fixed string, naming the Veldadex
 * secure floor, to the base SecureCommand.
 */
#region Usings

using System;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;

#endregion

namespace BRAVEBEX.Enterprise.Common.VeldadexObjects
{
    [Serializable]
    public class VeldadexEsSecureCommand : SecureCommand
    {
        public VeldadexEsSecureCommand() : base("BRAVEBEX.Enterprise.Client.Veldadex.SecureFloor") { }
        
    }
}
