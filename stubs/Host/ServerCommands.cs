// Stand-in for what reaches a running server component from outside while the LanneDex CrossFire server runs it:
// an operator's client (its executors, over the same data service), a save or the action engine writing an
// object's properties, the event server's card-read notices and the action engine's notice of an action it runs.
// Read one a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.EventServer;

namespace Host
{
    public static class ServerCommands
    {
        private static int cardReads;

        /// <summary>Runs the actions read from input until quit (or end of input when there is no time limit),
        /// or until the time limit.</summary>
        public static void Run(TextReader input, TimeSpan? limit)
        {
            var quit = new ManualResetEvent(false);
            var reader = new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                {
                    string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (w.Length == 0 || w[0].StartsWith("#", StringComparison.Ordinal)) continue;
                    if (w[0] == "quit") break;
                    try { Do(w); }
                    catch (Exception e) { Console.WriteLine(w[0] + " failed: " + (e.InnerException ?? e).Message); }
                }
                if (line != null || limit == null) quit.Set();
            }) { IsBackground = true };
            reader.SetApartmentState(ApartmentState.STA);
            reader.Start();
            if (limit == null) quit.WaitOne(); else quit.WaitOne(limit.Value);
        }

        private static void Do(string[] w)
        {
            var data = ClientServerConnection.Instance;
            switch (w[0])
            {
                case "client":
                    // the client's notices reach the server over the wire, an object as its light copy (the ITV2 and Galaxy
                    // drivers, 144 and 109, read the sender of an arm or disarm request as a CoreDSO)
                    data.RegisterService(typeof(IClientInterfaceEngine).FullName, new ClientNotices());
                    try { ClientComponentHost.RunCommand(w); }
                    finally { data.RegisterService(typeof(IClientInterfaceEngine).FullName, data.Engine); }
                    Console.WriteLine("client done: " + w[2]);
                    break;
                case "set":
                    {
                        DataServiceObject o = Find(int.Parse(w[1], CultureInfo.InvariantCulture));
                        string[] names = w.Skip(2).Select(a => a.Substring(0, a.IndexOf('='))).ToArray();
                        object[] values = w.Skip(2).Select((a, i) => ServerComponentHost.Convert(a.Substring(a.IndexOf('=') + 1), o.GetType().GetProperty(names[i]).PropertyType)).ToArray();
                        data.UpdateObject(o.ObjectKey, names, values);
                        Console.WriteLine("set " + o.GetType().Name + " " + o.ObjectID + ": " + string.Join(" ", w.Skip(2)));
                        break;
                    }
                case "new":
                    {
                        // a save of a new object in the host's own editors (personnel, credentials, clearance pairs, groups): a seed
                        // line, saved through the data service, which raises its created notices
                        DataServiceObject o = ServerComponentHost.Seed(new StringReader(string.Join(" ", w.Skip(1)))).Single();
                        Console.WriteLine("new " + o.GetType().Name + " " + o.ObjectID);
                        break;
                    }
                case "delete":
                    {
                        // an object deleted there: through its own Delete, which raises its deleted notices
                        DataServiceObject o = Find(int.Parse(w[1], CultureInfo.InvariantCulture));
                        data.DeleteObject(o.ObjectKey);
                        Console.WriteLine("deleted " + o.GetType().Name + " " + o.ObjectID);
                        break;
                    }
                case "card":
                    {
                        // the event server's notices of one card read, in each form the drivers register for
                        var credential = ((DataServiceCollection)data.FindCollection(new CollectionCriteria("LanneDex.NextGen.Common.SecurityObjects.Credential", "CardNumber = ?", long.Parse(w[2], CultureInfo.InvariantCulture)))).FirstOrDefault();
                        if (credential == null) throw new ArgumentException("no credential with card number " + w[2]);
                        DataServiceObject person = Find(System.Convert.ToInt32(credential["PersonnelID"], CultureInfo.InvariantCulture));
                        DataServiceObject door = Find(int.Parse(w[1], CultureInfo.InvariantCulture));
                        string[] forms = w[3] == "admitted" ? new[] { "CardSwipeAdmit", "CardValid", "DoorAccessGranted", "CardAccessOk" }
                            : w[3] == "rejected" ? new[] { "CardRejected" } : throw new ArgumentException("admitted or rejected, not " + w[3]);
                        string stateCode = Interlocked.Increment(ref cardReads).ToString(CultureInfo.InvariantCulture);
                        foreach (string form in forms)
                            data.Engine.Notify(new CoreDSO(person), new MessageProxyEventArgs { MessageType = form, MessageTime = DateTime.UtcNow, StateCode = stateCode, SecondaryObject = new CoreDSO(door) }, true);
                        Console.WriteLine("card " + w[2] + " of " + person.Name + " at " + door.GetType().Name + " " + door.ObjectID + " " + w[3] + ": " + string.Join(", ", forms));
                        break;
                    }
                case "action":
                    {
                        // the action engine runs a stored action (an event's or a schedule's): its notice, with the source that started it
                        DataServiceObject action = Find(int.Parse(w[1], CultureInfo.InvariantCulture)), source = Find(int.Parse(w[2], CultureInfo.InvariantCulture));
                        var notice = (EventArgs)Activator.CreateInstance(ServerComponentHost.FindType("TORLEVO.Enterprise.Common.EventManagement.ActionNotificationEventArgs"));
                        notice.GetType().GetProperty("Source").SetValue(notice, new Dictionary<string, object> { { "ActionGUID", action.GUID }, { "SourceGUID", source.GUID }, { "SourceType", source.GetType().FullName }, { "SourceDSO", new CoreDSO(source) } }, null);
                        data.Engine.Notify(action, notice, true);
                        Console.WriteLine("action " + action.GetType().Name + " " + action.ObjectID + " started by " + source.GetType().Name + " " + source.ObjectID);
                        break;
                    }
                default:
                    Console.WriteLine("unknown action " + w[0] + " (client, set, new, delete, card, action, quit)");
                    break;
            }
        }

        private class ClientNotices : IClientInterfaceEngine
        {
            public void Notify(object sender, EventArgs args, bool immediate)
            {
                // a stored object as its light copy; anything else (a journal entry a server component makes while the client's
                // save reaches it: 063's manual-action entry) as it is
                var dso = sender as DataServiceObject;
                ClientServerConnection.Instance.Engine.Notify(dso != null && dso.ObjectID > 0 ? new CoreDSO(dso) : sender, args, immediate);
            }
        }

        /// <summary>The stored object with this id, whatever its type.</summary>
        private static DataServiceObject Find(int id)
        {
            return ClientServerConnection.Instance.FindObject(new ObjectKey(typeof(DataServiceObject), id)) as DataServiceObject
                ?? throw new ArgumentException("no object " + id);
        }
    }
}
