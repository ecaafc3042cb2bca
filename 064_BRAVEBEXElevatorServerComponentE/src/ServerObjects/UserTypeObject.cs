/*
 * Loads and unloads a kept-live cache of TKCCUREElevatorDirectCall objects and finds a direct-call
 * object by its ElevatorObjectID field. Initialize and UnInitialize catch every exception, so
 * callers never see a load or unload failure. The lookup reads only the cache that Initialize
 * loads and converts the first match it finds.
 */
using System;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.BaseServerComponent;
using BRAVEBEX.Enterprise.Common.IxteRex;
using BRAVEBEX.Elevator.ServerComponent.ElleTia.Utilities;
using BRAVEBEX.Enterprise.Objects.LanlaVel;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia.ServerObjects
{
    public class UserTypeObject
    {
        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // This uses the same request shape as the door-map cache: one page of up to
                // Int32.MaxValue objects, kept live.
                BaseServerComponent.LoadCache(new CacheFilter
                {
                    TypeFullName = typeof(TKCCUREElevatorDirectCall).FullName,
                    PageNumber = 1,
                    PageSize = Int32.MaxValue,
                    KeepLive = true
                });
            }
            catch (Exception exception)
            {
                string s = String.Format(CultureInfo.InvariantCulture,
                    "Exception:  UserTypeObject.Initialize()  Exception Details: {0}", exception.Message);
            }
        }

        /// <summary>
        /// Uns the initialize.
        /// </summary>
        public static void UnInitialize()
        {
            try
            {
                BaseServerComponent.UnLoadCache(typeof(TKCCUREElevatorDirectCall));
            }
            catch (Exception exception)
            {
                string s = String.Format(CultureInfo.InvariantCulture,
                    "Exception:  UserTypeObject.UnInitialize()  Exception Details: {0}", exception.Message);
            }
        }

        /// <summary>
        /// Finds the user type object.
        /// </summary>
        /// <param name="edaObjectId">The elevator object id.</param>
        public static DRATENEXElevatorDirectCall FindEdaObjectByElevatorObjectId(Int32 edaObjectId)
        {
            // The cache is searched by TKCCUREElevatorDirectCall, but the result is cast to
            // DRATENEXElevatorDirectCall; a mismatch gives null rather than an exception.
            var items = Helper.FindAnyObjectFromCache(typeof(TKCCUREElevatorDirectCall),
                new[] { "ElevatorObjectID" }, new object[] { edaObjectId });
            // When several cached objects share the ElevatorObjectID, only the first one is
            // converted and returned.
            if (items != null && items.Length > 0)
            {
                return items[0].ToDataServiceObject() as DRATENEXElevatorDirectCall;
            }
            // Null is returned when there are no matches, and also when the cache lookup result is
            // null.
            return null;
        }
    }
}
