/*
 * Carries a user index and device id as plain read-write properties. Both backing fields start at
 * -1, so an instance never assigned reports -1 for each.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.BulkOperations
{
    /// <summary>
    /// Intrusion Config User object
    /// </summary>
    public class DefaultITv2User
    {
		private int _Userindex = -1;
		private int _DeviceID = -1;

        public DefaultITv2User()
        { 
        }
		
        public int UserIndex
        {
            get
            {
                return this._Userindex;
            }
            set
            {
                this._Userindex = value;
            }
        }

        public int DeviceID
        {
            get
            {
                return this._DeviceID;
            }
            set
            {
                this._DeviceID = value;
            }
        }
    }
}
