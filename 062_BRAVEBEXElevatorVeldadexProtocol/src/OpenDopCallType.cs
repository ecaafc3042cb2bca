/*
 * Holds a DOP id, its floor id, an open timeout, a user id and a count of call types, and turns
 * them into bytes for sending. Serialize passes the object and its own type to
 * ParseStructure.FormatBinStruct. Reading from a stream is refused, so the class only carries data
 * outward.
 */
using System;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
	[Serializable()]
	public class OpenDopCallType : iVELDADEXMessage
	{

		#region Private Variables
	    private byte _dopId;
		private ushort _dopFloorId;
        private ushort _openTimeOut;
        private decimal _userId;
        private byte _numberOfCallTypes;
		
		#endregion
		#region Public Properties
		public byte DopId
		{
			get{return _dopId;}
			set{_dopId = value;}
		}

		public ushort DopFloorId
		{
			get{return _dopFloorId;}
			set{_dopFloorId = value;}
		}

		public ushort OpenTimeOut
		{
			get{return _openTimeOut;}
			set{_openTimeOut = value;}
		}

		public decimal UserId
		{
			get{return _userId;}
			set{_userId = value;}
		}

		public byte NumberOfCallTypes
		{
			get{return _numberOfCallTypes;}
			set{_numberOfCallTypes = value;}
		}
		#endregion
		#region Construction & Finalization
		/// <summary>
		/// This is the only constructor, so every field must be supplied when the object is
		/// created.
		/// </summary>
		public OpenDopCallType(byte dopId,ushort dopFloorId,ushort openTimeOut,decimal userId,byte numberOfCallTypes)
		{
			this.DopId = dopId;
			this.DopFloorId = dopFloorId;
			this.OpenTimeOut = openTimeOut;
			this.UserId = userId;
			this.NumberOfCallTypes = numberOfCallTypes;
		}
		#endregion
		#region iVELDADEXMessage Members

		public void DeSerialize(System.IO.BinaryReader binReader)
		{
			// Always throws, because instances come from the constructor and are never read back
			// from a BinaryReader.
			throw new NotSupportedException();
		}

		public byte[] Serialize()
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				return parseStructure.FormatBinStruct(this,typeof(OpenDopCallType));
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}
		#endregion
	}
}
