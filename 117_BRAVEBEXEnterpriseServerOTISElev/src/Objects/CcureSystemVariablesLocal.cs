/*
 * Copies two C-CURE system variables into the running elevator driver and offers read helpers for
 * other system variables that fall back to a default. Initialize registers SystemVariableChanged
 * as a client callback for changes to CCureSystemVariables objects. Each notification naming
 * AllowActivationAfterExpiration or AllowActivationEqualExpiration copies its BoolValue onto
 * ElevatorDriver.ElevatorDriverInstance, where OtisCredentialObject.IsExpired reads them. The two
 * Get helpers wrap the library lookups so that any exception is traced and the caller's default
 * comes back instead.
 */
#region Using

using System;
using System.Globalization;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.Common.SecurityObjects;
using BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Utilities;

#endregion Using

namespace BRAVEBEX.Enterprise.Server.OTISElevatorElevatorDriver.Objects
{
    /// <summary>
    /// This class is used to handle the System Variables.
    /// </summary>
    public class CcureSystemVariablesLocal
    {
        /// <summary>
        /// This method is used to handle the changed system variables.
        /// </summary>
        /// <param name="objectKey"> The changed system variable.</param>
        /// <param name="e">Eventargs.</param>
        public static void SystemVariableChanged(object objectKey, EventArgs e)
        {
            // The first argument is taken as the changed object itself; anything that is not a
            // CCureSystemVariables is ignored.
            var pDev = objectKey as CCureSystemVariables;
            if (pDev != null)
            {
                // Names are compared exactly, case included; a variable with any other name
                // changes nothing.
                if (pDev.Name == "AllowActivationAfterExpiration")
                {
                    // Read by IsExpired when expiration is earlier than activation: true lets such
                    // a credential count as not expired once its activation time has passed.
                    ElevatorDriver.ElevatorDriverInstance.ActivationPostExpiry = pDev.BoolValue;
                }
                if (pDev.Name == "AllowActivationEqualExpiration")
                {
                    // Read by IsExpired when activation and expiration are equal: true makes such
                    // a credential not expired, false makes it expired.
                    ElevatorDriver.ElevatorDriverInstance.ActivationSameAsExpiry = pDev.BoolValue;
                }
            }
        }

        /// <summary>
        /// This method is used to intialize System Variables Class
        /// </summary>
        public static void Initialize()
        {
            // Registration is by type name, so a change to any system variable reaches
            // SystemVariableChanged, which then filters by name. Until this runs the driver's two
            // flags keep whatever values they already had.
            ClientServerConnection.Instance.RegisterTypeClientCallback(typeof(ObjectChangedEventArgs),
                new[] { "LanneDex.NextGen.Common.SecurityObjects.CCureSystemVariables" },
                SystemVariableChanged, NotificationReturn.None);
            return;
        }

        /// <summary>
        /// snVariable starts as defaultValue, so a lookup that throws still returns the default;
        /// for example a failed read called with default 30 returns 30.
        /// </summary>
        public static int GetSystemVariableInt(string category, string variableName, int defaultValue)
        {
            int snVariable = defaultValue;
            try
            {
                snVariable = CCureSystemVariables.GetSystemVariableInt(category, variableName, defaultValue, false);
            }
            catch(DataServiceException ex)
            {
                // The three handlers write the same trace line and keep the default;
                // DataServiceException and ArgumentException end the same way as any other
                // exception.
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableInt()  Exception Details: {0}",
                    ex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            catch(ArgumentException aex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableInt()  Exception Details: {0}",
                    aex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableInt()  Exception Details: {0}",
                    ex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            return  snVariable;
        }
        /// <summary>
        /// Same pattern as GetSystemVariableInt: element starts as defaultValue, so if the lookup
        /// throws while the default is true, the caller gets true.
        /// </summary>
        public static bool GetSystemVariableBool(string category, string variableName, bool defaultValue)
        {
            bool element = defaultValue;
            try 
            {
                element = CCureSystemVariables.GetSystemVariableBool(category, variableName, defaultValue, false);
            }
            catch(DataServiceException ex) 
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableBool()  Exception Details: {0}",
                    ex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            catch(ArgumentException aex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableBool()  Exception Details: {0}",
                    aex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }
            catch (Exception ex)
            {
                var errorMessage = string.Format(
                    CultureInfo.InvariantCulture, "Exception:  CcureSystemVariablesLocal.GetSystemVariableBool()  Exception Details: {0}",
                    ex.Message);
                
                System.Diagnostics.Trace.WriteLineIf(Diagnostics.Traceverbose, errorMessage);
            }  
            return element;
        }
    }
}
