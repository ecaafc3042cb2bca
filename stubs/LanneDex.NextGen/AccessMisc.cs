// Stand-in for LanneDex.NextGen.AccessMisc.AccessMisc, the client helper that (re)loads a lite's child
// lites: for each child lite type, the stored objects of its data-service type matching the select clause
// (its "?" bound to the given values), wrapped as lites of that type, replace that type's children in the
// lite's Container. Works by reflection on the lite (Container, DsoType), as the lite classes live in the
// client library.
using System;
using System.Collections;
using System.Collections.Generic;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;

namespace LanneDex.NextGen.AccessMisc
{
    public static class AccessMisc
    {
        public static void UpdateLiteContainer(this object lite, Dictionary<Type, string> typesAndSelectClauses, Guid guid)
        {
            UpdateLiteContainer(lite, typesAndSelectClauses, new object[] { guid });
        }

        public static void UpdateLiteContainer(object lite, Dictionary<Type, string> typesAndSelectClauses, object[] arguments)
        {
            var container = (IList)lite.GetType().GetProperty("Container").GetValue(lite, null);
            foreach (KeyValuePair<Type, string> entry in typesAndSelectClauses)
            {
                object prototype = Activator.CreateInstance(entry.Key);
                string dsoType = (string)entry.Key.GetProperty("DsoType").GetValue(prototype, null);
                for (int i = container.Count - 1; i >= 0; i--)
                {
                    if (entry.Key.IsInstanceOfType(container[i])) { container.RemoveAt(i); }
                }
                var found = (ObservableDSOCollection)ClientServerConnection.Instance.FindObservableCollection(new CollectionCriteria(dsoType, entry.Value, arguments), false);
                foreach (CoreDSO child in found) { container.Add(Activator.CreateInstance(entry.Key, child)); }
            }
        }
    }
}
