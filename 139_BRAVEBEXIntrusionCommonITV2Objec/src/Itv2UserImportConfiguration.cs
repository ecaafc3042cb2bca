/*
 * A persisted device record bound to the ITV2UserImportConfiguration storage name, with a fixed
 * Guid. Name, Description, the import time, the personnel field and the folder id are kept in the
 * base indexer, keyed by the property name string. Their getters return a default when the entry
 * is null: an empty string, DateTime.MinValue or 0. ObjectID, GUID, PartitionID, Enabled and
 * ClassType pass straight through to the base members.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BRAVEBEX.Intrusion.Common.ITV2Objects {
	/// <summary>
	/// Purpose: Object representing a ITv2 User Import Configuration
	/// </summary>

	[PersistentClass("ITV2UserImportConfiguration", false)]
	[Guid("A918B318-42FB-4222-B042-C68D04899F3F")]
	[DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
	public class Itv2UserImportConfiguration : CoreDevice {
		// Grammar and non grammar data

		public override int ObjectID  {
			// Only the getter is overridden here, so any setter stays as the base declares it.
			get {
				return base.ObjectID;
			}
		}
		
		public override Guid GUID {
			get {
				return base.GUID;
			}
			set {
				base.GUID = value;
			}
		}

		public override string Name {
			get {
				object objResult = this["Name"];
				// A missing entry reads as an empty string, so callers never get null from this
				// getter.
				if ( objResult == null ) return("");
				return((string)objResult);
			}
			set {
				this["Name"] = value;
			}
		}
        
		public override string Description {
			get {
				object objResult = this["Description"];
				if ( objResult == null ) return("");
				return((string)objResult);
			}
			set {
				this["Description"] = value;
			}
		}
        
		public override int PartitionID {
			get {
				return base.PartitionID;
			}
			set {
				base.PartitionID = value;
			}
		}

		public override bool Enabled {
			get {
				return base.Enabled;
			}
			set {
				base.Enabled = value;
			}
		}

       	/// <summary>
       	/// ClassType is stored as a non-null string of at most 300 characters, and both flags keep
       	/// it out of audit detail and reporting.
       	/// </summary>
       	[PersistentProperty("ClassType", DbType.String, Size = 300, Nullable=false)]  // 300 chars
		[NoAuditDetail(NoAuditDetailAttributeOptions.AuditDetailOff | NoAuditDetailAttributeOptions.ReportingOff)]
		public override Type ClassType {
			get {
				return base.ClassType;
			}
		}


		[PersistentProperty("ITv2ImportConfigurationTime", DbType.DateTime, Nullable=false)]
		public virtual System.DateTime ITv2ImportConfigurationTime {
			get {
				object objResult = this["ITv2ImportConfigurationTime"];

				if ( objResult == null ) {
					// MinValue stands for "no value stored", because the column itself is declared
					// non-null.
					return System.DateTime.MinValue;
				}
				
				// The unboxing cast throws InvalidCastException if the stored value is not a
				// DateTime.
				return (System.DateTime) objResult;
			}
			set {
                this["ITv2ImportConfigurationTime"] = value;
			}
		}

		[PersistentProperty("UserSelectedPersonnelField", DbType.String, Size=255, Nullable=true)]
		public virtual System.String UserSelectedPersonnelField {
			get {
				object objResult = this["UserSelectedPersonnelField"];

				if ( objResult == null ) {
					return "";
				}
				
				return (System.String) objResult;
			}
			set {
                this["UserSelectedPersonnelField"] = value;
			}
		}
        
		[PersistentProperty("FolderID", DbType.Int32, Nullable=true, IsIndex=false)]
		public virtual System.Int32 FolderID {
			get {
				object objResult = this["FolderID"];

				if ( objResult == null ) {
					// The column is nullable, but a null entry reads as 0, so callers cannot tell
					// 0 apart from an unset value.
					return 0;
				}
				
				return (System.Int32) objResult;
			}
			set {
                this["FolderID"] = value;
			}
		}

		// Instance variables and properties

		// Constuctor
		public Itv2UserImportConfiguration() : base() {   
		
		}

		// Private methods

		// Public Methods

		// Properties
	}
}
