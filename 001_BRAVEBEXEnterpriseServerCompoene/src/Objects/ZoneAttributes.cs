/*
 * Carries one zone's settings as fourteen read-write properties: thirteen bool flags and the int
 * SteadyOrPulsed. An object is either built empty and filled property by property, or filled in
 * one call through the positional constructor, which assigns every property.
 */
using System.Xml.Serialization;

namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class ZoneAttributes
    {
        /// <summary>
        /// Leaves every flag false and SteadyOrPulsed at 0 until setters run.
        /// </summary>
        public ZoneAttributes()
        {
        }

        /// <summary>
        /// Parameter order differs from property order, with steadyOrPulsed second; the compiler
        /// cannot tell the thirteen bools apart, so a positional call with two of them swapped
        /// still compiles, and named arguments keep them aligned. Any int is stored in
        /// SteadyOrPulsed unchecked.
        /// </summary>
        public ZoneAttributes(bool isAudible, int steadyOrPulsed, bool isBypassable, bool isDoorChime, bool isDoubleEolRegistor, bool isForceArmable, bool isNormallyClosedLoop, bool isSingleEolRegistor, bool isSwingerShutdown, bool isTransmissionDelay, bool isBurglaryVerified, bool isFastLoopResponse, bool isTwoWayAudio, bool isHoldupVerified)
        {
            IsAudible = isAudible;
            IsBypassable = isBypassable;
            IsDoorChime = isDoorChime;
            IsDoubleEolRegistor = isDoubleEolRegistor;
            IsForceArmable = isForceArmable;
            IsNormallyClosedLoop = isNormallyClosedLoop;
            IsSingleEolRegistor = isSingleEolRegistor;
            IsSwingerShutdown = isSwingerShutdown;
            IsTransmissionDelay = isTransmissionDelay;
            IsBurglaryVerified = isBurglaryVerified;
            SteadyOrPulsed = steadyOrPulsed;
            IsFastLoopResponse = isFastLoopResponse;
            IsTwoWayAudio = isTwoWayAudio;
            IsHoldupVerified = isHoldupVerified;
        }


        public bool IsAudible { get; set; }

        public int SteadyOrPulsed { get; set; }

        public bool IsDoorChime { get; set; }

        public bool IsBypassable { get; set; }

        public bool IsForceArmable { get; set; }

        public bool IsSwingerShutdown { get; set; }

        public bool IsTransmissionDelay { get; set; }

        public bool IsBurglaryVerified { get; set; }

        public bool IsNormallyClosedLoop { get; set; }

        public bool IsSingleEolRegistor { get; set; }

        public bool IsDoubleEolRegistor { get; set; }

        public bool IsFastLoopResponse { get; set; }

        public bool IsTwoWayAudio { get; set; }

        public bool IsHoldupVerified { get; set; }


    }
}
