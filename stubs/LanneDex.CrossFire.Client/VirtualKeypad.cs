// Stand-in for the LanneDex CrossFire client's logged-in operator (ClientComponentsManager.TheCurrentOperator)
// and Windows authorization (Authorization.TheCurrentWindowsPrincipal), as the ITV2 virtual keypad (134) uses them.
using System;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.CrossFire.Client.Core
{
    /// <summary>The client's session: the operator logged in to this client.</summary>
    public static partial class ClientComponentsManager
    {
        public static CurrentOperator TheCurrentOperator { get; set; } = new CurrentOperator();
    }

    /// <summary>The logged-in operator, held as its data-service object.</summary>
    public partial class CurrentOperator
    {
        public DataServiceObject DataServiceObject { get; set; } = new DataServiceObject();
    }

    /// <summary>The Windows account the client runs under, as the operator records name it.</summary>
    public static class Authorization
    {
        public static string TheCurrentWindowsPrincipal { get; set; } = Environment.UserDomainName + "\\" + Environment.UserName;
    }
}
