// Stand-in for the TORLEVO device-lite members the TK (BelreRen) lite objects (107) override: the
// site name and external id of every device lite (values in the wrapped CoreDSO under the property's name).
namespace TORLEVO.Enterprise.Client.Core.Objects
{
    public abstract partial class CoreDeviceLite
    {
        public virtual string _SiteName { get { return _dataObject["_SiteName"] as string ?? string.Empty; } set { _dataObject["_SiteName"] = value; } }
        public virtual string ExternalID { get { return _dataObject["ExternalID"] as string ?? string.Empty; } set { _dataObject["ExternalID"] = value; } }
    }
}
