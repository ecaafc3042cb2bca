/*
 * Builds outgoing binary frames for an elevator link and parses incoming ones. Each Create method
 * follows the same steps. It serializes a sub header, which is VeldadexSubHeader1Entity, the RCGIF
 * variant, or VeldadexSubHeader3Entity for heartbeats, and then any command body. Next it builds a
 * HeaderEntity whose length field counts the 9-byte header plus those parts. Finally it
 * concatenates header, sub header and body with CommonUtilClass.Combine. The header is created
 * last because its length depends on the serialized parts, yet it is placed first in the output.
 * Each Parse method reads the same layout back from a BinaryReader in a fixed order and returns
 * the entities in a list in that order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;

namespace BRAVEBEX.Elevator.Veldadex.ProtocolMessages
{
    /// <summary>
    /// Sealed with a private constructor, so the only way to get an instance is Instance(); the
    /// class keeps no per-call data, so every method's result depends only on its arguments and the
    /// current timestamp.
    /// </summary>
    public sealed class ProtocolLib
    {
        /// <summary>
        /// Byte count added for the HeaderEntity itself in every computed frame length, so the
        /// header's length field covers the whole frame; for example a 20-byte sub header and a
        /// 5-byte body give 9 + 20 + 5 = 34.
        /// </summary>
        private const int _headerLength = 9;

        /// <summary>
        /// Declared volatile so a thread that reads a non-null reference here also sees the
        /// object's construction completed.
        /// </summary>
        private static volatile ProtocolLib _instance;

        /// <summary>
        /// Returns the one shared instance, creating it on first call while holding a lock on the
        /// ProtocolLib type object.
        /// </summary>
        public static ProtocolLib Instance()
        {
            if (_instance == null)
            {
                lock (typeof(ProtocolLib))
                {
                    _instance = new ProtocolLib();
                }
            }
            return _instance;
        }

        private ProtocolLib() { }

        public byte[] CreateHeartBEATCommand()
        {
            byte[] bReturn = null;
            // Any failure is rethrown as a plain Exception that carries the caught message and the
            // caught exception's InnerException, not the caught exception itself, so callers
            // cannot catch the original exception type; every method in this class wraps its work
            // the same way.
            try
            {
                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8002
                 * ReceiverProtocolCodes=0x8002
                 */
                HeaderEntity header = new HeaderEntity(0x81, 17, 0x8002, 0x8002);
                // The length 17 given to the header above is a literal rather than summed from
                // serialized parts as in the other builders, so it has to equal the header size
                // plus the serialized VeldadexSubHeader3Entity size and must be changed if either
                // entity changes size.
                byte[] bHeader = header.Serialize();

                // The heartbeat carries only a timestamp sub header: no command code, version or
                // message IDs, and no body.
                VeldadexSubHeader3Entity subHeader3 = new VeldadexSubHeader3Entity(CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader3 = subHeader3.Serialize();

                // Header first, then sub header; the receiver reads the header to learn the frame
                // length before anything else.
                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader3);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }

            return bReturn;
        }

        /// <summary>
        /// Frames a single DOP message: the body holds only the DOP id, the floor id and the
        /// message id, serialized by DOPMessageEntity.
        /// </summary>
        public byte[] CreateDOPCommand(byte majorVersion, byte minorVersion, uint senderMessageID,
            uint senderResponseID, byte dopId, ushort dopFloorId, ushort dopMessageId)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8002
                 * ReceiverProtocolCodes=0x8003
                 * DopCommand Code=0x0009
                 */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0009, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                // Both sub header and body are serialized before the header so their byte counts
                // are known when the header length is computed below.
                byte[] bSubHeader1 = subHeader1.Serialize();

                DOPMessageEntity dopMessage = new DOPMessageEntity(dopId, dopFloorId, dopMessageId);
                byte[] bDOPMessage = dopMessage.Serialize();

                // Length covers the whole frame, header included: _headerLength plus the two
                // serialized arrays, cast to uint.
                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bDOPMessage.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bDOPMessage);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Sends one access mask for a single DOP identified by dopId and dopFloorId; accessMask is
        /// passed to DOPDefaultMaskEntity unchanged, together with systemState and OpenEvents.
        /// </summary>
        public byte[] CreateDOPDefaultMaskCommand(byte majorVersion, byte minorVersion, uint senderMessageID, uint senderResponseID,
            byte systemState, byte dopId, ushort dopFloorId, uint[] accessMask, ushort OpenEvents)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                * SenderProtocolCodes=0x8002
                * ReceiverProtocolCodes=0x8003
                * DopMask Command Code=0x0003
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0003, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                int attrCount = accessMask.Length;
                // Mask position is fixed at 0x00 for this command, so the entity always receives
                // position zero.
                byte _mask_position = 0x00;
                DOPDefaultMaskEntity dopDefaultMask =
                    new DOPDefaultMaskEntity(systemState, _mask_position, dopId, dopFloorId, OpenEvents, accessMask);                
                byte[] bdopDefaultMask = dopDefaultMask.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bdopDefaultMask.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bdopDefaultMask);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Frames a DOP mask split by call type: after the sub header comes one DOPSpecificMask
        /// record, then one CallTypeSpecific block per dictionary entry, each holding a per-floor
        /// uint mask taken from the entry's Mask or DisconnectedMask.
        /// </summary>
        public byte[] CreateDopDefaultMaskWithCallTypeCommand(byte majorVersion, byte minorVersion, uint senderMessageId, uint senderResponseId,
            byte systemState, byte dopId, ushort dopFloorId, byte numberOfCallTypes, ConcurrentDictionary<int, CallTypeStructure> callTypeData,    int numberOfFloors)
        {
            byte[] byteReturn = null;
            try
            {
                /*
                * FrameType = 0x81
                * SenderProtocolCodes = 0x8002
                * ReceiverProtocolCodes = 0x8003            
                * DopMaskWithCommandType = 0x000A
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x000A, majorVersion, minorVersion,
                    senderMessageId, senderResponseId, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                // numberOfCallTypes is written exactly as passed; it is not compared with
                // callTypeData.Count here.
                DOPSpecificMask dopSpecificMask = new DOPSpecificMask(systemState, dopId, dopFloorId, numberOfCallTypes);
                byte[] bdopDefaultMaskWithCallTupe = dopSpecificMask.Serialize();

                // Starts as one zero byte. The first loop pass resizes it to exactly that entry's
                // length and overwrites from offset 0, so with one or more entries no stray byte
                // remains. With an empty dictionary the single zero byte is kept, appended to the
                // frame and counted in the header length.
                byte[] bCallTypeSpecific = new byte[1];
                int countBytesCallTypeSpecific = 0;

                // Entries are written in the dictionary's enumeration order, which
                // ConcurrentDictionary does not guarantee to follow key order.
                foreach (KeyValuePair<int, CallTypeStructure> callType in callTypeData)
                {
                    // One uint per floor; the chosen byte mask must hold at least numberOfFloors
                    // elements or Array.Copy throws ArgumentException, and any extra elements are
                    // ignored.
                    uint[]  attributeMask = new uint[numberOfFloors];
                    // A systemState of 2 selects Mask and any other value selects
                    // DisconnectedMask. Array.Copy widens each byte to a uint, so numberOfFloors 3
                    // with Mask {1, 0, 1} gives {1u, 0u, 1u}.
                    if (systemState == 2)
                    {
                        Array.Copy(callType.Value.Mask, attributeMask, numberOfFloors);
                    }
                    else { Array.Copy(callType.Value.DisconnectedMask, attributeMask, numberOfFloors); }

                    // CallTypeId is truncated to a byte; the count written is the floor count,
                    // cast to ushort.
                    CallTypeSpecific callTypeValues = new CallTypeSpecific((byte)callType.Value.CallTypeId, (ushort)attributeMask.Length, attributeMask);
                    byte[] bCallTypure = callTypeValues.Serialize();

                    // Appends this entry by growing the buffer to old length plus entry length and
                    // copying at the old end. With two 20-byte entries, the first pass resizes 1
                    // byte to 20 and copies at 0, and the second resizes to 40 and copies at 20.
                    Array.Resize(ref bCallTypeSpecific,(bCallTypure.Length + countBytesCallTypeSpecific));
                    Buffer.BlockCopy(bCallTypure, 0, bCallTypeSpecific, countBytesCallTypeSpecific, bCallTypure.Length);
                    // The next entry's write offset is the buffer's current length.
                    countBytesCallTypeSpecific = bCallTypeSpecific.Length;
                }

                // Length counts all four parts, including every call-type block collected above.
                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bdopDefaultMaskWithCallTupe.Length + 
                    bCallTypeSpecific.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

               byteReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, 
                   bdopDefaultMaskWithCallTupe, bCallTypeSpecific);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return byteReturn;
        }

        /// <summary>
        /// COP version of the default mask: it targets an elevator by elevatorId and groupId
        /// instead of a DOP and floor, and passes accessMask and OpenEvents through to
        /// COPDefaultMask.
        /// </summary>
        public byte[] CreateCOPDefaultMaskCommand(byte majorVersion, byte minorVersion, uint senderMessageID, uint senderResponseID,
            byte systemState, byte elevatorId, byte groupId, uint[] accessMask, ushort OpenEvents)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                * SenderProtocolCodes=0x8002
                * ReceiverProtocolCodes=0x8003
                * CopMask Command Code=0x0005
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0005, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                int attrCount = accessMask.Length;
                // Mask position is fixed at 0x00, as in the DOP default mask.
                byte _mask_position = 0x00;
                COPDefaultMask copDefaultMask =
                    new COPDefaultMask(systemState, _mask_position, elevatorId, groupId, OpenEvents, accessMask);
                byte[] bcopDefaultMask = copDefaultMask.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bcopDefaultMask.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bcopDefaultMask);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Sends a single mask for all DOPs with no DOP or floor id: the body is systemState, a
        /// zero mask position, the mask count and the mask values.
        /// </summary>
        public byte[] CreateDOPGlobalMaskCommand(byte majorVersion, byte minorVersion, uint senderMessageID, uint senderResponseID,
            byte systemState, uint[] accessMask, ushort OpenEvents)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                * SenderProtocolCodes=0x8002
                * ReceiverProtocolCodes=0x8003
                * Dop Global Mask Command Code=0x0001
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0001, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                // The count is the mask length cast to ushort, so a mask of 65,536 or more entries
                // wraps; 65,536 becomes 0 and 65,537 becomes 1.
                ushort attrCount = (ushort)accessMask.Length;
                byte _mask_position = 0x00;
                DOPOrCOPGlobalDefaultMaskEntity dopGlobalMask =
                    new DOPOrCOPGlobalDefaultMaskEntity(systemState, _mask_position, attrCount, accessMask);
                byte[] bdopGlobalMask = dopGlobalMask.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bdopGlobalMask.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bdopGlobalMask);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Uses the same body type, DOPOrCOPGlobalDefaultMaskEntity, and the same layout as
        /// CreateDOPGlobalMaskCommand; only the command code in the sub header differs.
        /// </summary>
        public byte[] CreateCOPGlobalMaskCommand(byte majorVersion, byte minorVersion, uint senderMessageID, uint senderResponseID,
            byte systemState, uint[] accessMask, ushort OpenEvents)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                * SenderProtocolCodes=0x8002
                * ReceiverProtocolCodes=0x8003
                * Cop Global Mask Command Code=0x0002
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0002, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                // Same ushort truncation of the mask count as in the DOP global mask.
                ushort attrCount = (ushort)accessMask.Length;
                byte _mask_position = 0x00;
                DOPOrCOPGlobalDefaultMaskEntity copGlobalMask =
                    new DOPOrCOPGlobalDefaultMaskEntity(systemState, _mask_position, attrCount, accessMask);
                byte[] bcopGlobalMask = copGlobalMask.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bcopGlobalMask.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bcopGlobalMask);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Frames a DOP open request. DOPOpenEntity receives the DOP and floor ids, the timeout,
        /// the user id as a decimal, landingOpens, and the openEvents array as given.
        /// </summary>
        public byte[] CreateDopOpenCommand(byte majorVersion, byte minorVersion, uint senderMessageID,
            uint senderResponseID, ushort openTimeOut, decimal userId, byte dopId,
            ushort dopFloorId, uint[] openEvents, ushort landingOpens)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                 * SenderProtocolCodes = 0x8002
                 * ReceiverProtocolCodes = 0x8003
                 * Dop Open Command Code = 0x0004
                 */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0004, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                int countValues = openEvents.Length;

                DOPOpenEntity dopOpen = new DOPOpenEntity(dopId, dopFloorId, openTimeOut, userId, landingOpens, openEvents);
                byte[] bdopOpen = dopOpen.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bdopOpen.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bdopOpen);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Frames a DOP open request split by call type: an OpenDopCallType record, then for each
        /// dictionary entry a call-type record followed by two attributes, the floor mask (code
        /// 0x0001) and the lift list (code 0x0002).
        /// </summary>
        public byte[] CreateDopOpenCallTypeCommand(byte majorVersion, byte minorVersion, uint senderMessageID,
            uint senderResponseID, ushort openTimeOut, decimal userId, byte dopId, ushort dopFloorId,
            ConcurrentDictionary<int, ClearanceCallTypeStructure> clearanceCallType)
        {
            byte[] bReturn = null;
            byte numberOfDopOpenCalltypes = 0;
            try
            {
                /*
                * FrameType=0x81
                * SenderProtocolCodes=0x8002
                * ReceiverProtocolCodes=0x8003
                * Dop Open Call type Code=0x000B
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x000B, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                // The entry count is cast to byte, so counts above 255 wrap. A single entry is
                // written as 0 rather than 1: 1 entry gives 0, 3 entries give 3.
                numberOfDopOpenCalltypes = (byte)(clearanceCallType.Count);
                if (clearanceCallType.Count == 1) { numberOfDopOpenCalltypes = 0; }

                OpenDopCallType dopCallTypeOpen = new OpenDopCallType(dopId, dopFloorId, openTimeOut, userId, numberOfDopOpenCalltypes);
                byte[] bDopCallTypeOpen = dopCallTypeOpen.Serialize();

                // Same one-byte start and resize-append scheme as in
                // CreateDopDefaultMaskWithCallTypeCommand; an empty dictionary leaves one zero
                // byte that is still sent and counted.
                byte[] bCallTypes = new byte[1];
                int countBytesForCallTypes = 0;

                // Entries are emitted in the ConcurrentDictionary's enumeration order; each entry
                // contributes the call-type record, then the mask attribute, then the lift
                // attribute.
                foreach (KeyValuePair<int, ClearanceCallTypeStructure> localClearanceCallType in clearanceCallType)
                {
                    // attribute write code starts from here

                    /*
                     * Attribute Code=0x0001
                     * Attribute Length=number of floors. 
                     * Here we are using sizeof(ushort)
                     * +(number of floors*sizeof(uint)) 
                     * +(sizeof(byte))+(number of lifts*sizeof(byte))
                     */

                    // write attribute for mask
                    AttributeForMask attrMask = new AttributeForMask(0x0001, (ushort)((localClearanceCallType.Value.FinalMask).ToArray().Length), (localClearanceCallType.Value.FinalMask).ToArray());
                    // The mask attribute carries FinalMask as a uint array with its element count
                    // cast to ushort; a null FinalMask throws at ToArray.
                    byte[] bAttrMask = attrMask.Serialize();

                    // write attribute for number of lifts
                    byte[] bLifts = localClearanceCallType.Value.Lifts.Where(n => n != 0x00).ToArray();

                    // Zero bytes are removed from Lifts before counting, so {1, 0, 3, 0} gives a
                    // count of 2 and the bytes {1, 3}; the count is cast to byte.
                    AttributeForLift attrLifts = new AttributeForLift(0x0002, (byte)bLifts.Length, bLifts);
                    byte[] bAttrLifts = attrLifts.Serialize();

                    // Mask attribute first, then lift attribute; this is the order the call-type
                    // record's length covers.
                    byte[] bAtributes = CommonUtilClass.Combine(bAttrMask, bAttrLifts);
                  
                    /*
                     * Finally write call type
                     */
                    CallTypeAttributeForOpenDop callTypeAttribute = new CallTypeAttributeForOpenDop((byte)localClearanceCallType.Value.CallTypeId,
                        (byte)localClearanceCallType.Value.CallTypeOverride, 0x02, (ushort)(bAttrMask.Length + bAttrLifts.Length));
                    // The call-type record above gets CallTypeId and CallTypeOverride truncated to
                    // byte, and its last argument is the combined byte length of the two
                    // serialized attributes, so it can only be built after they exist.
                    byte[] bCallTypeAttribute = callTypeAttribute.Serialize();

                    // Each call-type record directly precedes its own attributes.
                    byte[] bMessage = CommonUtilClass.Combine(bCallTypeAttribute, bAtributes);
                    Array.Resize(ref bCallTypes, (bMessage.Length + countBytesForCallTypes));
                    Buffer.BlockCopy(bMessage, 0, bCallTypes, countBytesForCallTypes, bMessage.Length);
                    // Next write offset is the current buffer length, as in the
                    // mask-with-call-type builder.
                    countBytesForCallTypes = bCallTypes.Length;
                }

                // Length counts header, sub header, the OpenDopCallType record and all appended
                // call-type blocks.
                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bDopCallTypeOpen.Length + bCallTypes.Length),
                    0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bDopCallTypeOpen, bCallTypes);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// COP version of the open request: it targets an elevator by elevatorId and groupId, and
        /// COPOpen receives the timeout, user id, landingOpens and openEvents unchanged.
        /// </summary>
        public byte[] CreateCopOpenCommand(byte majorVersion, byte minorVersion, uint senderMessageID,
            uint senderResponseID, ushort openTimeOut, decimal userId, byte elevatorId, byte groupId,
            uint[] openEvents, ushort landingOpens)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                * SenderProtocolCodes = 0x8002
                * ReceiverProtocolCodes=0x8003
                * Cop Open Command Code = 0x0006
                */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(0x0006, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                int countValues = openEvents.Length;
               
                COPOpen copOpen =
                    new COPOpen(elevatorId, groupId, openTimeOut, userId, landingOpens, openEvents);
                byte[] bcopOpen = copOpen.Serialize();              

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bcopOpen.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bcopOpen);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Frames a disconnect notification whose only body is the reason code.
        /// </summary>
        public byte[] CreateDisConnectCommand(byte majorVersion, byte minorVersion,
            uint senderMessageID, uint senderResponseID, CommonUtilClass.ReasonOfDisconnect reason)
        {
            byte[] bReturn = null;
            try
            {

                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8002
                 * ReceiverProtocolCodes=0x8003
                 * DisConnect Notification Command Code=102
                 */
                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity(102, majorVersion, minorVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                // The enum is cast to ushort and BitConverter writes it in the machine's byte
                // order (little-endian on x86 and x64), so the body is always 2 bytes.
                byte[] bReason = BitConverter.GetBytes((ushort)reason);

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bReason.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bReason);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Disconnect notification built with the RCGIF sub header, which takes a single ushort
        /// protocol version instead of a major and minor byte; the body is again the 2-byte reason.
        /// </summary>
        public byte[] CreateEDADisConnectCommand(ushort protocolVersion, uint senderMessageID, uint senderResponseID, CommonUtilClass.ReasonOfDisconnect reason)
        {
            byte[] bReturn = null;
            try
            {

                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8000
                 * ReceiverProtocolCodes=0x8000                 
                 * DisConnect Notification Command Code=102
                 */
                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity(102, protocolVersion, senderMessageID, senderResponseID,

                    CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                byte[] bReason = BitConverter.GetBytes((ushort)reason);

                // Here both sender and receiver protocol codes are 0x8000.
                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bReason.Length), 0x8000, 0x8000);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bReason);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Heartbeat with sender 0x8000 and receiver 0x8002; otherwise it matches
        /// CreateHeartBEATCommand, including the literal length 17.
        /// </summary>
        public byte[] CreateRCGIFHeartBEATCommand()
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8000
                 * ReceiverProtocolCodes=0x8002
                 */
                HeaderEntity header = new HeaderEntity(0x81, 17, 0x8000, 0x8002);
                byte[] bHeader = header.Serialize();

                VeldadexSubHeader3Entity subHeader3 = new VeldadexSubHeader3Entity(CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader3 = subHeader3.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader3);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Frames a destination call. It uses the RCGIF sub header with a byte protocol version,
        /// and every call field is passed unchanged to DestinationCall, which decides the body
        /// layout.
        /// </summary>
        public byte[] CreateDestinationCallCommand(byte protocolVersion, uint senderMessageID, uint senderResponseID, ushort terminalid,
            ushort destinationCallType, byte callState, decimal userId, byte sourceFloor, byte sourceSide, byte destinationFloor, byte destinationSide,
            byte numberOfPassengers, byte lifts)
        {
            byte[] bReturn = null;
            try
            {
                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8000
                 * ReceiverProtocolCodes=0x8000                 
                 * Destination Call Command Code=0x0001
                 */
                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity(0x0001, protocolVersion,
                    senderMessageID, senderResponseID, CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                DestinationCall destinationCall = new DestinationCall(terminalid, destinationCallType, callState, userId, sourceFloor,
                    sourceSide, destinationFloor, destinationSide, numberOfPassengers, lifts);
                byte[] bdestinationCall = destinationCall.Serialize();

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bdestinationCall.Length), 0x8000, 0x8000);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bdestinationCall);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Disconnect with the RCGIF sub header and a byte protocol version. The header uses
        /// protocol codes 0x8002 and 0x8003, the same as CreateDisConnectCommand, not 0x8000 as in
        /// CreateEDADisConnectCommand.
        /// </summary>
        public byte[] CreateRCGIFDisConnectCommand(byte protocolVersion, uint senderMessageID, uint senderResponseID, CommonUtilClass.ReasonOfDisconnect reason)
        {
            byte[] bReturn = null;
            try
            {

                /*
                 * FrameType=0x81
                 * SenderProtocolCodes=0x8002
                 * ReceiverProtocolCodes=0x8003
                 * DisConnect Notification Command Code=102
                 */
                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity(102, protocolVersion, senderMessageID, senderResponseID,
                    CommonUtilClass.NowTimeStamp());
                byte[] bSubHeader1 = subHeader1.Serialize();

                byte[] bReason = BitConverter.GetBytes((ushort)reason);

                HeaderEntity header = new HeaderEntity(0x81, (uint)(_headerLength + bSubHeader1.Length + bReason.Length), 0x8002, 0x8003);
                byte[] bHeader = header.Serialize();

                bReturn = CommonUtilClass.Combine(bHeader, bSubHeader1, bReason);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return bReturn;
        }

        /// <summary>
        /// Reads header, VeldadexSubHeader1Entity and StatusResponseEntity from the reader's
        /// current position, in that order. They are returned at list indexes 0, 1 and 2, so
        /// callers cast by position. The reads are identical to ParseResponseCommand.
        /// </summary>
        public List<Object> ParseDisConnectCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                StatusResponseEntity statusResponse = new StatusResponseEntity();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);

            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// Same three reads as the other Parse methods, with a DOPClosedEntity as the body at index
        /// 2.
        /// </summary>
        public List<Object> ParseDOPClosedCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                DOPClosedEntity statusResponse = new DOPClosedEntity();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);

            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// Same layout as ParseDOPClosedCommand, with a COPClosed body at index 2.
        /// </summary>
        public List<Object> ParseCOPClosedCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);
                            
                COPClosed statusResponse= new COPClosed();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// Header, sub header 1 and a status response, returned at indexes 0 to 2; the stream must
        /// be positioned at the start of a frame.
        /// </summary>
        public List<Object> ParseResponseCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexSubHeader1Entity subHeader1 = new VeldadexSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                StatusResponseEntity statusResponse = new StatusResponseEntity();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// A heartbeat has no body, so the list holds only two entries: the header and the
        /// VeldadexSubHeader3Entity with its timestamp.
        /// </summary>
        public List<Object> ParseHeartBEATCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexSubHeader3Entity subHeader3 = new VeldadexSubHeader3Entity();
                subHeader3.DeSerialize(binReader);
                lstEntities.Add(subHeader3);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// Like ParseDisConnectCommand but reads the RCGIF sub header, so it must be used for
        /// frames built with that sub header.
        /// </summary>
        public List<Object> ParseRCGIFDisConnectCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                StatusResponseEntity statusResponse = new StatusResponseEntity();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);

            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// RCGIF counterpart of ParseResponseCommand: header, RCGIF sub header and status response,
        /// at indexes 0 to 2.
        /// </summary>
        public List<Object> ParseRCGIFResponseCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                StatusResponseEntity statusResponse = new StatusResponseEntity();
                statusResponse.DeSerialize(binReader);
                lstEntities.Add(statusResponse);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

        /// <summary>
        /// Reads a transportation message behind an RCGIF sub header; the TransportationMessage is
        /// at index 2.
        /// </summary>
        public List<Object> ParseTransportationMessageCommand(BinaryReader binReader)
        {
            List<Object> lstEntities = new List<object>();
            try
            {
                HeaderEntity header = new HeaderEntity();
                header.DeSerialize(binReader);
                lstEntities.Add(header);

                VeldadexRCGIFSubHeader1Entity subHeader1 = new VeldadexRCGIFSubHeader1Entity();
                subHeader1.DeSerialize(binReader);
                lstEntities.Add(subHeader1);

                TransportationMessage transportationMessage = new TransportationMessage();
                transportationMessage.DeSerialize(binReader);
                lstEntities.Add(transportationMessage);
            }
            catch (Exception ex) { throw new Exception(ex.Message, ex.InnerException); }
            return lstEntities;
        }

    }
}
