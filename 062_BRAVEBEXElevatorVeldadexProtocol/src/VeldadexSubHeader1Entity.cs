/*
 * Holds a sub-header made of an application message type, major and minor version, message and
 * response IDs and a long timestamp. It can be built empty for decoding, or fully through the
 * six-argument constructor. It converts both ways: DeSerialize fills this instance from a
 * BinaryReader through ParseStructure.ParseIt and AssignValues.AssignVal, and Serialize produces
 * bytes through FormatBinStruct. Both wrap any failure in a plain Exception that keeps the
 * original message and inner exception but not the original exception type.
 */
using System;
using System.IO;
using System.Collections;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
	[Serializable()]
	public class VeldadexSubHeader1Entity : iVELDADEXMessage
	{
		
		private UInt16 _applicationMsgType;
		private byte _majorVersion;
		private byte _minorVersion;
		private UInt32 _messageID;
		private UInt32 _responseID;
		/// <summary>
		/// Stored as a raw long, and this class applies no unit or epoch to it.
		/// </summary>
		private long _timeStamp;

		public UInt16 ApplicationMsgType 
		{
			get
			{
				return _applicationMsgType;
			}
			set
			{
				_applicationMsgType  = value ;
			}
		}
		public byte MajorVersion 
		{
			get
			{
				return _majorVersion;
			}
			set
			{
				_majorVersion  = value ;
			}
		}
		public byte MinorVersion 
		{
			get
			{
				return _minorVersion;
			}
			set
			{
				_minorVersion  = value ;
			}
		}
		public UInt32 MessageID 
		{
			get
			{
				return _messageID;
			}
			set
			{
				_messageID  = value ;
			}
		}
		public UInt32 ResponseID 
		{
			get
			{
				return _responseID;
			}
			set
			{
				_responseID  = value ;
			}
		}
		public long TimeStamp 
		{
			get
			{
				return _timeStamp;
			}
			set
			{
				_timeStamp  = value ;
			}
		}

		/// <summary>
		/// Leaves every field at zero, so DeSerialize can then fill the object in place.
		/// </summary>
		public VeldadexSubHeader1Entity()
		{}
		/// <summary>
		/// Sets all six properties through their setters, in the same order as the parameter list.
		/// </summary>
		public VeldadexSubHeader1Entity(UInt16 applicationMsgType,byte majorVersion,byte minorVersion,UInt32 messageID,UInt32 responseID,long timeStamp )
		{
			this.ApplicationMsgType = applicationMsgType;
			this.MajorVersion = majorVersion;
			this.MinorVersion = minorVersion;
			this.MessageID = messageID;
			this.ResponseID = responseID;
			this.TimeStamp = timeStamp;
		}

		#region iVELDADEXMessage Members
		public void DeSerialize(BinaryReader binReader)
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				ArrayList alColumnNames = parseStructure.ParseIt(binReader,typeof(VeldadexSubHeader1Entity));
				AssignValues assignValues = new AssignValues();
				assignValues.AssignVal(this,typeof(VeldadexSubHeader1Entity),alColumnNames);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}

		public byte[] Serialize()
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				return parseStructure.FormatBinStruct(this,typeof(VeldadexSubHeader1Entity));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}
		#endregion
	}
}
