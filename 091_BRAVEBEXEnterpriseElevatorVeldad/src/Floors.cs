/*
 * Holds one row of the landing matrix grid: front and rear labels for the source and destination
 * sides, the column keys "S" and "D" that GlobalLandingMatrix matches when reading bits, and one
 * checked flag per checkbox.
 */
namespace BRAVEBEX.Enterprise.Elevator.Veldadex.GlmAddin
{
    public class Floors
    {
        public string SFront { get; set; }
        public string SRear { get; set; }
        public string DFront { get; set; }
        public string DRear { get; set; }
        public string Source { get; set; }
        public string Destination { get; set; }

        public bool SfChecked { get; set; }
        public bool SrChecked { get; set; }
        public bool DfChecked { get; set; }
        public bool DrChecked { get; set; }

        public Floors(string srcfront, string srcrear, string dsfront, string dsrear)
        {
            SFront = srcfront;
            SRear = srcrear;
            DFront = dsfront;
            DRear = dsrear;
            Source = "S";
            Destination = "D";
        }
    }
}
