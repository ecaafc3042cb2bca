/*
 * Static entry points hand elevator, kiosk, floor, manual-action and landing-selection events to
 * the shared ElevatorDriver.ElevatorDriverInstance and keep no state of their own. The
 * online/offline, floor and manual-action methods wrap their driver call in try/catch. An
 * exception there becomes a trace line, written only when Diagnostics.Traceverbose is set, and
 * never reaches the caller. The three landing-selection and audit methods call the driver without
 * a catch, so their exceptions propagate to whoever raised the event.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using TORLEVO.Enterprise.Common.EventManagement;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.Objects;
using BRAVEBEX.Enterprise.Common.OTISObjects.Objects;
using BRAVEBEX.Enterprise.Elevator.Common.EventArgs;
using BRAVEBEX.Enterprise.Server.CardSwipeActivity;
using BRAVEBEX.Enterprise.Server.ElevatorServerComponent;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    public class JournalEvents
    {
        /// <summary>
        /// Reports an elevator going online; any driver exception is swallowed here, so callers
        /// cannot tell whether the event was recorded.
        /// </summary>
        public static void JornalElevatorOnline(OTISES elevatorobject)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.ElevatorOnline(elevatorobject);
            }
            catch (Exception ex)
            {
                // Only ex.Message is traced, not the stack trace, and invariant culture keeps the
                // text the same whatever the server locale is.
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalElevatorOnline()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Same pattern as the online case, routed to ElevatorOffline on the shared driver.
        /// </summary>
        public static void JornalElevatorOffline(OTISES elevatorobject)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.ElevatorOffline(elevatorobject);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalElevatorOffline()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Passes both the kiosk and its owning elevator, so the driver receives the kiosk together
        /// with its elevator.
        /// </summary>
        public static void JornalKioskOnline(OTISESDOP kioskobject, OTISES elevator)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.KioskOnline(kioskobject, elevator);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture,
                                               "Exception:  JournalEvents.JornalKioskOnline()  Exception Details: {0}",
                                               ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        public static void JornalKioskOffline(OTISESDOP kioskobject, OTISES elevator)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.KioskOffline(kioskobject, elevator);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalKioskOffline()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// All six arguments are forwarded unchanged to ManualAction2; nothing is validated or
        /// converted here.
        /// </summary>
        public static void ManualAction(ManualAction manualAction, ObjectKey secondaryObjectKey, LanneDex.CrossFire.Common.ObjectDefinitions.ManualActionStatus manualActionStatus, LanneDex.CrossFire.Common.Shared.JournalLogActionCode journalLogActionCode, JounalLogActionSubCode journalLogActionSubCode, DateTime dateTime)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.ManualAction2(manualAction, secondaryObjectKey, manualActionStatus, journalLogActionCode, journalLogActionSubCode, dateTime);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.ManualAction()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// Lock, unlock and normal are three separate entry points, each mapping to its own driver
        /// method for the given floor.
        /// </summary>
        public static void JornalFloorLock(OTISESFloor floor)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.FloorLock(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalFloorLock()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        public static void JornalFloorUnlock(OTISESFloor floor)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.FloorUnlock(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalFloorUnlock()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        public static void JornalFloorNormal(OTISESFloor floor)
        {
            try
            {
                ElevatorDriver.ElevatorDriverInstance.FloorNormal(floor);
            }
            catch (Exception ex)
            {
                string message = string.Format(CultureInfo.InvariantCulture, "Exception:  JournalEvents.JornalFloorNormal()  Exception Details: {0}", ex.Message);
                Trace.WriteLineIf(Diagnostics.Traceverbose, message);
            }
        }

        /// <summary>
        /// No try/catch here, and data is dereferenced on both branches, so data must be non-null.
        /// </summary>
        public static void JournalLandingSelection(OTISESFloor floorObject, int destinationLanding, CardSwipeActivity.CardSwipeActivity.ContainerforPersonnelData data, byte frontRearFlag)
        {

            // With a known floor object the driver gets the object itself; without one it falls
            // back to the raw landing number as text, e.g. destinationLanding 12 gives "12".
            if (floorObject != null)
                ElevatorDriver.ElevatorDriverInstance.LandingSelection(data.Dso, floorObject, frontRearFlag == 0x01 ? "Front" : "Rear", data.StateCode);
            else
                ElevatorDriver.ElevatorDriverInstance.LandingSelectionMessage(data.Dso, destinationLanding.ToString(CultureInfo.InvariantCulture), frontRearFlag == 0x01 ? "Front" : "Rear", data.StateCode);
        }

        public static void JournalAuditMessage(object dso, string destination, string destinationSide, string bank, string car, string statecode)
        {
            // The arguments go to the six-parameter overload as bank, car, destination,
            // destinationSide, an order that differs from this method's own parameter order.
            ElevatorDriver.ElevatorDriverInstance.LandingSelectionMessage(dso, bank, car, destination, destinationSide, statecode);
        }

        public static void JournalFailedLandingAuditMessage(object dso, string destination, string destinationSide, string destinationdesignation, string statecode)
        {
            // destinationdesignation must be non-null, because Equals is called on it. The exact
            // string "10" blanks the destination and side, so the failure message carries empty
            // strings for them.
            if (destinationdesignation.Equals("10"))
            {
                destination = "";
                destinationSide = "";
            }

            // The reason text is looked up from the designation string as given, before any change
            // to it.
            string reasoncode = OtisHelper.GetReasonCodeCause(destinationdesignation);
            // The designation and its reason are joined with a comma into one field: designation
            // "10" becomes "10," followed by the text GetReasonCodeCause returned.
            ElevatorDriver.ElevatorDriverInstance.LandingSelectionFailedMessage(dso, destination, destinationSide, destinationdesignation + "," + reasoncode, statecode);
        }
    }
}
