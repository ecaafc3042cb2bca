/*
 * Routes each journal helper to every message contract registered for its message type. One
 * instance, held in a static field, finds all types implementing IJournalMessageContract and
 * creates one object of each. It groups these objects in a map keyed by what MessageType()
 * returns. JournalMessage looks up the helper's type in that map, sets NoForward and calls each
 * contract in turn. A contract is given its own message-object list where one is supplied.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace BRAVEBEX.Intrusion.Common.IjournalProxy
{
    public class JournalProxyBase : IJournalProxy
    {
        private static JournalProxyBase instance = new JournalProxyBase();
               
        private System.Type[] types;

        protected LanneDex.CrossFire.Common.Core.ErrorLogger Log_error = new LanneDex.CrossFire.Common.Core.ErrorLogger("JournalProxyBase");

        /// <summary>
        /// Maps each MessageType() value to a List&lt;object&gt; of contracts; a helper matches
        /// only when its type string equals a key.
        /// </summary>
        private Dictionary<object, object> msgtype_Map = new Dictionary<object, object>();

        /// <summary>
        /// Private, so the map is built just once, for the static instance.
        /// </summary>
        private JournalProxyBase()
        {
            MessageIdentifier();
        }

        public static JournalProxyBase GetJournalProxy
        {
            get
            {
                return instance;
            }
        }

        #region IJournalProxy Members

        public void JournalMessage(BRAVEBEX.Intrusion.Common.JournalMessageContract.IJournalHelper helper)
        {
            string errorText = "calling JournalProxyBase.JournalMessage:";
            List<object> retrunlst = new List<object>();
            try
            {
                // A null helper, an empty type or an unregistered type returns without effect.
                if (helper != null && (!String.IsNullOrEmpty(helper.MessageTypeProperty)))
                {
                    if (msgtype_Map.ContainsKey(helper.MessageTypeProperty))
                    {
                        retrunlst = (List<object>)msgtype_Map[helper.MessageTypeProperty];
                        if (retrunlst.Count > 0)
                        {
                            // Example: a Printout contract and one other are registered, and
                            // ContractSpecificObjects has a Printout key, so NoForward is true for
                            // both calls; without that key it is false.
                            helper.NoForward = retrunlst.Any(c => (c as JournalMessageContract.IJournalMessageContract).MessageContractType.Equals(JournalMessageContract.ContractType.Printout) && helper.ContractSpecificObjects != null && helper.ContractSpecificObjects.Any(x => x.Key == JournalMessageContract.ContractType.Printout));

                            foreach (Object obj in retrunlst)
                            {
                                #region contract based object specific parameters to be replaced
                                // The next contract must see the caller's list, not this
                                // contract's replacement.
                                List<LanneDex.CrossFire.Common.Core.INotifier> backUpBeforeReplace = helper.MessageObjects;

                                var Jmc = obj as JournalMessageContract.IJournalMessageContract;


                                // Contracts without their own list keep the caller's
                                // MessageObjects, and DSO follows whichever list is current.
                                if (helper.ContractSpecificObjects != null && helper.ContractSpecificObjects.Count > 0 && helper.ContractSpecificObjects.ContainsKey(Jmc.MessageContractType))
                                {
                                    helper.MessageObjects = helper.ContractSpecificObjects[Jmc.MessageContractType];
                                }
                                #endregion
                                // If this throws, the restore and the remaining contracts are
                                // skipped.
                                Jmc.JournalMessage(helper);
                                #region contract based object specific parameters to be restored

                                helper.MessageObjects = backUpBeforeReplace;
                                #endregion

                            }
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                Log_error.WriteLogEntry(errorText + ex.ToString(), EventLogEntryType.Error);
            }
        }

        public void MessageIdentifier()
        {
            string errorText = "Loading Message Types from MessageIdentifier:";
            // Because one try covers the loop, a type that cannot be created ends discovery, and
            // only the contracts mapped before it are kept.
            try
            {
                types = LanneDex.CrossFire.Common.Core.TypeManager.Instance.FindTypesByInterface(typeof(JournalMessageContract.IJournalMessageContract));

                foreach (Type t in types)
                {

                    // Activator.CreateInstance needs a public parameterless constructor on each
                    // type.
                    JournalMessageContract.IJournalMessageContract JMC = (JournalMessageContract.IJournalMessageContract)Activator.CreateInstance(t);
                    List<object> JMClist = new List<object>();
                    // Contracts with the same MessageType() share one list, in discovery order.
                    if (msgtype_Map.ContainsKey(JMC.MessageType()))
                    {
                        JMClist = (List<object>)msgtype_Map[JMC.MessageType()];
                        JMClist.Add(JMC);
                        msgtype_Map.Remove((JMC).MessageType());
                        msgtype_Map.Add((JMC).MessageType(), JMClist);

                    }
                    else
                    {
                        JMClist.Add(JMC);
                        msgtype_Map.Add((JMC).MessageType(), JMClist);
                    }

                }
            }
            catch (Exception ex)
            {
                Log_error.WriteLogEntry(errorText + ex.ToString(), EventLogEntryType.Error);
            }

        }

        #endregion

    }
}
