using System;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
	#region CallType

	/// <summary>
	/// CallType
	/// </summary>
	public enum CallType
	{
		/// <summary>
		/// Unknown 
		/// </summary>
		[EnumMember]Unknown = 0,

		/// <summary>
		/// CallByProfile
		/// </summary>
		[EnumMember]CallByProfile = 1,

		/// <summary>
		/// CallByID
		/// </summary>
		[EnumMember]CallByID = 2,

		/// <summary>
		/// DirectCall
		/// </summary>
		[EnumMember]DirectCall = 3,
		// Members named by 048, 102 and 073 (one enum with every member its callers name).
		[EnumMember]CallbyID = CallByID,
		[EnumMember]Id = CallByID,
		[EnumMember]CallbyProfile = CallByProfile,
		[EnumMember]Profile = CallByProfile,
		[EnumMember]Direct = DirectCall,
		[EnumMember]NotSpecified = Unknown,
		[EnumMember]Front = 4,
		[EnumMember]Car = 5,
		[EnumMember]Landing = 6,
		[EnumMember]Lobby = 7,
	}

	#endregion

	#region JalvaroUnrestrictedCLM

	/// <summary>
	/// Contains the ClearanceLandingMatrixProperties
	/// </summary>
	[LanneDex.CrossFire.Common.DataServiceLayer.PersistentClass("JalvaroUnrestrictedCLM", false)]
	[DataContract(Namespace = "BRAVEBEX.Enterprise.Common.JalvaroObjects")]
	[Guid("571002F7-0447-4ED7-BAC1-7262F282CE1C")]
	public partial class JalvaroUnrestrictedCLM : LanneDex.CrossFire.Common.DataServiceLayer.CoreDevice
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JalvaroUnrestrictedCLM"/> class.
		/// </summary>
		public JalvaroUnrestrictedCLM()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the index of the <see cref="JalvaroUnrestrictedCLM"/>.
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("ScheduleIndex", System.Data.DbType.Int32, IsIndex = false, Nullable = false)]
		public virtual int ScheduleIndex
		{
			// A null reads as int.MinValue even though the column is declared non-nullable, so an
			// unsaved schedule shows the sentinel rather than zero.
			get {
				object value = this["ScheduleIndex"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["ScheduleIndex"] = value; }
		}

		/// <summary>
		/// Gets or sets the Call Type of the <see cref="JalvaroUnrestrictedCLM"/>.
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("CallTypeID", System.Data.DbType.Int32, DefaultValue = CallType.Unknown, IsIndex = false, Nullable = true)]
		public virtual CallType CallTypeID
		{
			// A null reads as Unknown, which matches the declared default of zero.
			get {
				object value = this["CallTypeID"];
				if (value == null)
					return CallType.Unknown;
				return (CallType) value;
			}

			// Stored as its int value to fit the Int32 column; the getter casts the int back to
			// CallType.
			set { this["CallTypeID"] = (int) value; }
		}

		/// <summary>
		/// Gets or sets the terminal id from which schedule should be denied access.
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("TerminalID", System.Data.DbType.Int32, DefaultValue = 0, IsIndex = false, Nullable = true)]
		public virtual int TerminalID
		{
			// The attribute default is 0, but a null reads as int.MinValue, so 0 and the sentinel
			// both need handling.
			get {
				object value = this["TerminalID"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["TerminalID"] = value; }
		}

		/// <summary>
		/// Gets or sets the elevator GUID
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("ElevatorGUID", System.Data.DbType.Guid, IsIndex = false, Nullable = true)]
		public virtual System.Guid ElevatorGUID
		{
			// A missing value reads as the all-zero Guid, not as null.
			get {
				object value = this["ElevatorGUID"];
				if (value == null)
					return new System.Guid("00000000000000000000000000000000");
				return (System.Guid) value;
			}

			set { this["ElevatorGUID"] = value; }
		}

		/// <summary>
		/// Gets or sets the elevator ObjectID
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("ElevatorObjectID", System.Data.DbType.Int32, IsIndex = false, Nullable = false)]
		public virtual int ElevatorObjectID
		{
			get {
				object value = this["ElevatorObjectID"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["ElevatorObjectID"] = value; }
		}

		/// <summary>
		/// Gets or sets the Unrestricted Clearance Landing matrix values
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("UnrestrictedLandingMatrixValues", System.Data.DbType.String, IsIndex = false, Nullable = true)]
		public virtual object UnrestrictedLandingMatrixValues
		{
			// The column is declared String, but the value is passed through untyped and may be
			// null, so callers must check the type before using it.
			get {
				object value = this["UnrestrictedLandingMatrixValues"];
				if (value == null)
					return null;
				return value;
			}

			set { this["UnrestrictedLandingMatrixValues"] = value; }
		}

		/// <summary>
		/// Gets or sets the Folder ID
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("FolderID", System.Data.DbType.Int32, IsIndex = false, Nullable = true)]
		public virtual int FolderID
		{
			get {
				object value = this["FolderID"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["FolderID"] = value; }
		}

		/// <summary>
		/// Gets or sets the CallType port
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("CallTypePort", System.Data.DbType.Int32, IsIndex = false, Nullable = true)]
		public virtual int CallTypePort
		{
			// int.MinValue marks an unset port, and the redundant port below follows the same
			// rule.
			get {
				object value = this["CallTypePort"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["CallTypePort"] = value; }
		}

		/// <summary>
		/// Gets or sets the Redundant CallType port
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("RedundantCallTypePort", System.Data.DbType.Int32, IsIndex = false, Nullable = true)]
		public virtual int RedundantCallTypePort
		{
			get {
				object value = this["RedundantCallTypePort"];
				if (value == null)
					return int.MinValue;
				return (int) value;
			}

			set { this["RedundantCallTypePort"] = value; }
		}

		/// <summary>
		/// Gets or sets the Secure LowLevelMode Template
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("SecureTemplate", System.Data.DbType.String, DefaultValue = "Secure XX", IsIndex = false, Nullable = true)]
		public virtual string SecureTemplate
		{
			// A missing value reads as an empty string, not as the template default declared on
			// the attribute.
			get {
				object value = this["SecureTemplate"];
				if (value == null)
					return string.Empty;
				return (string) value;
			}

			set { this["SecureTemplate"] = value; }
		}

		/// <summary>
		/// Gets or sets the Free LowLevelMode Template
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("FreeTemplate", System.Data.DbType.String, DefaultValue = "Free YY", IsIndex = false, Nullable = true)]
		public virtual string FreeTemplate
		{
			get {
				object value = this["FreeTemplate"];
				if (value == null)
					return string.Empty;
				return (string) value;
			}

			set { this["FreeTemplate"] = value; }
		}

		/// <summary>
		/// Gets or sets the Globally Unique ID of the <see cref="JalvaroUnrestrictedCLM"/>.
		/// </summary>
		[LanneDex.CrossFire.Common.DataServiceLayer.PersistentProperty("GUID", System.Data.DbType.Guid, IsIndex = false, AutoGenerated = true)]
		public override System.Guid GUID
		{
			// Overridden to attach the persistence mapping; a missing value reads as the all-zero
			// Guid.
			get {
				object value = this["GUID"];
				if (value == null)
					return new System.Guid("00000000000000000000000000000000");
				return (System.Guid) value;
			}

			set { this["GUID"] = value; }
		}

		/// <summary>
		/// Gets the Object ID of the <see cref="JalvaroUnrestrictedCLM"/>.
		/// </summary>
		public override int ObjectID
		{
			get { return base.ObjectID; }
		}

		/// <summary>
		/// Gets or sets the name of the object
		/// </summary>
		public override string Name
		{
			// A missing name reads as an empty string, so Name never returns null.
			get {
				object value = this["Name"];
				if (value == null)
					return "";
				return (string) value;
			}

			set { this["Name"] = value; }
		}

		/// <summary>
		/// Gets or sets a description of the object
		/// </summary>
		public override string Description
		{
			get {
				object value = this["Description"];
				if (value == null)
					return "";
				return (string) value;
			}

			set { this["Description"] = value; }
		}

		/// <summary>
		/// Gets the object's <see cref="P:JalvaroUnrestrictedCLM.PartitionID"/> 
		/// </summary>
		public override int PartitionID
		{
			get { return base.PartitionID; }
			set { base.PartitionID=value; }
		}
	}

	#endregion
}
