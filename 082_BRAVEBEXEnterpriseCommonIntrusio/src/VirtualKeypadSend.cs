using System;
using System.Collections.ObjectModel;
using System.Linq;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;

namespace BRAVEBEX.Enterprise.Common.IntrusionObjects
{
    /// <summary>
    /// VirtualKeypadSend is a wrapper class for send message to panel
    /// int panelID - is a platform panel ID.
    /// string msg - string message in DDP protocol format (ASCII from panel).
    /// Collection of object misc - miscellaneous items.
    /// 
    /// All these arguments are packed into the object VirtualKeypadSend.
    /// </summary>
    [DataContract(Namespace = "BRAVEBEX.Enterprise.Common.IntrusionObjects")]
    public class VirtualKeypadSend : DataServiceObject
    {
        /// <summary>
        /// Unigue object id number of Panel
        /// </summary>
        private readonly int _panelID;
        
        /// <summary>
        /// Virtual Keypad Message from client
        /// </summary>
        private readonly string _message;
        
        /// <summary>
        /// Unique id for Virtual Keypad connected to Panel
        /// </summary>
        private readonly Guid _virtualkeypadGuid;

        /// <summary>
        /// Miscellaneous Items Collection for Virtual Keypad
        /// </summary>
        private readonly Collection<object> _miscItems;
     
        /// <summary>
        /// Arguments are stored as given, with no null checks. The misc collection is kept by
        /// reference, so later changes to the caller's collection show through MiscItems.
        /// </summary>
        public VirtualKeypadSend(int panelID, string msg, Collection<object> misc)
        {
            this._panelID = panelID;
            this._message = msg;
            this._miscItems = misc;
            // No constructor argument sets this, so it is always Guid.Empty for objects built
            // here.
            this._virtualkeypadGuid = Guid.Empty;
        }

        public int PanelID
        {
            get { return this._panelID; }
        }
        
        public string Message
        {
            get { return this._message; }
        }

        public Guid VirtualkeypadGuid
        {
            get { return this._virtualkeypadGuid; }
        }

        /// <summary>
        /// The fields are readonly, but the returned collection itself stays mutable.
        /// </summary>
        public Collection<object> MiscItems
        {
            get { return this._miscItems; }
        }
    }
}
