/*
 * Wraps a single long timestamp and moves it to and from bytes. It uses the same ParseStructure
 * and AssignValues helpers as the other entities, keyed on this class's own type.
 */
using System;
using System.IO;
using System.Collections;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
	/// <summary>
	/// Carries only a timestamp, unlike VeldadexSubHeader1Entity, which also holds message type,
	/// version and message and response IDs.
	/// </summary>
	[Serializable()]
	public class VeldadexSubHeader3Entity : iVELDADEXMessage
	{
		
		private long _timeStamp;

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
		/// Fields start at zero. Create the object with this constructor before calling
		/// DeSerialize, which writes into the existing object.
		/// </summary>
		public VeldadexSubHeader3Entity()
		{}
		public VeldadexSubHeader3Entity(long timeStamp )
		{
			this.TimeStamp = timeStamp;
		}

		#region iVELDADEXMessage Members
		public void DeSerialize(BinaryReader binReader)
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				ArrayList alColumnNames = parseStructure.ParseIt(binReader,typeof(VeldadexSubHeader3Entity));
				AssignValues assignValues = new AssignValues();
				assignValues.AssignVal(this,typeof(VeldadexSubHeader3Entity),alColumnNames);
			}
			catch(Exception ex)
			{
				// Rethrows as a plain Exception carrying only the original message and inner
				// exception, so catch blocks cannot match on the original exception type.
				throw new Exception(ex.Message,ex.InnerException);
			}
		}

		public byte[] Serialize()
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				return parseStructure.FormatBinStruct(this,typeof(VeldadexSubHeader3Entity));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}
		#endregion
	}
}
