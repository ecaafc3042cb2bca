using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// The class for OTIS DEC object.
    /// 
    /// This class will build OTIS DEC object when there is any 
    /// change in it.
    /// </summary>
    public class OTISDECObject : OTISDEC
    {
        /// <summary>
        /// The Validator method call.
        /// </summary>
        protected override void Validate()
        {
            if (this.Aggregate is OTISESDOP)
            {
                // The kiosk link is set from the parent OTISESDOP only; under any other aggregate
                // the existing KioskObjectID stays.
                this.KioskObjectID = (this.Aggregate as OTISESDOP).ObjectID;
            }            
        }
    }
}
