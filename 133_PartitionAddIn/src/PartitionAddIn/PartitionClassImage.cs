using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;

using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

namespace PartitionAddIn
{
	public class PartitionClassImage : StateImageBase
    {
		//NOTE:  Do not change the order of these constants:
		//  The constants are assigned values in ascending order starting at 1
		//  When a state image being shown has a key match for one its defined key constants
		//  to the state it has at that given time, the image bing shown using its key constant
		//  as an index to read the correct jpg byte array image data from the ACVS cache.
		//  When this class is used in BeanInfo.cs the actual string resource ID&#39;s can exist
		//  for each of these constants groupd together.
		private enum key : int
		{
			PartitionUnknown = 1,
			PartitionDisabled,
			PartitionReady,
			PartitionNotReady,
			PartitionAwayarmed,
			PartitionStayArmed,
			PartitionDisarmed,
			PartitionAlarm,
			PartitionBusy
		}

        #region [Constructors]
        public PartitionClassImage()
        {
            // Index 0 is the base image, and the state images start at 1 to match the key enum.
            // Both armed states point at the same image, so away and stay look the same.
            this.StateImageKeys = new string[] { "_4230_Partition","_4230_Partition_Unknown", "_4230_Partition_Disabled", "_4230_Partition_Ready",
                                                     "_4230_Partition_NotReady", "_4230_Partition_Armed", "_4230_Partition_Armed", "_4230_Partition_Disarmed", "_4230_Partition_Alert", 
                                                     "_4230_Partition_Busy" };

            // Must line up index for index with StateImageKeys and the key enum. Index 0 holds the
            // standard state description used by the base image.
            this.StateImageDescriptionKeys = new string[]{"ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "PartitionUnknown", "PartitionDisabled", "PartitionReady",
                                                     "PartitionNotReady", "PartitionAwayarmed", "PartitionStayArmed", "PartitionDisarmed", "PartitionAlarm", "PartitionBusy"};
            
        }
        #endregion

        #region [Public Methods - Override Base]
        //Root takes advantage of the StateImageUpdatedUpdate event mechanism in order to refresh alarm gui images, 
        //whenever any open alarm windows are notified of a changed message.
        //This child class only needs to implement this method to determine when it gets changed data in a message, 
        //to know whether it should ask for an image refresh.
        public override bool RequiresImageRefresh(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject)
        {
            // A refresh is asked for as soon as PartitionStatus is among the changed properties;
            // any other change is left to the base class to judge.
            foreach (string str in dataObject.ChangedProperties)
            {

                if ("PartitionStatus".Equals(str)) return true;
            }

            return base.RequiresImageRefresh(dataObject);
        }
        // Base class calls this method to get a custom Image to represent how the icon looks.
        //  You get to decided what the rules are and simply set the CurrentKey member to
        //  determine which image is used to represent us.
        //  Looking at the dataObject that is currently associated with this control instance
        //  You can see if the Id (get the id and name from ValueId.Value...) its holding is 
        //  Normal, Warning, or error and return the proper image accordingly.
        //  You can also query the device to see if their are operator commands that can be
        //  performed that would exclude the device, etc. (show an exclude image over the normal icon?)
        //  The images referenced here can be other images in the Client or in a .Resource project.
        //  *The image is retrieved from System using the code <Type thisClass>.<state key> Currently NO Audit Event is 
        //   used an so the max events used still stands at 1. Audit event is required to make it use the Event and 2 state keys in the code - as with controllers, etc.
        public override void LoadCustomImage()
        {
            if (null != this._dataObject)
            {

                // The "as" cast gives null if the lite object is not a PartitionLite; the
                // standard image is then shown.
                PartitionLite _partition = GuiStaticLibrary.GetLiteDsoFromCoreDso(this._dataObject) as PartitionLite;

                // Each status maps to the enum value whose number is its index into
                // StateImageKeys. For example, Armed_Away is 5 and gives "_4230_Partition_Armed".
                // A status not listed here leaves _currentKey as it was.
                if (_partition == null)
                    this._currentKey = 0;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Unknown) //DSCPartitionStatus
                    this._currentKey = (int)key.PartitionUnknown;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Disabled)
                    this._currentKey = (int)key.PartitionDisabled;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Ready)
                    this._currentKey = (int)key.PartitionReady;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.NotReady)
                    this._currentKey = (int)key.PartitionNotReady;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Away)
                    this._currentKey = (int)key.PartitionAwayarmed;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Stay )
                    this._currentKey = (int)key.PartitionStayArmed;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Disarmed )
                    this._currentKey = (int)key.PartitionDisarmed;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Alarm)
                    this._currentKey = (int)key.PartitionAlarm;
                else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Busy)
                    this._currentKey = (int)key.PartitionBusy;
            }
            else
                this._currentKey = 0;  //IconUnknown img      
        }
        #endregion
    }
}
