/*
 * Represents an elevator system's clearance landing matrix as a data-service object: it ties a
 * clearance to an elevator system and holds landing values plus a home floor and side. Most
 * properties read and write the base indexer under their own name and substitute a default when
 * nothing is stored yet, for example int.MinValue, 0, false or an empty string. The ObjectKey
 * properties ClearanceName, ElevatorSystem and PartitionKey wrap the integer IDs for the LookUpID
 * attributes, turning the int.MinValue "unset" value into 0 on read. CopyTo copies selected fields
 * to another instance, ValidateLMName checks the server for matrices with the same name, and
 * ValidateAndChangePartition loads the contained objects before rewriting their PartitionID.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;

namespace BRAVEBEX.Enterprise.Objects.LanlaVel
{
	/// <summary>
	/// Overridden class for LanlaVelClearanceLandingMatrix
	/// </summary>
	[UserSelectable(UserSelectableParams.None)]
	[LookUpID(typeof(Partition), "PartitionKey", "PartitionID", "ObjectID", "Name")]
	[LookUpID(typeof(LanlaVelES), "ElevatorSystem", "ElevatorObjectID", "ObjectID", "Name")]
    [LookUpID(typeof(Clearance), "ClearanceName", "ClearanceIndex", "ObjectID", "Name")]
    [ForceUpcastFromBaseType( BaseTypeToUpcast = "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESClearanceLandingMatrix" )]
	[ClassDescription(typeof(LanlaVelClearanceLandingMatrix), "BelreRenElevatorSystemClearanceLandingMatrixDescription")]
	public class LanlaVelClearanceLandingMatrix : BelreRenESClearanceLandingMatrix, IHardwareObject
    {
        /// <summary>
        /// Static, so one switch is shared by every instance, and it is registered under the base
        /// class name, so tracing is configured under that name rather than this class's.
        /// </summary>
        private static TraceSwitch _tkLMTraceSwitchPanel = new TraceSwitch("BelreRenESClearanceLandingMatrix", "BelreRenESClearanceLandingMatrix Trace Switch");

	    /// <summary>
		/// Get or sets the ClearanceIndex
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "TKClearanceLandingMatrixClearanceIDToolTipText" )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead )]
        public override int ClearanceIndex
        {
            get
            {
                // The indexer yields null for a value that was never set, so a direct unboxing
                // cast would throw; int.MinValue marks "unset" instead.
                object val = this["ClearanceIndex"];
                if (val == null)
                    return int.MinValue;

                return (int)val;
            }
            set
            {
                // Whatever is written is stored as-is, including int.MinValue, which later reads
                // back as "unset".
                this["ClearanceIndex"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the Clearance Name that has an associated clearance landing matrix.
        /// </summary>
        [UserSelectable( UserSelectableParams.AllowWrite )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.SelectionControl" )]
        [PropertyCacheEnabled( "ClearanceID" )]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "TKClearanceToolTipText" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead )]
        public ObjectKey ClearanceName
        {
            get
            {
                // The int.MinValue "unset" value is mapped to 0 so the lookup key is never built
                // from it; e.g. an unset index gives a Clearance key with value 0, while index 7
                // gives key 7.
                return new ObjectKey( typeof( Clearance ), new object[] { this.ClearanceIndex == int.MinValue ? 0 : this.ClearanceIndex } );
            }
            set
            {
                // Expects a key whose Values is an object[] whose first entry is a boxed int; a
                // null key or a non-int first value throws here.
                this.ClearanceIndex = ( int )( ( object[] ) value.Values )[0];
            }
        }

        /// <summary>
		/// Gets or sets the Elevator GUID
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [ToolTipText(typeof(LanlaVelClearanceLandingMatrix), "TKClearanceLandingMatrixElevatorSystemIDToolTipText")]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
        public override Guid ElevatorGUID
        {
            get
            {
                object g = this["ElevatorGUID"];
                // An unset GUID returns a fixed default built from the literal below instead of
                // throwing on the unboxing cast.
                if (g == null)
                    return new Guid("00000000000000000000000000000000");

                return (Guid)g;
            }
            set
            {
                this["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the ElevatorObjectID of the elevator.
        /// </summary>
        public override int ElevatorObjectID
        {
            get
            {
                // Storage stays in the base class; ElevatorSystem reads and writes through this
                // property, so any value kept here shapes that key.
                return base.ElevatorObjectID;
            }
            set
            {
                base.ElevatorObjectID = value;
            }
        }
        /// <summary>
        /// Gets or sets the elevator system ObjectKey of the LanlaVel Elevator.
        /// </summary>
        [UserSelectable( UserSelectableParams.AllowWrite )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox" )]
        [PropertyCacheEnabled( "ElevatorObjectID" )]
        [ToolTipText( typeof( LanlaVelKiosk ), "TKElevatorSystemToolTipText" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead )]
        public ObjectKey ElevatorSystem
        {
            get
            {
                // As with ClearanceName, int.MinValue becomes 0, so an unset elevator system shows
                // as key 0 rather than int.MinValue.
                return new ObjectKey( typeof( BelreRenES ), new object[] { this.ElevatorObjectID == int.MinValue ? 0 : this.ElevatorObjectID } );
            }
            set
            {
                // Same precondition as ClearanceName: the first entry of Values must be a boxed
                // int, or the cast throws.
                this.ElevatorObjectID = ( int )( ( object[] ) value.Values )[0];
            }
        }

        /// <summary>
		/// Gets or sets the Landing Matrix Values
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [ToolTipText(typeof(LanlaVelClearanceLandingMatrix), "TKClearanceLandingMatrixValuesToolTipText")]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary." )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead )]
        public override object LandingMatrixValues
        {
            get
            {
                // CopyTo assigns whatever object this getter returns straight to the target, so
                // the stored type and shape are decided entirely by the base class.
                return base.LandingMatrixValues;
            }
            set
            {
                base.LandingMatrixValues = value;
            }
        }

		/// <summary>
		/// Gets or sets the GUID
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [ToolTipText(typeof(LanlaVelClearanceLandingMatrix), "GUIDToolTipText")]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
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

		/// <summary>
		/// Gets or sets the Template
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [UserInterfaceProperty( QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.CheckBox" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
        public override bool Template
        {
            get
            {
                object val = this["Template"];
                // A missing value reads as false, so a matrix counts as a non-template until
                // Template is explicitly set.
                return (val != null) ? (bool)val : false;
            }
            set
            {
                this["Template"] = value;
            }
        }

        /// <summary>
        /// Gets or sets the clearance landing matrix's Name.
        /// </summary>
        [UserSelectable( UserSelectableParams.None )]
        [UserInterfaceProperty( QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox" )]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "TKClearanceLandingMatrixNameToolTipText" )]
        public override string Name
        {
            get
            {
                object val = this[ "Name" ];
                // Unset reads as an empty string; ValidateLMName searches with whatever this
                // returns.
                return ( val != null ) ? ( string )val : "";
            }
            set
            {
                this[ "Name" ] = value;
            }
        }

        /// <summary>
        /// Gets or sets the clearance landing matrix's Description.
        /// </summary>
        [UserSelectable( UserSelectableParams.None )]
        [UserInterfaceProperty( QuickSearch = true, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox" )]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "TKClearanceLandingMatrixDescriptionToolTipText" )]
        public override string Description
        {
            get
            {
                object val = this[ "Description" ];
                // Same default as Name: an unset description reads as an empty string rather than
                // null.
                return ( val != null ) ? ( string )val : "";
            }
            set
            {
                this[ "Description" ] = value;
            }
        }

        /// <summary>
		/// Gets or sets the FolderID 
		/// </summary>
		[UserSelectable(UserSelectableParams.AllowRead)]
        [Configurable(ConfigurableParams.VisibleOnLocal)]
		[ToolTipText(typeof(LanlaVelClearanceLandingMatrix),"LanlaVelClearanceLandingMatrixFolderIDToolTipText"  )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
        public override int FolderID
        {
            get
            {
                // int.MinValue signals "no folder stored"; ParentObjectType treats it, like -1, as
                // having no parent.
                object p = this["FolderID"];
                if (p == null)
                    return int.MinValue;
                else
                    return (int)p;
            }
            set
            {
                this["FolderID"] = value;
            }
        }
        /// <summary>
        /// The method copies properties of current implementation into another instance passed on parameter(deep copy).
        /// </summary>
        /// <param name="newObject">Object to copy current properties into.</param>
        public override void CopyTo( IDataServiceObject newObject )
        {
            try
            {
                // newObject must be a LanlaVelClearanceLandingMatrix. Otherwise cslm is
                // null, and the first assignment throws NullReferenceException, which the
                // DataServiceException handler does not catch.
                LanlaVelClearanceLandingMatrix cslm = newObject as LanlaVelClearanceLandingMatrix;

                // The five assignments below plus the state images are all that is copied;
                // FolderID, PartitionID, ElevatorObjectID, HomeFloor, HomeFloorSide and Template
                // keep whatever values the target already has.
                cslm.Name = this.Name;
                cslm.Description = this.Description;
                // Copies the raw index, so an unset source writes int.MinValue into the target and
                // the target's ClearanceName then reads as key 0.
                cslm.ClearanceIndex = this.ClearanceIndex;
                cslm.ElevatorGUID = this.ElevatorGUID;
                cslm.LandingMatrixValues = this.LandingMatrixValues;

                // Runs after the field assignments, using ObjectUtils to carry this object's state
                // images over to the copy.
                ObjectUtils.CopyStateImages(this, cslm);
            }
            catch( DataServiceException dse )
            {
                string.Format( CultureInfo.InvariantCulture, "Exception Details: {0}", dse.Message );
            }
        }

        /// <summary>
        /// Validate that the name of clearance landing matrix is unique.
        /// </summary>
        public void ValidateLMName()
        {
            // Reads through the Name getter, so an unset name takes that getter's default.
            string landingMatrixName = this.Name;

            object[] paramValues =
                new object[]{landingMatrixName};
            // The name is passed as a bound parameter for the "?" placeholder rather than being
            // spliced into the filter text.
            IDataServiceCollection landingMatrixList = ClientServerConnection.Instance.FindCollection( typeof( LanlaVelClearanceLandingMatrix ), "Name = ?", paramValues ) as IDataServiceCollection;
            // Throws only when the result is a non-null IDataServiceCollection with at least one
            // entry; a null result, or one that is not that collection type, passes without error.
            if( landingMatrixList != null && landingMatrixList.Count > 0 )
                throw new DataServiceException( "ClearanceNotUnique", typeof( LanlaVelClearanceLandingMatrix ) )
                {
					ReasonCode = DataServiceLayerExceptionCode.ParameterNullOrEmptyString
                };
        }

        /// <summary>
        /// Moves the contained objects to the new partition.
        /// </summary>
        /// <param name="currentOperator">The operator performing the operation.</param>
        /// <param name="oldPartitionID">The partition ID from which the object is being moved.</param>
        /// <param name="newPartitionID">The partition ID to which the object is being moved.</param>
        public void ValidateAndChangePartition( IDataServiceObject currentOperator, int oldPartitionID, int newPartitionID )
        {
            // Load owned collections 
            this.Initialize( true );

            // Iterates Container only after the Initialize call above, so the owned objects are
            // loaded before they are changed.
            foreach( DataServiceObject item in Container )
            {
                // Items with no stored PartitionID are left untouched; only those that already
                // carry a value get the new partition.
                if( item[ "PartitionID" ] != null )
                {
                    item[ "PartitionID" ] = newPartitionID;
                }
            }
        }

        /// <summary>
        /// Gets/sets the parent object's id.
        /// </summary>
        [PropertyCacheEnabled( "FolderID" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
        public int ParentObjectID
        {
            get
            {
                // An alias of FolderID, so writing ParentObjectID also changes FolderID and the
                // folder type reported by ParentObjectType.
                return this.FolderID;
            }
            set
            {
                this.FolderID = value;
            }
        }

        /// <summary>
        /// Gets/sets the parent type to set the folder type.
        /// </summary>
        [PropertyCacheEnabled( "FolderID" )]
        [NoAuditDetail( NoAuditDetailAttributeOptions.NoRead | NoAuditDetailAttributeOptions.NoReadOrWrite )]
        public Type ParentObjectType
        {
            get
            {
                // No folder type for beginning of the chain in CCURE
                if( FolderID == -1 || FolderID == int.MinValue )
                {
                    // Both -1 and the int.MinValue "unset" value mean there is no parent; e.g.
                    // FolderID 12 gives LanlaVelES as the parent type, FolderID -1 gives null.
                    return null;
                }
                else return typeof( LanlaVelES );
            }
            // The setter ignores its value because the parent type is always derived from
            // FolderID.
            set
            {
            }
        }

        /// <summary>
        /// Obtains or sets the partition for the clearance landing matrix.
        /// </summary>
        [PropertyCacheEnabled( "PartitionID" )]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "LanlaVelClearanceLandingMatrixPartitionToolTipText" )]
        [NoAuditDetail]
        [UserSelectable( UserSelectableParams.AllowWrite )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.TextBox" )]
        public ObjectKey PartitionKey
        {
            get
            {
                // Any ID below 1 is reported as partition 0; e.g. an ID of 0 or -5 gives key 0,
                // while 3 gives key 3.
                if( this.PartitionID < 1 )
                {
                    return new ObjectKey( typeof( Partition ), 0 );
                }
                return new ObjectKey( typeof( Partition ), this.PartitionID );
            }
            set
            {
                // A null key, null Values or a null first entry sets partition 1 rather than 0, so
                // afterwards the getter returns key 1.
                if( value == null ||
                    value.Values == null ||
                    ( ( object[] ) value.Values )[0] == null )
                {
                    this.PartitionID = 1;
                }
                else
                {
                    // The first entry must be a boxed int; any other type makes this cast throw.
                    this.PartitionID = ( int )( ( object[] ) value.Values )[0];
                }
            }
        }

		/// <summary>
		/// Gets or sets the default home floor of the cab when nothing is pressed.
		/// </summary>
		[UserSelectable( UserSelectableParams.AllowWrite )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox" )]
        [ToolTipText( typeof( LanlaVelClearanceLandingMatrix ), "BelreRenHomeFloorToolTipText" )]
        public override int HomeFloor
        {
            get
            {
                // An unset home floor reads as 0 instead of int.MinValue, unlike the ID properties
                // above.
                object iHomeFloor = this["HomeFloor"];
                if( iHomeFloor == null )
                {
                    return 0;
                }
                return ( int )iHomeFloor;
            }
            set
            {
                // No range check happens here; any int, including negatives, is stored as given.
                this["HomeFloor"] = value;
            }
        }

        /// <summary>
		/// Gets or sets the default home side of the cab when nothing is pressed.
		/// </summary>
		[UserSelectable( UserSelectableParams.AllowRead )]
        [UserInterfaceProperty( QuickSearch = false, ControlType = "LanneDex.CrossFire.Client.ClientComponentsFramework.ControlLibrary.ComboBox" )]
        [ToolTipText( typeof( BelreRenESClearanceLandingMatrix ), "LanlaVelHomeFloorSideToolTipText" )]
        public override FloorSide HomeFloorSide
        {
            get
            {
                // Storage and any defaulting for the side are left to the base class; this
                // override only adds UI and tooltip attributes.
                return base.HomeFloorSide;
            }
            set
            {
                base.HomeFloorSide = value;
            }
        }
    }
}
