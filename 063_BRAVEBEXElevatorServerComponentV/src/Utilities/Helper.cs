/*
 * Static helpers for the elevator server that merge stored landing-matrix records into 255-byte
 * per-landing masks, pack those masks into lists of landing numbers with flag bits, and do small
 * conversions for card messages, communication status, kiosk IDs and enum strings. The aggregate
 * methods load data service objects through lookup helpers for matrix maps, default matrices and
 * schedules. They pad each matrix to 255 bytes and bitwise-OR them together, so a bit set by any
 * source stays set in the result. The 255-byte masks they build have the shape
 * GetLandingMatrixStructure and GetDopLandingMatrixStructure read. The class has no fields, so
 * calls share no state and need no set order.
 */
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.Concurrent;
using BRAVEBEX.Elevator.Veldadex.ProtocolMessages.Utilities;
using BRAVEBEX.Elevator.ServerComponent.Veldadex.ServerObjects;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.VeldadexDataServiceObjects;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using System.Diagnostics;
using System.Globalization;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;
using static BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities.Enums;


namespace BRAVEBEX.Elevator.ServerComponent.Veldadex.Utilities
{
    /// <summary>
    /// This class implements helper functions
    /// </summary>
    internal static class Helper
    {
        // Find Clearance Matrix based on Personnel
        public static ClearanceLandingMatrixObject GetClearanceLandingMatrixByPersonnel(ObjectKey personnelObjectKey)
        {
            // An `as` cast, so a key that is not an ObjectIdentifier gives null here and the next
            // line throws a NullReferenceException.
            var selectedKey = (personnelObjectKey as ObjectIdentifier);
            var values = (object[])selectedKey.Values;
            // Only the first key value is used as the personnel ID; any further values in the key
            // are ignored.
            var selectedPersonnelValue = values[0];
            // Runs a parameterised query for the matrix whose PersonnelID equals that value. The
            // result is null when nothing is found or the object is of another type.
            return LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.FindObject(typeof(ClearanceLandingMatrixObject), "PersonnelID = ?", new object[] { selectedPersonnelValue }, false) as ClearanceLandingMatrixObject;
        }

        /// <summary>
        /// Packs a per-landing mask into one uint per landing that has a nonzero entry. The low
        /// bits hold the landing number (index plus one). Bit 24 is set for value 1, bit 25 for
        /// value 2, and both for value 3. The array must hold at least 255 entries or the loop
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static List<uint> GetLandingMatrixStructure(byte[] LandingValues)
        {
            var GroupLandingValues = new List<uint>();
            for (uint i = 0; i < 255; i++)
            {
                // Landing numbers start at 1, so index 0 becomes landing 1 and index 254 becomes
                // landing 255. These fit well below bit 24 and never touch the flag bits.
                uint tmp = i + 1;
                if (LandingValues[i] != 0)
                {
                    if (LandingValues[i] == 3)
                    {
                        tmp |= (1 << 24);
                        tmp |= (1 << 25);
                    }
                    else if (LandingValues[i] == 1 || LandingValues[i] == 2)
                    {
                        // Example: LandingValues[4] == 2 gives tmp = 5 | (1 << 25) = 0x02000005.
                        // Any other nonzero value, such as 4, still adds the landing with no flag
                        // bits.
                        tmp |= (uint)(1 << (LandingValues[i] == 1 ? 24 : 25));
                    }
                    // Zero entries are skipped, so an all-zero mask gives an empty list.
                    GroupLandingValues.Add(tmp);
                }
            }
            return GroupLandingValues;
        }

        /// <summary>
        /// Applies the same packing as GetLandingMatrixStructure to each call type's Mask and
        /// stores the list in FinalMask. The structures in the passed dictionary are changed in
        /// place, and the same dictionary is returned. Each Mask needs at least 255 entries.
        /// </summary>
        public static ConcurrentDictionary<int, ClearanceCallTypeStructure> GetDopLandingMatrixStructure(ConcurrentDictionary<int, ClearanceCallTypeStructure> callTypeLandingValues)
        {
            foreach (KeyValuePair<int, ClearanceCallTypeStructure> pair in callTypeLandingValues)
            {
                var GroupLandingValues = new List<uint>();
                for (uint i = 0; i < 255; i++)
                {
                    uint tmp = i + 1;
                    if (pair.Value.Mask[i] != 0)
                    {
                        if (pair.Value.Mask[i] == 3)
                        {
                            tmp |= (1 << 24);
                            tmp |= (1 << 25);
                        }
                        else if (pair.Value.Mask[i] == 1 || pair.Value.Mask[i] == 2)
                        {
                            tmp |= (uint)(1 << (pair.Value.Mask[i] == 1 ? 24 : 25));
                        }
                        GroupLandingValues.Add(tmp);
                    }
                }
                // Writes through the dictionary indexer; it reaches the same object as pair.Value.
                callTypeLandingValues[pair.Key].FinalMask = GroupLandingValues;
            }
            return callTypeLandingValues;
        }

        /// <summary>
        /// ORs the landing values of every clearance matrix into one 255-byte mask. A null array
        /// returns null, and an empty array returns 255 zeros. Bytes past index 254 in a longer
        /// source are ignored.
        /// </summary>
        public static byte[] AggregateLandingMatrices(CoreDSO[] coreDSOs)
        {
            byte[] AggregatedLandingMatrixValues = new byte[255];

            if (coreDSOs == null) { return null; }

            for (int i = 0; i < coreDSOs.Length; i++)
            {
                // Any element that does not convert to a VeldadexESClearanceLandingMatrix fails
                // the cast chain and throws, because there is no null check or catch here.
                byte[] TempLandingValues = (byte[])((ClearanceLandingMatrix)(coreDSOs[i].ToDataServiceObject() as VeldadexESClearanceLandingMatrix)).LandingMatrixValues;
                if (TempLandingValues.Length < 255)
                {
                    // Zero-padding a shorter array lets the fixed 255-step loop below run without
                    // going out of range. Missing landings add no bits to the OR.
                    Array.Resize(ref TempLandingValues, 255);
                }

                for (int j = 0; j < 255; j++)
                {
                    // OR keeps every bit set by any matrix. Example: 0x01 from one matrix and 0x02
                    // from another give 0x03 for that landing.
                    AggregatedLandingMatrixValues[j] = (byte)(AggregatedLandingMatrixValues[j] | TempLandingValues[j]);
                }
            }

            return AggregatedLandingMatrixValues;
        }

        /// <summary>
        /// Follows each DOP clearance matrix to its matrix maps, then to the default matrix each
        /// map names, and ORs all of those into one 255-byte mask. Call types are ignored here,
        /// unlike in AggregateDopLandingMatrices.
        /// </summary>
        public static byte[] AggregateLandingMatricesForEliV1(CoreDSO[] coreDSOs)
        {
            byte[] AggregatedLandingMatrixValues = new byte[255];

            if (coreDSOs == null) { return null; }

            foreach (CoreDSO coreDso in coreDSOs)
            {
                VeldadexESDOPClearanceLandingMatrix dopDso = coreDso.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix;
                // Elements of another type are skipped rather than failing the whole aggregation.
                if (dopDso == null) { continue; }

                CoreDSO[] coreDsos = DopClearanceLandingMatrixMap.FindLandingMatrixDopObject(dopDso.ObjectID);
                if (coreDsos == null) { continue; }

                foreach (CoreDSO dso in coreDsos)
                {
                    VeldadexESDOPClearanceLandingMatrixMap dsoLmr = dso.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrixMap;
                    if (dsoLmr == null) { continue; }
                    // A LandingMatrixID of zero or below is treated as "no matrix" and skipped
                    // before any lookup.
                    if (dsoLmr.LandingMatrixID <= 0) { continue; }

                    VeldadexESDefaultLandingMatrix lormeTroSdlm = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dsoLmr.LandingMatrixID);
                    if (lormeTroSdlm == null) { continue; }

                    byte[] TempLandingValues = (byte[])lormeTroSdlm.LandingMatrixValues;
                    if (TempLandingValues.Length < 255)
                    {
                        Array.Resize(ref TempLandingValues, 255);
                    }

                    for (int j = 0; j < 255; j++)
                    {
                        AggregatedLandingMatrixValues[j] = (byte)(AggregatedLandingMatrixValues[j] | TempLandingValues[j]);
                    }
                }
            }

            return AggregatedLandingMatrixValues;
        }

        /// <summary>
        /// Builds one ClearanceCallTypeStructure per call type. Mask is the OR of the landing
        /// values of every default matrix mapped to that call type through the DOP clearance
        /// matrices. Lifts is the OR of the maps' Lifts bytes. A null input returns null. Any
        /// exception is logged and the structures built so far are returned.
        /// </summary>
        public static ConcurrentDictionary<int, ClearanceCallTypeStructure> AggregateDopLandingMatrices(CoreDSO[] coreDsos)
        {
            var AggregatedLandingMatrixStructure = new ConcurrentDictionary<int, ClearanceCallTypeStructure>();
            try
            {
                if (coreDsos == null) { return null; }

                foreach (CoreDSO coreDso in coreDsos)
                {
                    VeldadexESDOPClearanceLandingMatrix dopDso = coreDso.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrix;
                    if (dopDso == null) { continue; }

                    CoreDSO[] matrixMaps = DopClearanceLandingMatrixMap.FindLandingMatrixDopObject(dopDso.ObjectID);
                    if (matrixMaps == null) { continue; }

                    foreach (CoreDSO dso in matrixMaps)
                    {
                        VeldadexESDOPClearanceLandingMatrixMap dsolmr = dso.ToDataServiceObject() as VeldadexESDOPClearanceLandingMatrixMap;
                        if (dsolmr == null) { continue; }
                        if (dsolmr.LandingMatrixID <= 0) { continue; }

                        VeldadexESDefaultLandingMatrix drateNexDefaultlandingmatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dsolmr.LandingMatrixID);
                        if (drateNexDefaultlandingmatrix == null) { continue; }

                        // The first map seen for a call type creates the entry. Later maps with
                        // the same call type only OR into it, so CallTypeOverride keeps the
                        // Priority of the first map.
                        if (!AggregatedLandingMatrixStructure.ContainsKey(dsolmr.CallType))
                        {
                            // Mask Aggregation
                            byte[] Masktemp = (byte[])drateNexDefaultlandingmatrix.LandingMatrixValues;
                            if (Masktemp.Length < 255) { Array.Resize(ref Masktemp, 255); }

                            // Lifts Aggregation
                            byte[] Liftstemp = (byte[])dsolmr.Lifts;

                            // Structure
                            var clearanceCallTypeStructure = new ClearanceCallTypeStructure();
                            clearanceCallTypeStructure.CallTypeId = dsolmr.CallType;
                            clearanceCallTypeStructure.CallTypeOverride = dsolmr.Priority;
                            // Copying into a new array keeps the stored Mask separate from the
                            // matrix object's array, so the later in-place ORs do not write into
                            // the looked-up matrix's bytes.
                            clearanceCallTypeStructure.Mask = new byte[Masktemp.Length];
                            Array.Copy(Masktemp, clearanceCallTypeStructure.Mask, Masktemp.Length);
                            // Lifts is fixed at 200 bytes. A source Lifts array longer than that
                            // makes Array.Copy throw, and the catch below then returns what was
                            // gathered before it.
                            clearanceCallTypeStructure.Lifts = new byte[200];
                            Array.Copy(Liftstemp, clearanceCallTypeStructure.Lifts, Liftstemp.Length);
                            AggregatedLandingMatrixStructure[dsolmr.CallType] = clearanceCallTypeStructure;
                        }
                        else
                        {
                            //Mask Aggregation
                            byte[] temp = (byte[])drateNexDefaultlandingmatrix.LandingMatrixValues;
                            if (temp.Length < 255) { Array.Resize(ref temp, 255); }

                            // Lifts Aggregation
                            byte[] Liftstemp = (byte[])dsolmr.Lifts;

                            //Mask
                            for (int j = 0; j < 255; j++)
                            {
                                // ORs in place into the existing Mask, which is at least 255 bytes
                                // because it was copied from a padded array.
                                AggregatedLandingMatrixStructure[dsolmr.CallType].Mask[j] = (byte)(AggregatedLandingMatrixStructure[dsolmr.CallType].Mask[j] | temp[j]);
                            }

                            // Lifts
                            for (int j = 0; j < Liftstemp.Length; j++)
                            {
                                // Only as many bytes as the source Lifts holds are ORed, so a
                                // shorter array leaves the rest unchanged.
                                AggregatedLandingMatrixStructure[dsolmr.CallType].Lifts[j] = (byte)(AggregatedLandingMatrixStructure[dsolmr.CallType].Lifts[j] | Liftstemp[j]);
                            }
                        }
                    }
                }
                return AggregatedLandingMatrixStructure;
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception: Helper.AggregateDopLandingMatrices().Exception Details: {0}", ex.Message);
                VeldadexServerComponent.ErrorHandler.WriteLogEntry(message, EventLogEntryType.Error);
                // Returns the partly filled dictionary rather than null, so callers still get the
                // call types merged before the failure.
                return AggregatedLandingMatrixStructure;
            }
        }

        //Aggregate Cop landing matrices
        public static byte[] AggregateCopLandingMatricesForSchedules(CoreDSO[] coreDSOs, VeldadexESDefaultLandingMatrix lormeTroSdlm)
        {
            // Starts from the given default matrix, then ORs in the matrix of each schedule map
            // whose schedule is active. Maps with an inactive or missing schedule, or with no
            // matrix values, add nothing. Any exception makes the method return null.
            byte[] AggregatedLandingMatrixValues = new byte[255];
            try
            {
                if (lormeTroSdlm != null)
                {
                    // Seeds the result with the default values. A source longer than 255 bytes
                    // makes Array.Copy throw, and the method returns null.
                    Array.Copy((byte[])lormeTroSdlm.LandingMatrixValues, AggregatedLandingMatrixValues, ((byte[])lormeTroSdlm.LandingMatrixValues).Length);
                }

                if (coreDSOs != null)
                {
                    byte[] TempLandingValues = null;

                    for (int i = 0; i < coreDSOs.Length; i++)
                    {
                        // An element that is not a VeldadexESLandingMatrixScheduleMap gives null
                        // here. The next line then throws, and the whole result becomes null.
                        VeldadexESLandingMatrixScheduleMap dsoLmr = coreDSOs[i].ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;

                        var scheduleObject = SchedulesObject.FindScheduleObject(dsoLmr.ScheduleID);
                        // Only an existing schedule with Active true adds its matrix. A schedule
                        // found but inactive is skipped the same way as one that is missing.
                        if (scheduleObject != null && scheduleObject.Active == true)
                        {
                            VeldadexESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dsoLmr.LandingMatrixID);
                            if ((defaultLandingMatrix != null) && ((byte[])defaultLandingMatrix.LandingMatrixValues != null))
                            {
                                TempLandingValues = (byte[])defaultLandingMatrix.LandingMatrixValues;
                                if (TempLandingValues.Length < 255)
                                {
                                    Array.Resize(ref TempLandingValues, 255);
                                }

                                for (int j = 0; j < 255; j++)
                                {
                                    AggregatedLandingMatrixValues[j] = (byte)(AggregatedLandingMatrixValues[j] | TempLandingValues[j]);
                                }
                            }
                        }
                    }
                }

                return AggregatedLandingMatrixValues;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the passed dictionary itself when it is not null, not a copy. It ORs each active
        /// schedule's matrix into the Mask of every call type, so the caller's structures are
        /// changed in place. With a null dictionary, the new empty one is returned and no masks are
        /// touched.
        /// </summary>
        public static ConcurrentDictionary<int, CallTypeStructure> AggregateLandingMatricesForSchedules(CoreDSO[] coreDSOs, ConcurrentDictionary<int, CallTypeStructure> lormeTroSdlm)
        {
            var aggregatedLandingMatrixStructure = new ConcurrentDictionary<int, CallTypeStructure>();
            try
            {
                if (lormeTroSdlm != null)
                {
                    aggregatedLandingMatrixStructure = lormeTroSdlm;
                }

                if (coreDSOs != null)
                {
                    byte[] TempLandingValues = null;

                    for (int i = 0; i < coreDSOs.Length; i++)
                    {
                        VeldadexESLandingMatrixScheduleMap dsoLmr = coreDSOs[i].ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;

                        var scheduleObject = SchedulesObject.FindScheduleObject(dsoLmr.ScheduleID);
                        if (scheduleObject != null && scheduleObject.Active == true)
                        {
                            VeldadexESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dsoLmr.LandingMatrixID);
                            if ((defaultLandingMatrix != null) && ((byte[])defaultLandingMatrix.LandingMatrixValues != null))
                            {
                                TempLandingValues = (byte[])defaultLandingMatrix.LandingMatrixValues;
                                if (TempLandingValues.Length < 255)
                                {
                                    Array.Resize(ref TempLandingValues, 255);
                                }

                                foreach (KeyValuePair<int, CallTypeStructure> pair in aggregatedLandingMatrixStructure)
                                {
                                    for (int j = 0; j < 255; j++)
                                    {
                                        // The same schedule matrix is ORed into every call type.
                                        // Each Mask must hold at least 255 entries, or the
                                        // exception makes the method return null.
                                        pair.Value.Mask[j] = (byte)(pair.Value.Mask[j] | TempLandingValues[j]);
                                    }
                                    if (aggregatedLandingMatrixStructure.ContainsKey(pair.Key))
                                    {
                                        aggregatedLandingMatrixStructure[pair.Key].Mask = pair.Value.Mask;
                                    }
                                }
                            }
                        }
                    }
                }

                return aggregatedLandingMatrixStructure;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Does the same steps as AggregateCopLandingMatricesForSchedules: it seeds from the
        /// default matrix, ORs in the matrices of active schedules, and returns null on any
        /// exception.
        /// </summary>
        public static byte[] AggregateLandingMatricesForSchedulesEliV1(CoreDSO[] coreDSOs, VeldadexESDefaultLandingMatrix lormeTroSdlm)
        {
            byte[] AggregatedLandingMatrixValues = new byte[255];
            try
            {
                if (lormeTroSdlm != null)
                {
                    Array.Copy((byte[])lormeTroSdlm.LandingMatrixValues, AggregatedLandingMatrixValues, ((byte[])lormeTroSdlm.LandingMatrixValues).Length);
                }

                if (coreDSOs != null)
                {
                    byte[] TempLandingValues = null;

                    for (int i = 0; i < coreDSOs.Length; i++)
                    {
                        VeldadexESLandingMatrixScheduleMap dsoLmr = coreDSOs[i].ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;

                        var scheduleObject = SchedulesObject.FindScheduleObject(dsoLmr.ScheduleID);
                        if (scheduleObject != null && scheduleObject.Active == true)
                        {
                            VeldadexESDefaultLandingMatrix defaultLandingMatrix = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(dsoLmr.LandingMatrixID);
                            if ((defaultLandingMatrix != null) && ((byte[])defaultLandingMatrix.LandingMatrixValues != null))
                            {
                                TempLandingValues = (byte[])defaultLandingMatrix.LandingMatrixValues;
                                if (TempLandingValues.Length < 255)
                                {
                                    Array.Resize(ref TempLandingValues, 255);
                                }

                                for (int j = 0; j < 255; j++)
                                {
                                    AggregatedLandingMatrixValues[j] = (byte)(AggregatedLandingMatrixValues[j] | TempLandingValues[j]);
                                }
                            }
                        }
                    }
                }

                return AggregatedLandingMatrixValues;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Maps a message name to CardSwipe with an exact, case-sensitive match. Any other string,
        /// including null, falls through and gives CardRejected.
        /// </summary>
        public static CardSwipe GetMessageType(string MessageType)
        {
            CardSwipe messageType = CardSwipe.CardRejected;

            switch (MessageType)
            {
                case "CardAdmitted":
                    messageType = CardSwipe.CardAdmitted;
                    break;

                case "CardRejected":
                    messageType = CardSwipe.CardRejected;
                    break;
            }

            return messageType;
        }

        #region Communication status
        /// <summary>
        /// Status 0 means good and 1 means failed. Every other byte value, from 2 to 255, is
        /// reported as not set.
        /// </summary>
        public static CommunicationStateEnum GetCommunicationStatus(byte status)
        {
            if (Convert.ToInt16(status) == 0)
            {
                return CommunicationStateEnum.CommunicationGood;
            }
            else if (Convert.ToInt16(status) == 1)
            {
                return CommunicationStateEnum.CommunicationFailed;
            }
            else
            {
                return CommunicationStateEnum.CommunicationNotSet;
            }
        }
        #endregion

        #region Set KioskID
        /// <summary>
        /// Parses a "high:low" string into a 16-bit kiosk ID. The part after the colon goes into
        /// byte 0 and the part before it into byte 1. On a little-endian machine, "1:2" gives bytes
        /// [2, 1], which is 0x0102 = 258.
        /// </summary>
        public static short SetKioskID(string kioskID)
        {
            // Needs at least two parts, each parsing as 0 to 255, or this throws
            // IndexOutOfRangeException, FormatException or OverflowException. Parts after the
            // second are ignored.
            var splitString = kioskID.Split(':');
            byte[] byteArr = new byte[2];
            for (int j = 0; j < 2; j++)
            {
                byteArr[j] = byte.Parse(splitString[1 - j]);
            }
            // BitConverter uses the machine's byte order. A high part of 128 or more gives a
            // negative short; for example, "128:0" gives -32768.
            return BitConverter.ToInt16(byteArr, 0);
        }
        #endregion

        #region Enum String Value
        /// <summary>
        /// Reads the StringValue attribute from the enum member's field through reflection. It
        /// returns the first attribute's Value, or null when the member has none.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            string output = null;
            FieldInfo fi = value.GetType().GetField(value.ToString());
            StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            if (attrs != null && attrs.Length > 0)
            {
                output = attrs[0].Value;
            }
            return output;
        }
        #endregion

        /// <summary>
        /// Returns true as soon as any schedule mapped to the kiosk is active. It returns false
        /// when there are no maps or none of their schedules is active.
        /// </summary>
        public static bool CheckDOPSchActive(int kioskId)
        {
            CoreDSO[] coreDsos = SchedulesLandingMatrix.FindLandingMatrixScheduleObject(kioskId);
            if (coreDsos != null)
            {
                for (int i = 0; i < coreDsos.Length; i++)
                {
                    // As in the aggregate methods, an element of another type gives null and the
                    // next line throws. This method has no catch, so the exception reaches the
                    // caller.
                    VeldadexESLandingMatrixScheduleMap dsoLmr = coreDsos[i].ToDataServiceObject() as VeldadexESLandingMatrixScheduleMap;

                    var scheduleObject = SchedulesObject.FindScheduleObject(dsoLmr.ScheduleID);
                    if (scheduleObject != null && scheduleObject.Active == true)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

    }
}
