/*
 * Data contract answering a credential request: a session id, the user name, a referrer URL and a
 * response status, all strings under camel-case member names.
 */
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2BusinessLayer.Models
{
    [DataContract(Name = "CredentialResponse")]
    public class CredentialResponse
    {
        [DataMember(Name = "sessionId")]
        public string SessionId { get; set; }
        [DataMember(Name = "userName")]
        public string UserName {get;set;}
        [DataMember(Name = "referrerUrl")]
        public string ReferrerUrl { get; set; }
        [DataMember(Name = "responseStatus")]
        public string ResponseStatus { get; set; }
    }
}
