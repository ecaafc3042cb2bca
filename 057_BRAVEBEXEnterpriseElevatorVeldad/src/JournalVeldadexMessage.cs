/*
 * Defines one journal log type and fifteen message formats that turn changes on elevator-system
 * data objects into journal entries. JournalVeldadexMessage ties the log type to
 * JournalVeldadexMessageFormat through FormatBaseType, and every format in this file derives from
 * that class. Each format constructor wraps the changed CoreDSO in a one-item list, packs its
 * other arguments into a second list in a fixed order, and hands both to BuildJournalMessage. The
 * overrides then describe each entry: a numeric id, a lookup key, a default composite format
 * string and a tag array with the same number of entries as the value list.
 */
using System;
using TORLEVO.Enterprise.Common.Journal;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.Victor.JournalMessageTypes
{
	#region JournalVeldadexMessage
	/// <summary>
	/// This is the journal log type that groups every JournalVeldadexMessageFormat message. The name,
	/// the resource base name and the format base type are all worked out from the type and its
	/// assembly at run time rather than written as text.
	/// </summary>
	public class JournalVeldadexMessage : CoreJournalLogTypeBase
	{
		#region Construction
		#endregion

		#region Overrides
		/// <summary>
		/// The value comes from typeof, so it is fixed when the code is compiled. It stays
		/// JournalVeldadexMessageFormat even on a subclass of this log type, whereas Name and
		/// ResourceName follow the runtime type.
		/// </summary>
		public override Type FormatBaseType
		{
			// Only formats derived from JournalVeldadexMessageFormat belong to this log type.
			get { return typeof (JournalVeldadexMessageFormat); }
		}

		/// <summary>
		/// The name is not a literal string, so renaming this class also changes the name this log
		/// type reports.
		/// </summary>
		public override string Name
		{
			// GetType() returns the runtime type, so a subclass reports its own class name rather
			// than "JournalVeldadexMessage".
			get { return GetType ().Name; }
		}

		public override string ResourceName
		{
			// Uses the simple name of the assembly that holds the runtime type, without version or
			// culture. For example, an assembly named A.B gives "A.B.Properties.Resources". Moving
			// a subclass into another assembly therefore changes which resource set this points
			// at.
			get { return GetType ().Assembly.GetName ().Name + ".Properties.Resources"; }
		}
		#endregion
	}
	#endregion


	#region JournalVeldadexMessageFormat
	/// <summary>
	/// Base class for every format in this file. It adds no behaviour and only holds the tag names
	/// that the subclasses put into FormatTagData entries. Each subclass overrides the id, the key,
	/// the default text and the tags, and may add a constructor that builds the entry. The string
	/// value of a constant, not its C# name, is what goes into a tag, so renaming a constant is
	/// harmless but editing its text changes the tag.
	/// </summary>
	public class JournalVeldadexMessageFormat : CoreMessageFormatBase
	{
		#region Constants

		public const string TAG_DateTime = "DateTime";
		public const string TAG_Message = "Message";
		public const string TAG_ObjectType = "ObjectType";
		public const string TAG_Primary_ObjectName = "PrimaryDsoObjectName";
		public const string TAG_Secondary_ObjectName = "SecondaryDsoObjectName";
		/// <summary>
		/// The tag text is "State", not "EnumType". Every format that carries an enum state value
		/// tags it with this constant and the EnumAuto option.
		/// </summary>
		public const string TAG_EnumType = "State";
		/// <summary>
		/// Stored as "DOPID". Only JournalVeldadexMessageFormatString5 uses it, for its second
		/// value.
		/// </summary>
		public const string TAG_DopName = "DOPID";
		/// <summary>
		/// Stored as "FloorID". Only JournalVeldadexMessageFormatString6 uses it, for its second
		/// value.
		/// </summary>
		public const string TAG_FloorName = "FloorID";
		public const string TAG_User = "User";
		public const string TAG_LandingNumber = "LandingNumber";
		public const string TAG_FloorSide = "FloorSide";
		public const string TAG_TimeStamp = "TimeStamp";
		public const string TAG_SourceFloor = "SourceFloor";
		public const string TAG_DestinationFloor = "DestinationFloor";
		/// <summary>
		/// Stored as "ServingElevatorId". Only JournalVeldadexMessageFormatString15 uses it, for
		/// the elevator name it receives.
		/// </summary>
		public const string TAG_Elevator = "ServingElevatorId";
		public const string TAG_UserType = "UserType"; 
		
		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString1
	/// <summary>
	/// First of four formats (ids 10001 to 10004) that share the same constructor shape and tags
	/// and differ only in id, key and wording. All four take one object name and one enum state.
	/// </summary>
	public class JournalVeldadexMessageFormatString1 : JournalVeldadexMessageFormat
	{
		#region Construction
		/// <summary>
		/// Calls nothing, so the instance has no values until some other path fills it. The same
		/// empty pattern is repeated in every format below.
		/// </summary>
		public JournalVeldadexMessageFormatString1()
		{
		}

		/// <summary>
		/// Only objectThatChanged goes into the CoreDSO list. objectName comes first and enumState
		/// second in the value list, which is the same order as the PrimaryDsoObjectName and State
		/// tags in MessageItemTags.
		/// </summary>
		public JournalVeldadexMessageFormatString1(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO>{ objectThatChanged}, new System.Collections.Generic.List<object> {objectName, enumState});
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Ids in this file run 10001 to 10015, one for each format, and each id matches the
		/// class's number suffix plus 10000. A new format needs an id that is not already taken.
		/// </summary>
		public override int MessageId { get { return 10001; } }
		/// <summary>
		/// The key is a literal that equals the class name. Renaming the class does not update it,
		/// so the string has to be changed by hand to keep the two in step.
		/// </summary>
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString1"; } }
		/// <summary>
		/// The default text has only the {0} placeholder. The enum state is still passed and tagged
		/// as the second value, but this default wording does not show it.
		/// </summary>
		public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server A is Online"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				// Each read builds a new list and copies it to a new array. Callers get their own
				// array, and changing it does not affect later reads.
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString2
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString1, with id 10002 and Offline wording for
	/// server A.
	/// </summary>
	public class JournalVeldadexMessageFormatString2 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString2()
		{
		}

		public JournalVeldadexMessageFormatString2(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10002; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString2"; } }
		public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server A is Offline"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString3
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString1, with id 10003 and Online wording for
	/// server B. In this group the order of ids is A online, A offline, B online, B offline.
	/// </summary>
	public class JournalVeldadexMessageFormatString3 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString3()
		{
		}

		public JournalVeldadexMessageFormatString3(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10003; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString3"; } }
		public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server B is Online"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString4
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString1, with id 10004 and Offline wording for
	/// server B.
	/// </summary>
	public class JournalVeldadexMessageFormatString4 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString4()
		{
		}

		public JournalVeldadexMessageFormatString4(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10004; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString4"; } }
		public override string DefaultFormatString { get { return "'{0}' Destination Dispatch(ELI) Server B is Offline"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString5
	/// <summary>
	/// Two-value format like JournalVeldadexMessageFormatString1. The second value here is a DOP
	/// name tagged "DOPID" with the ObjectName option instead of an enum state with EnumAuto.
	/// </summary>
	public class JournalVeldadexMessageFormatString5 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString5()
		{
		}

		/// <summary>
		/// Value order is objectName, then dopName. It lines up with the tag order
		/// PrimaryDsoObjectName, DOPID.
		/// </summary>
		public JournalVeldadexMessageFormatString5(CoreDSO objectThatChanged, object objectName, object dopName)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, dopName });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10005; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString5"; } }
		public override string DefaultFormatString { get { return "Dop: {0} is illegal on '{1}'"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_DopName, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString6
	public class JournalVeldadexMessageFormatString6 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString6()
		{
		}

		/// <summary>
		/// The value list is objectName first and floorName second. That gives the same layout as
		/// JournalVeldadexMessageFormatString5, with the "FloorID" tag in the second slot in place
		/// of "DOPID".
		/// </summary>
		public JournalVeldadexMessageFormatString6(CoreDSO objectThatChanged, object objectName, object floorName)
		{
			// floorName is at position {0} and objectName fills '{1}', the same layout as
			// JournalVeldadexMessageFormatString5.
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, floorName });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10006; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString6"; } }
		public override string DefaultFormatString { get { return "Dop Floor: {0} is illegal on '{1}'"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_FloorName, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion

	#region JournalVeldadexMessageFormatString7
	public class JournalVeldadexMessageFormatString7 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString7()
		{
		}

		/// <summary>
		/// Five values go into the list in parameter order: objectName, user, sourceFloor,
		/// destinationFloor, floorSide. MessageItemTags lists five tags in that same order.
		/// </summary>
		public JournalVeldadexMessageFormatString7(CoreDSO objectThatChanged, object objectName, object user, object sourceFloor, object destinationFloor, object floorSide)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, user, sourceFloor, destinationFloor, floorSide });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10007; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString7"; } }
		public override string DefaultFormatString { get { return "User '{0}' selected Floor #{2}, {3} from Floor {1}."; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				// Five entries, one for each value the constructor passes. The first uses
				// PrimaryDsoObjectName and the rest use the user, source floor, destination floor
				// and floor side tags.
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_User, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString8
	/// <summary>
	/// Two-value format with id 10008. It takes the same constructor arguments as the state formats
	/// but tags them User and SourceFloor.
	/// </summary>
	public class JournalVeldadexMessageFormatString8 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString8()
		{
		}

		public JournalVeldadexMessageFormatString8(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		
		#region Overrides
		public override int MessageId { get { return 10008; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString8"; } }
		public override string DefaultFormatString { get { return "VELDADEX Elevator dispatch call is  timed-out for User '{0}' from {1}"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				// Two tags for the two values, objectName and enumState, in the order the
				// constructor adds them.
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_User, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString9
	public class JournalVeldadexMessageFormatString9 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString9()
		{
		}

		/// <summary>
		/// Four values in parameter order: objectName, SourceFloor, DestinationFloor, FloorSide.
		/// These parameters are capitalised, unlike those in the other formats.
		/// </summary>
		public JournalVeldadexMessageFormatString9(CoreDSO objectThatChanged, object objectName, object SourceFloor, object DestinationFloor, object FloorSide)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, SourceFloor, DestinationFloor, FloorSide });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10009; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString9"; } }
		public override string DefaultFormatString { get { return "User '{0}' selected {2}, {3} from Elevator {1}."; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				// Four tags for the four values. Unlike JournalVeldadexMessageFormatString7, there
				// is no PrimaryDsoObjectName entry, so the first value is tagged User.
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_User, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString10
	public class JournalVeldadexMessageFormatString10 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString10()
		{
		}

		public JournalVeldadexMessageFormatString10(CoreDSO objectThatChanged, object objectName, object SourceFloor, object DestinationFloor, object FloorSide)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, SourceFloor, DestinationFloor, FloorSide });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10010; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString10"; } }
		/// <summary>
		/// This type differs from JournalVeldadexMessageFormatString9 only in its id, its key and the
		/// "Floor #" wording. The values and the tags are in the same order in both.
		/// </summary>
		public override string DefaultFormatString { get { return "User '{0}' selected Floor #{2}, {3} from Elevator {1}."; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_User, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_SourceFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString11
	/// <summary>
	/// First of four formats (ids 10011 to 10014) built exactly like
	/// JournalVeldadexMessageFormatString1. Their order is not the same as the 10001 group: here it
	/// is A online, B online, A offline, B offline. Check the id and the wording together when
	/// choosing one of these formats.
	/// </summary>
	public class JournalVeldadexMessageFormatString11 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString11()
		{
		}

		public JournalVeldadexMessageFormatString11(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10011; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString11"; } }
		public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server A is Online"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString12
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString11, with id 10012 and Online wording for
	/// server B.
	/// </summary>
	public class JournalVeldadexMessageFormatString12 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString12() {
		}

		public JournalVeldadexMessageFormatString12(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10012; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString12"; } }
		public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server B is Online"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString13
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString11, with id 10013 and Offline wording for
	/// server A.
	/// </summary>
	public class JournalVeldadexMessageFormatString13 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString13()
		{
		}

		public JournalVeldadexMessageFormatString13(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10013; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString13"; } }
		public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server A is Offline"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString14
	/// <summary>
	/// Same shape as JournalVeldadexMessageFormatString11, with id 10014 and Offline wording for
	/// server B.
	/// </summary>
	public class JournalVeldadexMessageFormatString14 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString14()
		{
		}

		public JournalVeldadexMessageFormatString14(CoreDSO objectThatChanged, object objectName, object enumState)
		{
			BuildJournalMessage(new System.Collections.Generic.List<CoreDSO> { objectThatChanged }, new System.Collections.Generic.List<object> { objectName, enumState });
		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10014; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString14"; } }
		public override string DefaultFormatString { get { return "'{0}' Elevator Direct Access(RCGIF) Server B is Offline"; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_Primary_ObjectName, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_EnumType, LogFormatTranslationOptions.EnumAuto),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
	
	#region JournalVeldadexMessageFormatString15
	/// <summary>
	/// The only format that works out its first value from the data object itself instead of taking
	/// it as an argument.
	/// </summary>
	public class JournalVeldadexMessageFormatString15 : JournalVeldadexMessageFormat
	{
		#region Construction
		public JournalVeldadexMessageFormatString15()
		{
		}

		/// <summary>
		/// objectThatChanged is read here before BuildJournalMessage runs, so passing null fails at
		/// the first ContainsKey call. The other formats only pass the object on to
		/// BuildJournalMessage.
		/// </summary>
		public JournalVeldadexMessageFormatString15(CoreDSO objectThatChanged, object elevatorName, object userType, object destinationFloor, object floorSide)
		{
			// Build name of object that changed.
			string nameOfObjectThatChanged = string.Empty;
			// Picks the first value by precedence. A "Name" entry wins even when "GUID" is also
			// present. Without "Name", the GUID is turned into text with ToString. With neither
			// key, the fixed text "***" is used. The cast under "Name" throws if that entry holds
			// a non-string value. The ToString call throws if the "GUID" entry is null.
			if (objectThatChanged.ContainsKey ("Name"))
				nameOfObjectThatChanged = (string)objectThatChanged["Name"];
			else if (objectThatChanged.ContainsKey ("GUID"))
				nameOfObjectThatChanged = objectThatChanged["GUID"].ToString ();
			else
				nameOfObjectThatChanged = "***";

			// Five values in this order: derived name, elevatorName, userType, destinationFloor,
			// floorSide. They match the five tags User, ServingElevatorId, UserType,
			// DestinationFloor, FloorSide.
			BuildJournalMessage (new System.Collections.Generic.List<CoreDSO> {objectThatChanged}, new System.Collections.Generic.List<object> {nameOfObjectThatChanged, elevatorName, userType, destinationFloor, floorSide});

		}
		#endregion

		#region Overrides
		public override int MessageId { get { return 10015; } }
		public override string FormatKey { get { return "JournalVeldadexMessageFormatString15"; } }
		/// <summary>
		/// Uses all five placeholders. For example, name "Visitor", elevator "E2", user type 1,
		/// floor "12" and side "Front" give "Elevator E2 is dispatched for User 'Visitor' (Call
		/// Type 1) and is directed toward Floor 12, Front."
		/// </summary>
		public override string DefaultFormatString { get { return "Elevator {1} is dispatched for User '{0}' (Call Type {2}) and is directed toward Floor {3}, {4}."; } }
		public override FormatTagData[] MessageItemTags
		{
			get
			{
				// The tag order has to stay in step with the value list built in the constructor.
				// Moving an entry here without moving its value there changes which tag each value
				// gets.
				return new System.Collections.Generic.List<FormatTagData>
				{
					new FormatTagData(TAG_User, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_Elevator, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_UserType, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_DestinationFloor, LogFormatTranslationOptions.ObjectName),
					new FormatTagData(TAG_FloorSide, LogFormatTranslationOptions.ObjectName),
				}.ToArray();
			}
		}

		#endregion
	}
	#endregion
}
