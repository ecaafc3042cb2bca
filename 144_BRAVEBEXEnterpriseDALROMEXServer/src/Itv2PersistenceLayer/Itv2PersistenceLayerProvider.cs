/*
 * Gives access to the Itv2 persistence helpers for panels, partitions, zones, outputs, keypads and
 * users; each property read builds a new helper instance, so callers share no state through this
 * provider.
 */
namespace BRAVEBEX.Enterprise.DALROMEX.ServerComponent.Itv2PersistenceLayer
{
    internal class Itv2PersistenceLayerProvider
    {
        #region Panel

        internal Panel Panel => new Panel();

        #endregion

        #region Partition

        internal Partition Partition => new Partition();

        #endregion

        #region Zone

        internal Zone Zone => new Zone();

        #endregion

        #region Output

        internal Output Output => new Output();

        #endregion

        #region Keypad

        internal Keypad Keypad => new Keypad();

        #endregion

        #region User

        internal User User => new User();

        #endregion
    }
}
