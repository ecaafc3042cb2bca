/*
 * Plain holder for one entry in ImportvalidationBase's users-to-create map: an ID and two string
 * lists, PAN and SCN. Both lists stay null until they are assigned. The setters store the
 * reference they are given without copying it.
 */
using System.Collections.Generic;

namespace BRAVEBEX.Intrusion.Client.ITV2CCureClient.Import.ImportUserInterface
{
    public class Itv2UserListForImport
    {
        private string _ID;
        private IList<string> _PAN;
        private IList<string> _SCN;

        public Itv2UserListForImport()
        {

        }
        public string ID
        {
            set
            {
                _ID = value;
            }
            get
            {
                return _ID;
            }
        }
        public IList<string> PAN
        {
            set
            {
                _PAN = value;
            }
            get
            {
                return _PAN;
            }
        }
        public IList<string> SCN
        {
            set
            {
                _SCN = value;
            }
            get
            {
                return _SCN;
            }
        }
    }
}
