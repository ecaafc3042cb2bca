using LanneDex.CrossFire.Common.DataServiceLayer;
using BRAVEBEX.Enterprise.OTISDataServiceObjects;

namespace BRAVEBEX.Enterprise.Common.OTISObjects.Objects
{
    /// <summary>
    /// The class for OTIS DEC Card Link object.
    /// 
    /// This class will build OTIS DEC Card Link object when there is any 
    /// change in it.
    /// </summary>
    public class OTISDECCardLink : OtisDecCardLink
    {
        /// <summary>
        /// The Validator method call.
        /// </summary>
        protected override void Validate()
        {
            // The DEC GUID is copied from the owning kiosk only when the aggregate is an
            // OTISESDOP; under any other parent DecGuid keeps whatever value it already had.
            if (this.Aggregate is OTISESDOP)
            {
                this.DecGuid = (this.Aggregate as OTISESDOP).GUID;
            }           
        }
    }
}
