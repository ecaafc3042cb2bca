/*
 * Holds four settable values describing one output: its name, number, type and board, with no
 * logic of its own.
 */
using BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureObjects;
using LanneDex.CrossFire.Common.Core;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.CCure.GalaxyCCureClient
{
    public class OutputInfo
    {
        public string OutputName
        {
            get;
            set;
        }

        public int OutputNumber
        {
            get;
            set;
        }

        public string OutputType
        {
            get;
            set;
        }

        public string OutputBoard
        {
            get;
            set;
        }
    }
}
