/*
 * Static helpers for the elevator server: IPv4 text and address checks, landing-matrix
 * aggregation, PIN scrambling and kiosk field conversion. The landing-matrix methods build a
 * 32-byte bit mask by starting with every bit set, applying a default matrix, and ANDing in
 * further matrices, so an entry stays set only if every source sets it. EncryptPIN and
 * DecryptedPin split a PIN of up to nine digits into a base-32000 pair, mix the two halves in
 * three modular steps and transpose its digits as a 3x3 grid; DecryptedPin runs mirrored steps in
 * the opposite order. The remaining methods map strings or bytes to enums and integers, and the
 * class holds no state.
 */
using System;
using System.Linq;
using System.Net;

using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using ObjectIdentifier = LanneDex.CrossFire.Common.Core.ObjectIdentifier;
using LanneDex.CrossFire.Common.ObjectDefinitions;
using LanneDex.CrossFire.Common.Objects;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Shared;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities
{
    /// <summary>
    /// Contains some common, miscellaneous methods that are accessible to other classes as static methods.
    /// </summary>
    internal static class Helper
    {

        public static bool IsValidIP(string ipString)
        {
            if (string.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }
            string[] splitValues = ipString.Split('.');
            if (splitValues.Length != 4)
            {
                return false;
            }
            byte tempForParsing;
            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }


        /// <summary>
        /// To fetch ClearanceLandingMatrixObject by PersonnelID.
        /// </summary>
        /// <param name="personnelObjectKey"></param>
        /// <returns></returns>
        public static ClearanceLandingMatrixObject GetClearanceLandingMatrixByPersonnel(ObjectKey personnelObjectKey)
        {
            ClearanceLandingMatrixObject clearanceLandingMatrixObject = null;
            string strCriteria = @"PersonnelID = ?";

            //Fetch DSO's from database based on DB API Layer method overloads.
            object[] objArr = ((ObjectIdentifier)personnelObjectKey).Values;
            // Only the first key value is used, bound to the single '?' placeholder in the
            // criteria; the cast above assumes the key is an ObjectIdentifier.
            object[] values = new object[] { objArr[0] };

            //call CF function
            clearanceLandingMatrixObject = ClientServerConnection.Instance.FindObject(typeof(ClearanceLandingMatrixObject), strCriteria, values, false) as ClearanceLandingMatrixObject;

            // Null when the lookup finds nothing or returns an object of another type, because of
            // the as cast.
            return clearanceLandingMatrixObject;
        }

        /// <summary>
        /// Begin with the default LM. Then logically AND all the CLM values read from the database. 
        /// </summary>
        /// <param name="coreDSOs"></param>
        /// <param name="lormeTroSdlm"></param>
        /// <returns></returns>
        public static byte[] AggregateLandingMatrices(CoreDSO[] coreDSOs, BelreRenESDefaultLandingMatrix lormeTroSdlm)
        {
            // 32 bytes hold 256 one-bit entries, and every input matrix is read for exactly these
            // 32 bytes.
            byte[] resultLANDINGMATRIX = new byte[32];

            //Begin with all entries set to valid destination, i.e, 0xFFFFFFFF.
            for (int i = 0; i < 32; i++)
            {
                resultLANDINGMATRIX[i] = 0xFF;
            }

            //AND it with the Default Matrix from the server.
            if (lormeTroSdlm != null)
            {
                // Array.Copy overwrites the leading bytes with the default matrix, which gives the
                // same result as ANDing into all-0xFF; a default shorter than 32 bytes leaves the
                // remaining bytes at 0xFF, and one longer than 32 bytes makes Array.Copy throw.
                Array.Copy((byte[])lormeTroSdlm.LandingMatrixValues, resultLANDINGMATRIX, ((byte[])lormeTroSdlm.LandingMatrixValues).Length);
            }

            // With null or empty coreDSOs the result is just the default matrix, or all 0xFF when
            // there is no default.
            if (coreDSOs != null)
            {
                for (int i = 0; i < coreDSOs.Length; i++)
                {
                    //AND each of floor data from the DB
                    byte[] floorDataByteArr = (byte[])(coreDSOs[i].ToDataServiceObject() as BelreRenESClearanceLandingMatrix).LandingMatrixValues;
                    for (int j = 0; j < 32; j++)
                    {
                        // Each element must convert to a BelreRenESClearanceLandingMatrix with at
                        // least 32 bytes, otherwise the cast or the indexing throws. For example,
                        // 0xF0 from the default ANDed with 0x3C from a clearance gives 0x30, so
                        // only bits set in every matrix survive.
                        resultLANDINGMATRIX[j] &= floorDataByteArr[j];
                    }
                }
            }

            return resultLANDINGMATRIX;
        }

        public static CoreDSO[] FindAnyObjectFromCache(Type typeObject, string[] property, object[] propertyValues)
        {
            try
            {
                // A null result passes through as null; a result of another array type throws
                // InvalidCastException inside this try, and that exception has no inner exception,
                // so it is rethrown unchanged.
                return (CoreDSO[])BaseServerComponent.GetObjectFromCache(typeObject, property, propertyValues);
            }
            catch (Exception ex)
            {
                // Rethrows the inner exception, which loses the outer stack trace; an exception
                // without one is rethrown as it is.
                if (ex.InnerException == null)
                {
                    throw;
                }

                throw ex.InnerException;
            }
        }

        /// <summary>
        /// method to get aggregated clearance lm 
        /// </summary>
        /// <param name="coreDSOs"></param>
        /// <param name="lormeTroSdlm"></param>
        /// <returns></returns>
        public static byte[] AggregateLandingMatricesForSchedules(CoreDSO[] coreDSOs, BelreRenESDefaultLandingMatrix lormeTroSdlm)
        {
            byte[] resultLANDINGMATRIX = new byte[32];

            //Begin with all entries set to valid destination, i.e, 0xFFFFFFFF.
            for (int i = 0; i < 32; i++)
            {
                resultLANDINGMATRIX[i] = 0xFF;
            }

            //AND it with the Default Matrix from the server.
            if (lormeTroSdlm != null)
            {
                // Same starting point as AggregateLandingMatrices: all 0xFF, then the default
                // matrix copied over the leading bytes.
                Array.Copy((byte[])lormeTroSdlm.LandingMatrixValues, resultLANDINGMATRIX, ((byte[])lormeTroSdlm.LandingMatrixValues).Length);
            }

            if (coreDSOs != null)
            {
                byte[] floorDataByteArr = null;
                for (int i = 0; i < coreDSOs.Length; i++)
                {
                    // Each element is read as a schedule-to-matrix mapping; an element of another
                    // type yields null and the next line throws.
                    var scheduleMap = coreDSOs[i].ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap;

                    TimeSpec scheduleForID = SchedulesObject.FindScheduleObject(scheduleMap.ScheduleID);

                    // A mapping contributes only while its schedule is found and Active; unknown
                    // or inactive schedules leave the result untouched.
                    if (scheduleForID != null && scheduleForID.Active)
                    {
                        //AND each of floor data from the DB
                        var Lmobj = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(scheduleMap.LandingMatrixID);
                        // A mapping whose matrix is missing or has no values is skipped rather
                        // than treated as deny-all; a matrix that is found must have at least 32
                        // bytes.
                        if (Lmobj != null && Lmobj.LandingMatrixValues != null)
                        {
                            floorDataByteArr = (byte[])Lmobj.LandingMatrixValues;
                            for (int j = 0; j < 32; j++)
                            {
                                resultLANDINGMATRIX[j] &= floorDataByteArr[j];
                            }
                        }
                    }
                }
            }

            return resultLANDINGMATRIX;
        }


        /// <summary>
        /// method to get aggregated schedule lm 
        /// </summary>
        /// <param name="coreDSOs"></param>
        /// <param name="resultLM"></param>
        /// <returns></returns>
        public static byte[] AggregateLandingMatricesForSchedules(CoreDSO[] coreDSOs, byte[] resultLM)
        {            
            // Works on the caller's array in place and returns that same reference, so the
            // caller's buffer changes too; it must hold at least 32 bytes, and null coreDSOs
            // return it unchanged. This means it can be applied to a result already produced by
            // AggregateLandingMatrices.
            if (coreDSOs != null)
            {
                byte[] floorDataByteArr = null;
                for (int i = 0; i < coreDSOs.Length; i++)
                {
                    var scheduleMap = coreDSOs[i].ToDataServiceObject() as BelreRenESLandingMatrixScheduleMap;

                    // Lookup and filtering match the other overload: only mappings with a found,
                    // Active schedule and a matrix with values take part.
                    TimeSpec scheduleForID = SchedulesObject.FindScheduleObject(scheduleMap.ScheduleID);

                    if (scheduleForID != null && scheduleForID.Active)
                    {
                        //AND each of floor data from the DB
                        var Lmobj = DefaultLandingMatrixObject.FindDefaultLandingMatrixObject(scheduleMap.LandingMatrixID);
                        if (Lmobj != null && Lmobj.LandingMatrixValues != null)
                        {
                            floorDataByteArr = (byte[])Lmobj.LandingMatrixValues;
                            for (int j = 0; j < 32; j++)
                            {
                                resultLM[j] &= floorDataByteArr[j];
                            }
                        }
                    }
                }
            }

            return resultLM;
        }

        /// <summary>
        /// CardAdmitted and CardRejected are the only events sent from the kiosk to the Engine.  If unknown string is send, return Default.
        /// </summary>
        /// <param name="MessageType"></param>
        /// <returns></returns>
        public static Enums.CardSwipe GetMessageType(string MessageType)
        {
            // Starting from CardRejected means null, unknown or differently cased text counts as a
            // rejection; only the two exact strings below are matched.
            Enums.CardSwipe cardSwipeEnumStatus = Enums.CardSwipe.CardRejected;

            switch (MessageType)
            {
                case "CardAdmitted":
                    cardSwipeEnumStatus = Enums.CardSwipe.CardAdmitted;
                    break;
                case "CardRejected":
                    cardSwipeEnumStatus = Enums.CardSwipe.CardRejected;
                    break;
                default:
                    break;
            }

            return cardSwipeEnumStatus;
        }

        /// <summary>
        /// Maps 0 to ConnectionInProgress and 1 to NotConnected; every other byte value, 2 through
        /// 255, counts as Connected.
        /// </summary>
        public static CommunicationStateEnum GetCommunicationStatus(byte status)
        {
            if (Convert.ToInt16(status) == 0)
            {
                return CommunicationStateEnum.ConnectionInProgress;
            }
            else if (Convert.ToInt16(status) == 1)
            {
                return CommunicationStateEnum.NotConnected;
            }
            else
            {
                return CommunicationStateEnum.Connected;
            }

        }

        public static IPAddress GetBroadcastAddress(IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAddressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv4 address with an IPv6 mask, or the reverse, gives byte arrays of 4 and 16 and
            // is rejected here.
            if (ipAddressBytes.Length != subnetMaskBytes.Length)
                throw new ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] broadcastAddress = new byte[ipAddressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAddressBytes[i] | (subnetMaskBytes[i] ^ 255));
            }
            return new IPAddress(broadcastAddress);
        }

        public static int DecryptedPin(Int32 rawPIN, Int32 objectID)
        {
            Int32 dwPIN = rawPIN;
            // Values outside 0..999,999,999 come back unchanged, so the caller gets the raw value
            // rather than an error.
            if (rawPIN < 0 || rawPIN >= 1000000000) // max 9-digit pin value
            {
                return rawPIN;
            }
            int[] arrDigits = new int[9];
            for (int i = 0; i < 9; i++)
            {
                // Digits are filled from the right, so a shorter PIN gets leading zeros: 1234
                // becomes 000001234.
                arrDigits[8 - i] = dwPIN % 10;
                dwPIN /= 10;
            }
            int[] permutatedArr = new int[9];
            // Reads the nine digits as a 3x3 grid row by row and writes them out column by column,
            // so 123456789 becomes 147258369; EncryptPIN uses the identical mapping, and the
            // transposition undoes itself when applied twice.
            permutatedArr[0] = arrDigits[0];
            permutatedArr[1] = arrDigits[3];
            permutatedArr[2] = arrDigits[6];
            permutatedArr[3] = arrDigits[1];
            permutatedArr[4] = arrDigits[4];
            permutatedArr[5] = arrDigits[7];
            permutatedArr[6] = arrDigits[2];
            permutatedArr[7] = arrDigits[5];
            permutatedArr[8] = arrDigits[8];
            int i4upper, i4lower, i4Hashcode;
            dwPIN = 0;
            for (int i = 0; i < 9; i++)
            {
                dwPIN = dwPIN * 10 + permutatedArr[i];
            }


            Int32 dwPersonID = objectID;
            // Splits the value into a base-32000 pair: 999,999,999 gives lower 31999 and upper
            // 31249, so upper always stays below 31250, the modulus used for it below.
            i4lower = dwPIN % 32000;
            i4upper = (dwPIN - i4lower) / 32000;

            i4Hashcode = dwPersonID % 32000;
            i4Hashcode = 8861;

            // These three steps mirror EncryptPIN's mixing in the opposite order, with subtraction
            // in place of addition: the lower half is adjusted from the upper, then the upper from
            // the lower, then the lower from the upper plus the hash term.
            i4lower = (i4lower - (i4upper % 417) * ((i4upper) % 253)) % 32000;
            // In C# the % operator keeps the sign of the dividend, so a negative remainder is
            // shifted back into 0..31999 here.
            if (i4lower < 0)
            {
                i4lower += 32000;
            }

            i4upper = (i4upper - i4lower % 337 * (i4lower % 149)) % 31250;
            // Same correction, into 0..31249, for the upper half.
            if (i4upper < 0)
            {
                i4upper += 31250;
            }

            i4lower = (i4lower - ((i4upper + i4Hashcode) * 387)) % 32000;
            if (i4lower < 0)
            {
                i4lower += 32000;
            }

            // Recombines the pair; the largest possible result is 31999 + 31249 * 32000 =
            // 999,999,999, still nine digits.
            return (i4lower + i4upper * 32000);
        }

        public static int EncryptPIN(Int32 dwPIN, Int32 objectID)
        {
            Int32 dwEncryptedPIN = 0;
            int i, i4upper, i4lower, i4Hashcode;
            int[] digitpermutatedArr;
            int[] arrTemp = new int[9];
            i = i4upper = i4lower = i4Hashcode = 0;
            // Out-of-range input returns 0 here, while DecryptedPin returns its input unchanged;
            // ManageCache treats a decoded PIN of 0 as having no PIN.
            if (dwPIN < 0 || dwPIN >= 1000000000) // max 9-digit pin value
            {
                return dwEncryptedPIN;
            }

            i4lower = dwPIN % 32000;
            i4upper = (dwPIN - i4lower) / 32000;

            // Only objectID modulo 32000 enters the calculation, so IDs 5 and 32005 scramble a PIN
            // identically.
            i4Hashcode = objectID % 32000;
            // Worked example for PIN 5 and ID 1: lower starts at 5 and upper at 0, so lower = (5 +
            // (0 + 1) * 387) % 32000 = 392.
            i4lower = (i4lower + (i4upper + i4Hashcode) * 387) % 32000;
            // Continuing the example: 392 % 337 = 55 and 392 % 149 = 94, so upper = (0 + 55 * 94)
            // % 31250 = 5170.
            i4upper = (i4upper + i4lower % 337 * (i4lower % 149)) % 31250;
            // Continuing: 5170 % 417 = 166 and 5170 % 253 = 110, so lower = (392 + 18260) % 32000
            // = 18652.
            i4lower = (i4lower + i4upper % 417 * (i4upper % 253)) % 32000;

            // Continuing: 18652 + 5170 * 32000 = 165,458,652, which the transposition below turns
            // into 146,655,582.
            i = i4lower + i4upper * 32000;


            for (int k = 0; k < 9; k++)
            {
                arrTemp[8 - k] = i % 10;
                i /= 10;
            }
            digitpermutatedArr = new int[9];
            digitpermutatedArr[0] = arrTemp[0];
            digitpermutatedArr[1] = arrTemp[3];
            digitpermutatedArr[2] = arrTemp[6];
            digitpermutatedArr[3] = arrTemp[1];
            digitpermutatedArr[4] = arrTemp[4];
            digitpermutatedArr[5] = arrTemp[7];
            digitpermutatedArr[6] = arrTemp[2];
            digitpermutatedArr[7] = arrTemp[5];
            digitpermutatedArr[8] = arrTemp[8];

            for (int m = 0; m < 9; m++)
            {
                dwEncryptedPIN = dwEncryptedPIN * 10 + digitpermutatedArr[m];
            }



            return dwEncryptedPIN;
        }

        public static Int32 SetKioskID(string kioskID)
        {
            string[] kID = kioskID.Split(':');
            byte[] bKID = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                // Parts are read in reverse order; parts after the fourth are ignored, fewer than
                // four throw IndexOutOfRangeException, and a part above 255 throws
                // OverflowException.
                bKID[i] = byte.Parse(kID[3 - i]);
            }
            // BitConverter follows machine byte order; on a little-endian machine "1:2:3:4" is
            // stored as bytes 4,3,2,1 and yields 0x01020304, or 16909060, so the first text part
            // ends up in the most significant byte.
            return BitConverter.ToInt32(bKID, 0);
        }

        public static Int32 SetKioskSide(string strSide)
        {
            // Matching is a case-insensitive substring test and FRONT is checked first, so text
            // containing both words maps to FRONT; text containing neither maps to SIDE_NONE.
            if (strSide.ToUpper().Contains("FRONT"))
            {
                return Convert.ToInt16(KIOSK_SIDE.FRONT);
            }
            else if (strSide.ToUpper().Contains("REAR"))
            {
                return Convert.ToInt16(KIOSK_SIDE.REAR);
            }
            else
            {
                return Convert.ToInt16(KIOSK_SIDE.SIDE_NONE);
            }
        }
    }
}
