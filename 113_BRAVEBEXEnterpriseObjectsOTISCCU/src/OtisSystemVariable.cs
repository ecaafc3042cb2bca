/*
 * Declares an empty data-contract subclass of the shared system-variables type; it adds no members
 * and inherits all its behaviour.
 */
namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    using LanneDex.CrossFire.Common.Shared;
    using System.Runtime.Serialization;

    /// <summary>
    /// Both ends of a DataContract exchange must use the same contract namespace for this type to
    /// deserialize.
    /// </summary>
    [ClassDescription(typeof(OtisSystemVariable), "CustomSystemVariables")]
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects")]
    public class OtisSystemVariable : LanneDex.CrossFire.Common.Objects.SystemVariables
    {
    }
}
