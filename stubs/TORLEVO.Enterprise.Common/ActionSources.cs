// Stand-in for TORLEVO.Enterprise.Common.EventManagement.ActionSource: a persistent alert of an
// object (SourceGUID/SourceType): when its PropertyName takes PropertyValue, the action item
// ActionGUID runs. Added for the DSC add-ins' alert editors (121, 133).
using System;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace TORLEVO.Enterprise.Common.EventManagement
{
    [DataContract]
    [Serializable]
    public class ActionSource : DataServiceObject { }
}
