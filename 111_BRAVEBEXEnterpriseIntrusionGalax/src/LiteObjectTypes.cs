/*
 * Provides static type helpers. IsUnifiedMachine sends a stored-procedure request through the
 * client-server connection and turns its returned status into a flag. GalaxyPanelTypeFullName
 * returns a constant panel type name.
 */
using JALBERIO.Unified.Client.Core.Misc;

namespace BRAVEBEX.Enterprise.Intrusion.Galaxy.Victor.GalaxyLiteObjects
{
    public class LiteObjectTypes
    {
        static public bool IsUnifiedMachine()
        {
            TORLEVO.Enterprise.Common.Journal.CheckForStandaloneCCure request = new TORLEVO.Enterprise.Common.Journal.CheckForStandaloneCCure();
            // The data service engine runs the request as a stored procedure, and the filled-in
            // request comes back as the operation result.
            var status = LanneDex.CrossFire.Common.ClientInterfaceLayer.ClientServerConnection.Instance.ServiceRequest(typeof(LanneDex.CrossFire.Common.DataServiceLayer.IDataServiceEngine).FullName, "ExecuteStoredProcedure", new object[] { request });
            bool bResult = false;
            // A null response, a result of another type or a null @Status leaves the result false.
            // Only a @Status value of 3 gives true, and the cast requires @Status to hold a
            // SqlByte.
            if (status != null && status.OperationResult != null)
            {
                request = status.OperationResult as TORLEVO.Enterprise.Common.Journal.CheckForStandaloneCCure;
                if (request != null && request["@Status"] != null)
                {
                    if (((System.Data.SqlTypes.SqlByte)(request["@Status"])).Value == 3)
                    {
                        bResult = true;
                    }
                }
            }
            return bResult;
        }
        public static string GalaxyPanelTypeFullName
        {
            get { return "BRAVEBEX.Enterprise.Intrusion.Galaxy.Common.Objects.Panel"; }
        }
    }
}
