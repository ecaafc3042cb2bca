using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework.Interfaces;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.Objects;


namespace BRAVEBEX.Enterprise.Elevator.Telmerio.UserTypeAddin
{
    /// <summary>
    /// Dummy row class
    /// </summary>
    public class DummyClass
    {
        ///<summary>
        /// First column
        ///</summary>
        public string Column1 { get; set; }

        ///<summary>
        ///Second column
        /// </summary>
        public string Column2 { get; set; }

        ///<summary>
        ///Third column
        /// </summary>
        public string Column3 { get; set; }
    }
}
