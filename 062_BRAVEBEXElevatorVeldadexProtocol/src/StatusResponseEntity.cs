/*
 * Holds a single ushort response code and moves it to and from the protocol stream. DeSerialize
 * gets an ArrayList that ParseStructure.ParseIt builds from the reader for this type, and
 * AssignValues.AssignVal copies it onto this instance. Serialize goes the other way through
 * FormatBinStruct.
 */
using System;
using System.IO;
using System.Collections;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
	[Serializable()]
	public class StatusResponseEntity : iVELDADEXMessage
	{
		private ushort _responseCode;

		public ushort ResponseCode 
		{
			get
			{
				return _responseCode;
			}
			set
			{
				_responseCode  = value ;
			}
		}
		#region iVELDADEXMessage Members
		public void DeSerialize(BinaryReader binReader)
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				ArrayList alColumnNames = parseStructure.ParseIt(binReader,typeof(StatusResponseEntity));
				AssignValues assignValues = new AssignValues();
				assignValues.AssignVal(this,typeof(StatusResponseEntity),alColumnNames);
			}
			catch(Exception ex)
			{
				// The caller receives a new plain Exception with the original message and inner
				// exception.
				throw new Exception(ex.Message,ex.InnerException);
			}
		}

		public byte[] Serialize()
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				return parseStructure.FormatBinStruct(this,typeof(StatusResponseEntity));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}
		#endregion
	}
}
