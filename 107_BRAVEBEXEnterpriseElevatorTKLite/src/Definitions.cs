namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    public class Definitions
    {
        /// <summary>
        /// The three enums number the same sides differently: SIDE and KIOSK_SIDE give FRONT 1 and
        /// REAR 2, FloorSide gives FRONT 0 and REAR 1, so a value from one must not be cast
        /// straight to another.
        /// </summary>
        public enum SIDE { FRONT = 1, REAR = 2 }
        public enum KIOSK_SIDE { SIDE_NONE = 0, FRONT = 1, REAR = 2 }
        public enum FloorSide { FRONT = 0, REAR = 1, SIDE_NONE = 2 }
    }

    /// <summary>
    /// Utility class.
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// This function is used to get the casted output value of an object.
        /// </summary>
        /// <typeparam name="T">The type of value to be returned.</typeparam>
        /// <param name="obj">The object to be checked.</param>
        /// <param name="defaultvalue">The default value if object was null.</param>
        /// <returns>If object is not null then type-casted value is returned otherwise defaultvalue is returned.</returns>
        public static T ConvertToType<T>(object obj, T defaultvalue)
        {
            if (obj != null)
            {
                // An unboxing cast, so the stored object must be exactly T; a boxed value of
                // another type throws InvalidCastException instead of falling back to the default.
                return (T)obj;
            }

            return defaultvalue;
        }
    }
}
