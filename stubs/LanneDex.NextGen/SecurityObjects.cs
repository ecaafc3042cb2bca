// Stand-in for the LanneDex NextGen security objects library (LanneDex.NextGen.Common.SecurityObjects).
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.Common.SecurityObjects
{
    /// <summary>A folder of hardware objects in the tree.</summary>
    [DataContract]
    [Serializable]
    public class HardwareFolder : CoreFolder { }
}
