// Stand-in for the LanneDex CrossFire server's component host: creates a server component by type
// name the way the host does (factory CreateServerComponent), calls Connect, then Heartbeat every
// interval, and Shutdown at the end, against the in-memory data service (seeded from a small file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace Host
{
    public class ServerComponentHost : IDisposable
    {
        private Timer heartbeatTimer;
        private int beating;

        /// <summary>The running component.</summary>
        public ServerComponent Component { get; private set; }

        /// <summary>Number of Heartbeat calls made, and how many returned false.</summary>
        public int Heartbeats { get; private set; }
        public int FailedHeartbeats { get; private set; }

        /// <summary>Finds a type by full name in the loaded assemblies (and those beside the host).</summary>
        public static Type FindType(string typeName)
        {
            Type t = Type.GetType(typeName, false);
            if (t != null) return t;
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(typeName, false);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>Creates the class by name; when it is a factory (has CreateServerComponent), the
        /// component it creates is the one run.</summary>
        public static ServerComponent CreateServerComponent(string typeName)
        {
            Type t = FindType(typeName);
            if (t == null) throw new TypeLoadException("Type not found: " + typeName);
            object o = Activator.CreateInstance(t);
            MethodInfo factory = t.GetMethod("CreateServerComponent", Type.EmptyTypes);
            if (factory != null && typeof(ServerComponent).IsAssignableFrom(factory.ReturnType))
                return (ServerComponent)factory.Invoke(o, null);
            return (ServerComponent)o;
        }

        /// <summary>The component a type keeps in its public static Instance property (a Windows service host,
        /// e.g. 060 for the OTIS driver, starts that one rather than creating its own).</summary>
        public static ServerComponent StaticInstance(string typeName)
        {
            Type t = FindType(typeName);
            if (t == null) throw new TypeLoadException("Type not found: " + typeName);
            PropertyInfo p = t.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static);
            if (p == null) throw new MissingMemberException(typeName, "Instance");
            return (ServerComponent)p.GetValue(null, null);
        }

        /// <summary>Creates the component, calls Connect and starts the periodic Heartbeat.</summary>
        public ServerComponent Start(string typeName, TimeSpan heartbeatInterval)
        {
            return Start(CreateServerComponent(typeName), heartbeatInterval);
        }

        public ServerComponent Start(ServerComponent component, TimeSpan heartbeatInterval)
        {
            Itv2StoredProcedures.Register();
            BelreRenStoredProcedures.Register();
            OtisStoredProcedures.Register();
            Component = component;
            Component.Connect();
            heartbeatTimer = new Timer(_ => Beat(), null, heartbeatInterval, heartbeatInterval);
            return Component;
        }

        private void Beat()
        {
            if (Interlocked.Exchange(ref beating, 1) == 1) return;
            try
            {
                bool ok;
                try { ok = Component.Heartbeat(); }
                catch (Exception e) { Console.Error.WriteLine("Heartbeat: " + e.Message); ok = false; }
                Heartbeats++;
                if (!ok) FailedHeartbeats++;
            }
            finally { Interlocked.Exchange(ref beating, 0); }
        }

        /// <summary>Stops the heartbeat and calls Shutdown.</summary>
        public void Shutdown()
        {
            if (heartbeatTimer != null) { heartbeatTimer.Dispose(); heartbeatTimer = null; }
            while (Interlocked.CompareExchange(ref beating, 1, 0) == 1) Thread.Sleep(5);
            if (Component != null) { Component.Shutdown(); Component = null; }
            Interlocked.Exchange(ref beating, 0);
        }

        public void Dispose() { Shutdown(); }

        /// <summary>Saves objects into the in-memory data service, one a line:
        /// "Type.Full.Name Prop=Value Prop=Value" (values without spaces; '#' starts a comment).
        /// A value is converted to the property's type (enums by name or number, a System.Type by its full name, a byte[]
        /// as 0x and hex, an object-typed property given a type name as an instance of that type). A line starting with
        /// '+' is an object of the Container of the one above it, saved with it as its aggregate. Returns the objects.</summary>
        public static List<DataServiceObject> Seed(TextReader reader)
        {
            var saved = new List<DataServiceObject>();
            DataServiceObject aggregate = null;
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                bool child = line.StartsWith("+", StringComparison.Ordinal);
                string[] parts = line.TrimStart('+').Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                Type t = FindType(parts[0]);
                if (t == null) throw new TypeLoadException("Type not found: " + parts[0]);
                var dso = (DataServiceObject)ClientServerConnection.Instance.CreateObject(t);
                foreach (string assignment in parts.Skip(1))
                {
                    int eq = assignment.IndexOf('=');
                    string name = assignment.Substring(0, eq), text = assignment.Substring(eq + 1);
                    PropertyInfo p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                    if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
                        p.SetValue(dso, Convert(text, p.PropertyType), null);
                    else
                        // a stored procedure's column: a whole number as the database's int
                        dso[name] = dso is StoredProcedureRow && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int number) ? number : text;
                }
                if (child) aggregate.Container.Add(dso); else aggregate = dso;
                ClientServerConnection.Instance.PersistObject(aggregate);
                saved.Add(dso);
            }
            return saved;
        }

        internal static object Convert(string text, Type type)
        {
            Type u = Nullable.GetUnderlyingType(type) ?? type;
            if (u == typeof(string)) return text;
            if (u == typeof(Type)) return FindType(text) ?? throw new TypeLoadException("Type not found: " + text);
            // binary as SQL writes it, 0x and hex (also for an object-typed property kept as a binary column: landing matrices)
            if ((u == typeof(byte[]) || u == typeof(object)) && text.StartsWith("0x", StringComparison.Ordinal))
                return Enumerable.Range(0, (text.Length - 2) / 2).Select(i => System.Convert.ToByte(text.Substring(2 + 2 * i, 2), 16)).ToArray();
            // an object-typed property given a type name (an action item's command object): an instance, as the client stores it
            if (u == typeof(object) && FindType(text) is Type commandType) return Activator.CreateInstance(commandType);
            if (u.IsEnum) return Enum.Parse(u, text, true);
            if (u == typeof(Guid)) return Guid.Parse(text);
            return System.Convert.ChangeType(text, u, CultureInfo.InvariantCulture);
        }
    }
}
