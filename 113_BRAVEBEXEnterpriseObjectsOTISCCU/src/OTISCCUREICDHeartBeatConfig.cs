/*
 * Defines a heartbeat configuration object stored in the data service layer. Its values come from
 * the object's string indexer: unset integers read as Int32.MinValue and unset strings as an empty
 * string. Heartbeat turns the numeric HeartBeatType into a label. When FolderID is unset or
 * nonpositive, Validate places the object in the first HardwareFolder the server returns, and
 * FolderID in turn drives the IHardwareObject parent members.
 */
using System;
using System.Globalization;
using System.Resources;

using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;

using HardwareFolder = LanneDex.NextGen.Common.SecurityObjects.HardwareFolder;

namespace BRAVEBEX.Enterprise.Objects.OTISCCUREESObjects
{
    [UserSelectable(UserSelectableParams.IsSelectable)]
    [LookUpID(typeof(HardwareFolder), "HardwareFolderObjectKey", "FolderID", "ObjectID", "Name")]
    [LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
    [ForceUpcastFromBaseType(BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISICDHeartBeatConfigObject")]
    [ClassDescription(typeof(OTISCCUREICDHeartBeatConfig), "OTISCCUREICDHeartBeatConfig")]
	public class OTISCCUREICDHeartBeatConfig : BRAVEBEX.Enterprise.Common.OTISObjects.Objects.OTISICDHeartBeatConfigObject, IHardwareObject
	{
		#region Properties

		/// <summary>
		/// A missing entry reads as Int32.MinValue. The Readable attribute limits UI access, while
		/// code can still use the setter.
		/// </summary>
		[UserSelectable(UserSelectableParams.Readable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "MajorICDVersion")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override int MajorICDVersion
		{
			get
			{
				object value = this["MajorICDVersion"];
				if (value == null)
				{
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["MajorICDVersion"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.Readable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "MinorICDVersion")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override int MinorICDVersion
		{
			get
			{
				object value = this["MinorICDVersion"];
				if (value == null)
				{
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["MinorICDVersion"] = value;
			}
		}

		/// <summary>
		/// A missing entry reads as Int32.MinValue, which Heartbeat reports as "Unicast".
		/// </summary>
		[UserSelectable(UserSelectableParams.Writeable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "HeartBeatType")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override int HeartBeatType
		{
			get
			{
				object value = this["HeartBeatType"];
				if (value == null)
				{
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["HeartBeatType"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.Writeable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "GUIDToolTipText")]
		public override Guid GUID
		{
			get
			{
				return base.GUID;
			}
			set
			{
				base.GUID = value;
			}
		}

		[UserSelectable(UserSelectableParams.IsSelectable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "OTISCCUREICDHeartBeatConfigNameToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Name
		{
			get
			{
				object value = this["Name"];
				if (value == null)
				{
					return "";
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				this["Name"] = value;
			}
		}

		[UserSelectable(UserSelectableParams.IsSelectable)]
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "OTISCCUREICDHeartBeatConfigDescriptionToolTipText")]
		[UserInterfaceProperty(ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox", QuickSearch = true)]
		public override string Description
		{
			get
			{
				object value = this["Description"];
				if (value == null)
				{
					return "";
				}
				else
				{
					return (string)value;
				}
			}
			set
			{
				this["Description"] = value;
			}
		}

		/// <summary>
		/// A missing "FolderID" entry reads as Int32.MinValue. Validate's &lt;= 0 test treats that
		/// as unset, and ParentObjectType treats it as having no parent.
		/// </summary>
		[ToolTipText(typeof(OTISCCUREICDHeartBeatConfig), "OTISCCUREDefaultLandingMatrixFolderIDToolTipText")]
		[Configurable(ConfigurableParams.Writeable)]
		[UserSelectable(UserSelectableParams.Writeable)]
		public override int FolderID
		{
			get
			{
				object value = this["FolderID"];
				if (value == null)
				{
					return Int32.MinValue;
				}
				else
				{
					return (int)value;
				}
			}
			set
			{
				this["FolderID"] = value;
			}
		}

		/// <summary>
		/// Serves as an alias for FolderID, so setting the parent ID writes the FolderID indexer
		/// entry.
		/// </summary>
		[PropertyCacheEnabled("FolderID")]
		public int ParentObjectID
		{
			get
			{
				return this.FolderID;
			}
			set
			{
				this.FolderID = value;
			}
		}

		[PropertyCacheEnabled("FolderID")]
		public Type ParentObjectType
		{
			get
			{
				// -1 counts as having no parent, and so does an unset FolderID, read as
				// Int32.MinValue. Any other value reports HardwareFolder.
				if (this.FolderID != -1 && this.FolderID != Int32.MinValue)
				{
					return typeof(HardwareFolder);
				}
				else
				{
					return null;
				}
			}
			// Assignments are ignored, because the parent type is derived from FolderID alone.
			set
			{
			}
		}

		/// <summary>
		/// Returns Name, which is an empty string when no name is stored.
		/// </summary>
		public override string ToString()
		{
			return this.Name;
		}

        /// <summary>
        /// Only a HeartBeatType of exactly 1 gives "Multicast". Every other value, including 0, 2
        /// and an unset Int32.MinValue, gives "Unicast".
        /// </summary>
        [UserSelectable(UserSelectableParams.Readable)]
        [PropertyCacheEnabled("HeartBeatType")]
        public string Heartbeat
        {
            get
            {
                if (HeartBeatType == 1)
                {
                    return "Multicast";
                }

                return "Unicast";
            }
        }
		#endregion

        /// <summary>
        /// Unlike the floor object, this check runs whatever the object's state is, and it only
        /// fills in a missing folder.
        /// </summary>
        protected override void Validate(IDataServiceObject currentOperator)
        {
            try
            {
                // FolderID <= 0 covers unset, 0 and -1. The query has no filter, so the folder
                // chosen is whichever one comes first in the returned collection.
                if (FolderID <= 0)
                {
                    IDataServiceCollection hardwareFolderCollection = ClientServerConnection.Instance.FindCollection(typeof(HardwareFolder), null, null) as IDataServiceCollection;
                    // A null or empty folder collection leaves FolderID unchanged.
                    if ((hardwareFolderCollection != null) && (hardwareFolderCollection.Count > 0))
                    {
                        this.FolderID = (hardwareFolderCollection[0] as HardwareFolder).ObjectID;
                    }
                }
            }
            catch (DataServiceException ex)
            {
                string str = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
                // DataServiceException instances from the lookup are passed on to the caller.
                throw ex;
            }
            catch (Exception ex)
            {
                string str = string.Format(CultureInfo.InvariantCulture, "Exception Details: {0}", ex.Message);
            }
        }
	}
}
