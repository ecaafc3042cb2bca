/*
 * Registers a client component under the name ITV2PersonnelExtensionClientComponent and exposes,
 * as its edit UI, a freshly built ITV2PersonnelExtensionClient.
 */
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component;
using JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component.Properties;
using LanneDex.CrossFire.Client.CustomControlClientFramework;
using LanneDex.CrossFire.Client.Core;

namespace JALBERIO.Intrusion.Client.ITV2PersonnelExtensionClient.Component
{
    /// <summary>
    /// Both attribute arguments carry the same string, which is the name the component is
    /// registered under.
    /// </summary>
    [ClientComponentAttribute("ITV2PersonnelExtensionClientComponent", "ITV2PersonnelExtensionClientComponent")]
    public sealed class ITV2PersonnelExtensionClientComponent : CustomControlBaseClientComponent
    {
        #region Constructors        
        /// <summary>
        /// Initializes a new instance of the <see cref="ITV2PersonnelExtensionClientComponent"/> class.
        /// </summary>
        public ITV2PersonnelExtensionClientComponent()
        {
        }

        #endregion

        #region public Methods

        /// <summary>
        /// Each read of this property builds a new ITV2PersonnelExtensionClient, so two reads never
        /// return the same instance; the attribute marks the property as the component's edit UI.
        /// </summary>
        [ClientComponentEditUIAttribute()]
        public ITV2PersonnelExtensionClient ClientComponentEditUI
        {
            get { return new ITV2PersonnelExtensionClient(); }
        }
        #endregion

    }
}
