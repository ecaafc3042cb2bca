/*
 * Keeps the server's cache of kiosk records in step with the elevator system. Initialize registers
 * the kiosk type with the BaseServerComponent cache, together with two static callbacks. After
 * that, the cache calls KioskCreated when a kiosk is created and KioskChanged when one changes.
 * Those handlers file the kiosk under its floor, push kiosk configuration to the elevator group,
 * and record online status through SetOnlineStatus. The Find methods all read from that same
 * cache, so they return nothing useful until Initialize has succeeded. UnInitialize drops the
 * cached kiosks again.
 */
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Diagnostics;
using System.Text;

using BRAVEBEX.Enterprise.Objects.LanlaVel;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.ElevatorObjects;
using BRAVEBEX.Enterprise.Common.IxteRex;
using System.Linq;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
	/// <summary>
	/// Has only static members and keeps no state of its own: kiosk data lives in the
	/// BaseServerComponent cache, and changes are written through ClientServerConnection.
	/// </summary>
	public class KioskObject
	{
		//Class-level creation callback handler for Kiosk objects
		static EventHandler customCreatedCallback = new EventHandler(KioskCreated);

		//Class-level change callback handler for Kiosk objects
		static EventHandler customChangedCallback = new EventHandler(KioskChanged);

		/// <summary>
		/// Initialises the kiosk class.  Also loads the kiosk objects into the object cache held in 
		/// the Base Server Component class
		/// </summary>
		public static void Initialize()
		{
			try
			{
				// PageNumber 1 with PageSize int.MaxValue loads every kiosk as a single page.
				// KeepLive and the two callback fields route later create and change notifications
				// into KioskCreated and KioskChanged. Any exception is logged and swallowed, so
				// Initialize returns normally even when nothing was cached, and the Find methods
				// then return null.
				BaseServerComponent.LoadCache(new CacheFilter()
				{
					TypeFullName = typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk).FullName,
					PageNumber = 1,
					PageSize = int.MaxValue,
					KeepLive = true,
					customCreatedCallback = KioskObject.customCreatedCallback,
					customChangedCallback = KioskObject.customChangedCallback
				});
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.Initialize().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
			}
		}

		/// <summary>
		/// UnInitialises the kiosk class.  Also unloads the kiosk objects from the object cache held in 
		/// the Base Server Component class
		/// </summary>
		public static void UnInitialize()
		{
			try
			{
				// Unloads by the same type that Initialize cached, so the two calls pair up; a
				// failure is logged and not rethrown.
				BaseServerComponent.UnLoadCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk));
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.UnInitialize().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
			}
		}

		/// <summary>
		/// Kiosk Object has just been created.  We want to file it under its landing, send the configuration
		/// down to the elevator system and set its online status.
		/// </summary>
		private static void KioskCreated(object sender, EventArgs e)
		{
			try
			{
				// The sender is cast directly to CoreDSO, so a sender of another type throws
				// InvalidCastException. That exception escapes the handler, because only
				// DataServiceException is caught here.
				if (sender != null)
				{
					BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk createdKiosk = ((CoreDSO)sender).ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk;
					if (createdKiosk != null)
					{
						// The kiosk's LandingGUID is resolved to a floor; when no floor matches,
						// FolderID is left as it was, but the configuration below is still sent.
						BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor floorObj = FloorObject.FindFloorObjectByGuid(createdKiosk.LandingGUID);
						if (floorObj != null)
						{
							// The new FolderID is written through the connection with the floor's
							// ObjectID; the local createdKiosk copy is not modified.
							ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), createdKiosk.ObjectID), new string[1] { "FolderID" }, new object[1] { floorObj.ObjectID });
						}

						// BitConverter.GetBytes gives the int's bytes in machine order, so on a
						// little-endian machine index 3 is the most significant byte. For example,
						// KioskIndex 0x02000005 gives bytes 05 00 00 02, which selects elevator
						// group 2. The full index, 0x02000005, is then passed on as the kiosk
						// number to SendESConfiguration.
						BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(createdKiosk.KioskIndex)[3]).SendESConfiguration((uint)(createdKiosk.KioskIndex));

						BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES elevatorObject = ElevatorSystem.FindElevatorSystemByGUID(createdKiosk.ElevatorGUID);

						
						// Online status is recorded only when the kiosk's ElevatorGUID matches a
						// known elevator system. The kiosk's current CommunicationStatus is
						// written back and journalled by SetOnlineStatus.
						if (elevatorObject != null)
						{
							SetOnlineStatus(createdKiosk, createdKiosk.CommunicationStatus, elevatorObject);
						}
					}
				}
			}
			catch (DataServiceException ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
			}
		}

		/// <summary>
		/// Kiosk Object has just been changed.  We want to send the configuration down to the elevator system.
		/// </summary>
		private static void KioskChanged(object sender, EventArgs e)
		{
			try
			{
				if (sender != null)
				{
					BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk changedKiosk = ((CoreDSO)sender).ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk;
					if (changedKiosk != null)
					{
						{
							// Each changed property is handled on its own. A single change that
							// touches both KioskIndex and KioskID therefore sends the
							// configuration twice.
							ObjectChangedEventArgs eventArgs = e as ObjectChangedEventArgs;
							foreach (PropertyChangedEventArgs arg in eventArgs.ChangedProperties)
							{
								switch (arg.Property)
								{
									case "DefaultLandingMatrixID":
									case "KioskIndex":
									case "KioskID":
										// Same group derivation as on creation, using the kiosk's
										// values after the change, so a changed KioskIndex can
										// send to a different group.
										BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(changedKiosk.KioskIndex)[3]).SendESConfiguration((uint)(changedKiosk.KioskIndex));
										break;
									case "CommunicationStatus":
										// NewValue is unboxed to the enum. Only a change to
										// Connected resends the configuration; any other new
										// status is ignored here.
										CommunicationStateEnum status = (CommunicationStateEnum)(arg.NewValue);
										if (status == CommunicationStateEnum.Connected)
										{
											BelreRenServerBusinessLogic.GetESByElevatorGroupNumber(BitConverter.GetBytes(changedKiosk.KioskIndex)[3]).SendESConfiguration((uint)(changedKiosk.KioskIndex));
										}
										break;
								}
							}
						}
					}
				}
			}
			catch (DataServiceException ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: ElevatorSystem.ElevatorSystemCreated().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
			}
		}

		/// <summary>
		/// Returns the kiosk object with the given ObjectID
		/// </summary>
		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindKioskObject(int objectID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];

			try
			{
				sPropertyNames[0] = "ObjectID";
				sPropertyValues[0] = objectID.ToString();
				// The cache is queried with parallel name and value arrays, and values are passed
				// as strings, so the int is formatted with ToString first.
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					// Only the first match is converted and returned; any further matches are
					// ignored.
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObject().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				// Null is returned both when nothing matches and when the lookup throws, so
				// callers cannot tell the two apart.
				return null;
			}
		}

		/// <summary>
		/// Returns all the kiosk object
		/// </summary>
		public static CoreDSO[] FindAllKioskObjects()
		{
			CoreDSO[] objects = null;
			try
			{
				// Returns the cache result as it is: unlike the filtered overload, an empty result
				// is not turned into null.
				objects = BaseServerComponent.GetObjectFromCacheByType(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk));
				return objects;
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindAllKioskObjects().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns all the kiosk objects with passed DefaultLandingMatrixID
		/// </summary>
		public static CoreDSO[] FindAllKioskObjects(int LandingMatrixtID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];

			try
			{
				sPropertyNames[0] = "DefaultLandingMatrixID";
				sPropertyValues[0] = LandingMatrixtID.ToString();
				// Matches on DefaultLandingMatrixID and returns every kiosk using that matrix, not
				// just the first.
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				// An empty match is reported as null rather than as an empty array, so callers
				// must check for null before iterating.
				if ((objects != null) && (objects.Length != 0))
				{
					return objects;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindAllKioskObjects().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns the kiosk object with the door object id assigned to it
		/// </summary>
		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindKioskObjectByDoorID(int doorID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];

			try
			{
				sPropertyNames[0] = "DoorID";
				sPropertyValues[0] = doorID.ToString();
				// Matches the DoorID property of the kiosk; if several kiosks share a door, only
				// the first is returned.
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByDoorID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns the Kiosk object with the matching kiosk index
		/// </summary>
		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindKioskObjectByKioskID(int kioskID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];

			try
			{
				// The argument is compared with the KioskIndex property. This is the same value
				// whose high byte selects the elevator group when configuration is sent, and
				// SetOnlineStatus(int, ...) looks kiosks up through this method.
				sPropertyNames[0] = "KioskIndex";
				sPropertyValues[0] = kioskID.ToString();
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByKioskID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns the whole match array for an ObjectID, rather than one converted kiosk as
		/// FindKioskObject does.
		/// </summary>
		public static CoreDSO[] FindAllKioskObjectByKioskObjectId(int kioskObjectId)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];

			try
			{
				sPropertyNames[0] = "ObjectID";
				sPropertyValues[0] = kioskObjectId.ToString();
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return objects;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByKioskID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindKioskObjectByKioskGuID(Guid kioskGuID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];
			try
			{
				sPropertyNames[0] = "GUID";
				// Guid.ToString() gives the default hyphenated 32-digit form, and that string is
				// what the cache compares against the GUID property.
				sPropertyValues[0] = kioskGuID.ToString();
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByKioskID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns only the first kiosk using the given DefaultLandingMatrixID;
		/// FindAllKioskObjects(int) returns all of them.
		/// </summary>
		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindKioskObjectByDefaultLandingMatrixObjectID(Int32 ObjectID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];
			try
			{
				sPropertyNames[0] = "DefaultLandingMatrixID";
				sPropertyValues[0] = ObjectID.ToString();
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByKioskID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Returns all the kiosk object with Elevator guid
		/// </summary>
		public static CoreDSO[] FindKioskObjectByElevatorGuID(Guid ElevatorGuID)
		{
			CoreDSO[] objects = null;
			string[] sPropertyNames = new string[1];
			string[] sPropertyValues = new string[1];
			try
			{
				sPropertyNames[0] = "ElevatorGUID";
				sPropertyValues[0] = ElevatorGuID.ToString();
				// Returns every kiosk whose ElevatorGUID equals the given elevator system's GUID,
				// or null when there are none.
				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return objects;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindKioskObjectByElevatorGuID().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Finds the Kiosk Object with the given Elevator and Landing GUIDs and kiosk index
		/// </summary>
		public static BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk FindAllKioskObjectsByElevatorAndLandingGuid(Guid elevatorGuid, Guid landingGuid, int kioskId)
		{
			CoreDSO[] objects = null;
			// Three name/value pairs are passed together, with index i of the names paired with
			// index i of the values.
			string[] sPropertyNames = new string[3];
			string[] sPropertyValues = new string[3];

			try
			{
				sPropertyNames[0] = "ElevatorGUID";
				sPropertyValues[0] = elevatorGuid.ToString();

				sPropertyNames[1] = "LandingGUID";
				sPropertyValues[1] = landingGuid.ToString();

				sPropertyNames[2] = "KioskIndex";
				sPropertyValues[2] = kioskId.ToString();

				objects = BaseServerComponent.GetObjectFromCache(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk), sPropertyNames, sPropertyValues);

				if ((objects != null) && (objects.Length != 0))
				{
					return (objects[0].ToDataServiceObject() as BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk);
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				string sMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Exception: KioskObject.FindAllKioskObjectsByElevatorAndLandingGuid().  Exception Details: {0}", ex.Message);
				ElleTia._errorHandler.WriteLogEntry((sMessage), EventLogEntryType.Error);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, sMessage);
				return null;
			}
		}

		/// <summary>
		/// Sets the online status of the Kiosk Object
		/// </summary>
		public static void SetOnlineStatus(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk kiosk,
										   CommunicationStateEnum status, BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES elevator)
		{
			try
			{
				// The status is written through the connection; this method does not change the
				// CommunicationStatus field on the passed kiosk object itself.
				ClientServerConnection.Instance.UpdateObject(new ObjectKey(typeof(BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk),
											 kiosk.ObjectID), new string[1] { "CommunicationStatus" }, new object[1] { status });

				// Only Connected and NotConnected produce a journal entry; any other status value
				// is written and traced but not journalled.
				if (status == CommunicationStateEnum.Connected)
				{
					JournalEvents.JornalKioskOnline(kiosk,elevator);
				}
				else if (status == CommunicationStateEnum.NotConnected)
				{
					JournalEvents.JornalKioskOffline(kiosk,elevator);
				}

				string traceMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, "KioskObject.SetOnlineStatus Kiosk status = {0}.", status.ToString());
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, traceMessage);
			}
			catch (Exception exception)
			{
				// Failures here are only traced and never written to the error log, unlike the
				// Find methods.
				string messageString = string.Format(System.Globalization.CultureInfo.CurrentCulture, "KioskObject.SetOnlineStatus Kiosk status = {0}\nexception = {1}\n{2}", status.ToString(), exception.Message, exception.StackTrace);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, messageString);
			}
		}

		public static void SetOnlineStatus(int kioskID, CommunicationStateEnum status, int GroupNumber)
		{
			try
			{
				// The kioskID is matched against KioskIndex. The elevator found by group number
				// may be null, and it is still passed on to the journal calls.
				BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESKiosk kiosk = FindKioskObjectByKioskID(kioskID);
				BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES elevator = ElevatorSystem.FindElevatorSystemByGroupID(GroupNumber);
				// The write is skipped when the stored status already equals the reported one. For
				// example, a kiosk already Connected that reports Connected again produces no
				// update and no second journal entry.
				if ((kiosk != null) && (kiosk.CommunicationStatus != status))
				{
					SetOnlineStatus(kiosk, status, elevator);
				}
			}
			catch (Exception exception)
			{
				string messageString = string.Format(System.Globalization.CultureInfo.CurrentCulture, "KioskObject.SetOnlineStatus Kiosk status = {0}\nexception = {1}\n{2}", status.ToString(), exception.Message, exception.StackTrace);
				System.Diagnostics.Trace.WriteLineIf(ElleTia.TRACEVERBOSE, messageString);
			}
		}
	}
}
