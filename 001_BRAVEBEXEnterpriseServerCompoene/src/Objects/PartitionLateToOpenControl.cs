/*
 * Stores a late-to-open setting: one control value plus an hour and a minute for each of the seven
 * days, Sunday through Saturday. Panel serializes it as its LateToOpenControl element. This class
 * has no XML attributes, so each property becomes a child element of the same name, and the
 * control value appears as a LateToOpenControl element inside the outer LateToOpenControl element.
 */
namespace BRAVEBEX.Enterprise.ServerCompoenent.ITV2ImportExport.Objects
{
    public class PartitionLateToOpenControl
    {
        /// <summary>
        /// All fifteen fields are plain ints with no range checks. Nothing here keeps hours within
        /// 0 to 23 or minutes within 0 to 59, so values outside those ranges are stored and
        /// serialized as given.
        /// </summary>
        private int _lateToOpenControl;
        private int _lateToOpenSundayHour;
        private int _lateToOpenSundayMin;
        private int _lateToOpenMondayHour;
        private int _lateToOpenMondayMin;
        private int _lateToOpenTuesdayHour;
        private int _lateToOpenTuesdayMin;
        private int _lateToOpenWednesdayHour;
        private int _lateToOpenWednesdayMin;
        private int _lateToOpenThursdayHour;
        private int _lateToOpenThursdayMin;
        private int _lateToOpenFirdayHour;
        private int _lateToOpenFirdayMin;
        private int _lateToOpenSaturdayHour;
        private int _lateToOpenSaturdayMin;

        /// <summary>
        /// Every value stays 0, which reads as 00:00 for each day and a control value of 0.
        /// </summary>
        public PartitionLateToOpenControl()
        {

        }

        /// <summary>
        /// The fifteen ints are positional: the control value first, then hour and minute pairs
        /// from Sunday to Saturday. For example, (1, 9, 30, ...) sets Sunday to 09:30. A shifted
        /// argument moves every later day by half a pair without any compiler error.
        /// </summary>
        public PartitionLateToOpenControl(int lateToOpenControl, int lateToOpenSundayHour, int lateToOpenSundayMin, int lateToOpenMondayHour, int lateToOpenMondayMin
            , int lateToOpenTuesdayHour, int lateToOpenTuesdayMin, int lateToOpenWednesdayHour, int lateToOpenWednesdayMin, int lateToOpenThursdayHour, 
            int lateToOpenThursdayMin, int lateToOpenFirdayHour, int lateToOpenFirdayMin, int lateToOpenSaturdayHour, int lateToOpenSaturdayMin)
        {
            this._lateToOpenControl = lateToOpenControl;
            this._lateToOpenSundayHour = lateToOpenSundayHour;
            this._lateToOpenSundayMin = lateToOpenSundayMin;
            this._lateToOpenMondayHour = lateToOpenMondayHour;
            this._lateToOpenMondayMin = lateToOpenMondayMin;
            this._lateToOpenTuesdayHour = lateToOpenTuesdayHour;
            this._lateToOpenTuesdayMin = lateToOpenTuesdayMin;
            this._lateToOpenWednesdayHour = lateToOpenWednesdayHour;
            this._lateToOpenWednesdayMin = lateToOpenWednesdayMin;
            this._lateToOpenThursdayHour = lateToOpenThursdayHour;
            this._lateToOpenThursdayMin = lateToOpenThursdayMin;
            this._lateToOpenFirdayHour = lateToOpenFirdayHour;
            this._lateToOpenFirdayMin = lateToOpenFirdayMin;
            this._lateToOpenSaturdayHour = lateToOpenSaturdayHour;
            this._lateToOpenSaturdayMin = lateToOpenSaturdayMin;
        }

        public int LateToOpenControl
        { get { return _lateToOpenControl; } set { _lateToOpenControl = value; } }
        public int LateToOpenSundayHour
        { get { return _lateToOpenSundayHour; } set { _lateToOpenSundayHour = value; } }
        public int LateToOpenSundayMin
        { get { return _lateToOpenSundayMin; } set { _lateToOpenSundayMin = value; } }
        public int LateToOpenMondayHour
        { get { return _lateToOpenMondayHour; } set { _lateToOpenMondayHour = value; } }
        public int LateToOpenMondayMin
        { get { return _lateToOpenMondayMin; } set { _lateToOpenMondayMin = value; } }
        public int LateToOpenTuesdayHour
        { get { return _lateToOpenTuesdayHour; } set { _lateToOpenTuesdayHour = value; } }
        public int LateToOpenTuesdayMin
        { get { return _lateToOpenTuesdayMin; } set { _lateToOpenTuesdayMin = value; } }
        public int LateToOpenWednesdayHour
        { get { return _lateToOpenWednesdayHour; } set { _lateToOpenWednesdayHour = value; } }
        public int LateToOpenWednesdayMin
        { get { return _lateToOpenWednesdayMin; } set { _lateToOpenWednesdayMin = value; } }
        public int LateToOpenThursdayHour
        { get { return _lateToOpenThursdayHour; } set { _lateToOpenThursdayHour = value; } }
        public int LateToOpenThursdayMin
        { get { return _lateToOpenThursdayMin; } set { _lateToOpenThursdayMin = value; } }
        /// <summary>
        /// Element names follow the property names exactly, including LateToOpenFirdayHour and
        /// LateToOpenFirdayMin. Renaming any property here changes its XML element, and files
        /// written under the old name no longer fill it.
        /// </summary>
        public int LateToOpenFirdayHour
        { get { return _lateToOpenFirdayHour; } set { _lateToOpenFirdayHour = value; } }
        public int LateToOpenFirdayMin
        { get { return _lateToOpenFirdayMin; } set { _lateToOpenFirdayMin = value; } }
        public int LateToOpenSaturdayHour
        { get { return _lateToOpenSaturdayHour; } set { _lateToOpenSaturdayHour = value; } }
        public int LateToOpenSaturdayMin
        { get { return _lateToOpenSaturdayMin; } set { _lateToOpenSaturdayMin = value; } }
    }
}
