/*
 * Receives a transportation reply: terminal, call type, response code, user, serving elevator and
 * deck, source, destination and transfer floors with their sides and lobbies, an arrival estimate,
 * a guidance id and a block of ACU data. DeSerialize runs the reader through
 * ParseStructure.ParseIt for this type and passes the resulting ArrayList to
 * AssignValues.AssignVal, which fills this instance. Serialize refuses to run, so the class cannot
 * be turned back into bytes.
 */
using System;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
	[Serializable()]
	public class TransportationMessage : iVELDADEXMessage
	{
		private ushort _terminalId;
		private ushort _destinationCallType;
		/// <summary>
		/// This response code is a byte, while StatusResponseEntity keeps its response code as a
		/// ushort, so moving a value between them needs a cast.
		/// </summary>
		private byte _responseCode;
		private decimal _userId;
		private byte _servingElevatorId;
		private byte _servingDeckId;
		private byte _sourceFloor;
		private byte _sourceSide;
		private byte _departureLobby;
		private byte _destinationFloor;
		private byte _destinationSide;
		private ushort _estimatedTimeOfElevatorArrival;
		private byte _transferFloor;
		private byte _transferSide;
		private byte _transferLobby;
		private byte _visualGuidanceId;
		private byte _acuDataSize;
		/// <summary>
		/// Null until assigned. Nothing in this class links its length to AcuDataSize, so whoever
		/// fills the two must keep them consistent.
		/// </summary>
		private byte[] _acuData;

		#region Public Properties



		public ushort TerminalId
		{
			get{return _terminalId;}
			set{_terminalId = value;}
		}

		public ushort DestinationCallType
		{
			get{return _destinationCallType;}
			set{_destinationCallType = value;}
		}

		public byte ResponseCode
		{
			get{return _responseCode;}
			set{_responseCode = value;}
		}

		public decimal UserId
		{
			get{return _userId;}
			set{_userId = value;}
		}

		public byte ServingElevatorId
		{
			get{return _servingElevatorId;}
			set{_servingElevatorId = value;}
		}

		public byte ServingDeckId
		{
			get{return _servingDeckId;}
			set{_servingDeckId = value;}
		}

		public byte SourceFloor
		{
			get{return _sourceFloor;}
			set{_sourceFloor = value;}
		}

		public byte SourceSide
		{
			get{return _sourceSide;}
			set{_sourceSide = value;}
		}

		public byte DepartureLobby
		{
			get{return _departureLobby;}
			set{_departureLobby = value;}
		}

		public byte DestinationFloor
		{
			get{return _destinationFloor;}
			set{_destinationFloor = value;}
		}

		public byte DestinationSide
		{
			get{return _destinationSide;}
			set{_destinationSide = value;}
		}

		public ushort EstimatedTimeOfElevatorArrival
		{
			get{return _estimatedTimeOfElevatorArrival;}
			set{_estimatedTimeOfElevatorArrival = value;}
		}

		public byte TransferFloor
		{
			get{return _transferFloor;}
			set{_transferFloor = value;}
		}

		public byte TransferSide
		{
			get{return _transferSide;}
			set{_transferSide = value;}
		}

		public byte TransferLobby
		{
			get{return _transferLobby;}
			set{_transferLobby = value;}
		}

		public byte VisualGuidanceId
		{
			get{return _visualGuidanceId;}
			set{_visualGuidanceId = value;}
		}

		public byte AcuDataSize
		{
			get{return _acuDataSize;}
			set{_acuDataSize = value;}
		}

		public byte[] AcuData
		{
			get{return _acuData;}
			set{_acuData = value;}
		}

		#endregion

		#region iVELDADEXMessage Members

		public void DeSerialize(System.IO.BinaryReader binReader)
		{
			try
			{
				ParseStructure parseStructure = new ParseStructure();
				System.Collections.ArrayList alColumnNames = parseStructure.ParseIt(binReader,typeof(TransportationMessage));
				AssignValues assignValues = new AssignValues();
				// AssignVal writes the parsed values onto this object, so the instance is changed
				// in place and no new one is returned.
				assignValues.AssignVal(this,typeof(TransportationMessage),alColumnNames);
			}
			catch(Exception ex)
			{
				throw new Exception(ex.Message,ex.InnerException);
			}
		}

		public byte[] Serialize()
		{
			// Always throws, because this message is only decoded from a stream.
			throw new NotSupportedException();
		}


		#endregion
	}
}
