/*
 * Flat row of strings and flags describing one panel user entry with its device. These are plain
 * auto-properties with no validation, and nothing ties isCreate, isUpdate and isRemove together,
 * so more than one can be true at once.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.ViewModel
{
    class ITV2PersonnelExtUserView
    {
        public ITV2PersonnelExtUserView()
            { }
        public string panelname
        { get; set; }
        public string paneltype
        { get; set; }
        public string username
        { get; set; }

        public string userindex
        { get; set; }

        public bool issystemcontact
        { get; set; }

        public bool isAddedFromStore
        { get; set; }

        public bool isRemove
        { get; set; }
        public bool isUpdate
        { get; set; }

        public bool isCreate
        { get; set; }

        public int deviceID
        { get; set; }
    }
}
