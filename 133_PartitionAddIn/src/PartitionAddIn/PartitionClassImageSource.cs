using System.Windows;
using JALBERIO.Unified.Client.Core.MiscControls;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Intrusion.Common.DSC.ClientObjectsLite;

namespace PartitionAddIn
{
	public class PartitionClassImageSource : StateImageSourceBase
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
		/// <summary>
		/// Goes through the object overload, so a null argument ends up as a null CoreDSO.
		/// </summary>
		public PartitionClassImageSource() : this(null) { }

		//Root takes advantage of the fact that when StateImageUpdatedUpdate event fires, and the wrapper
		//  is consuming this, refreshing the alarm icon is called for upon notification - it triggers a call to CreateImageSource(new dataObject);
		//  Whatever type is set in the wrappers .ImageType property is by default the type that is returned here (hard cast to your type - safe if that is all you return - "as" if you return more)
		//  When returning this control using an alternate format to codify the static image (off OUR wrapper control) that is desired - 
		//  you lose those advantages - speaking from static things like the ImageType property - accessible off the base wrapper class directly.
		public PartitionClassImageSource(object dataObject) : this(dataObject as CoreDSO) { }
		public PartitionClassImageSource(CoreDSO dataObject) : base(dataObject)
		{
			// Must line up index for index with StateImageKeys and the key enum, with index 0 as
			// the base state description.
			this.StateImageDescriptionKeys = new string[]{"ACVS.Enterprise.Client.Core.Objects.IconStateStandard", "PartitionUnknown", "PartitionDisabled", "PartitionReady",
													 "PartitionNotReady", "PartitionAwayarmed", "PartitionStayArmed", "PartitionDisarmed", "PartitionAlarm", "PartitionBusy"};
		}
		#endregion


		#region [Public Methods]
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
			if (null != base.DataObject)
			{
				// The "as" cast gives null if the lite object is not a PartitionLite; the
				// standard image is then shown.
				PartitionLite _partition = GuiStaticLibrary.GetLiteDsoFromCoreDso(base.DataObject) as PartitionLite;
				
					// Same mapping as PartitionClassImage. Armed_Stay gives 6, which is also
					// "_4230_Partition_Armed". A status not listed here leaves CurrentKey as it
					// was.
					if (_partition == null)
						base.CurrentKey = 0;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Unknown) //DSCPartitionStatus
						base.CurrentKey = (int)key.PartitionUnknown;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Disabled)
						base.CurrentKey = (int)key.PartitionDisabled;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Ready)
						base.CurrentKey = (int)key.PartitionReady;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.NotReady)
						base.CurrentKey = (int)key.PartitionNotReady;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Away)
						base.CurrentKey = (int)key.PartitionAwayarmed;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Stay )
						base.CurrentKey = (int)key.PartitionStayArmed;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Armed_Disarmed )
						base.CurrentKey = (int)key.PartitionDisarmed;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Alarm)
						base.CurrentKey = (int)key.PartitionAlarm;
					else if (_partition.PartitionStatus == ConnectedPro.Common.DSC.Objects.DSCPartitionStatus.Busy)
						base.CurrentKey = (int)key.PartitionBusy;
				
			}
			else
				base.CurrentKey = 0;  //IconUnknown img      
		}

		/// <summary>
		/// Each read builds a new array. The order must match the key enum, and index 0 is the base
		/// image.
		/// </summary>
		public override string[] StateImageKeys
		{
			get
			{ 
				return new string[] { "_4230_Partition","_4230_Partition_Unknown", "_4230_Partition_Disabled",  "_4230_Partition_Ready",
                                                     "_4230_Partition_NotReady",  "_4230_Partition_Armed", "_4230_Partition_Armed",
                                                     "_4230_Partition_Disarmed", "_4230_Partition_Alert", "_4230_Partition_Busy" }; 
			}
		}

		/// <summary>
		/// Points to PartitionClassImage, so both classes share one image type name; their key
		/// arrays must stay in step.
		/// </summary>
		protected override string ClassImageTypeName { get { return typeof(PartitionClassImage).FullName; } }
		#endregion
	}
}
