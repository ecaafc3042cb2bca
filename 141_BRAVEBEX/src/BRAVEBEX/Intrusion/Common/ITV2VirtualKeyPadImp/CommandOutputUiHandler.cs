/*
 * Finds the command outputs 1 to 4 of one device and sends the UI a fresh list whenever an output
 * object changes. GetOutputs queries the device's outputs and keeps, for each supported type in
 * order, the first output of that type. It stores the result in Outputs. The change callback runs
 * the same query again but passes on only outputs whose OutputTypeName already appears in Outputs.
 * GetOutputs, or a set of Outputs, must therefore come before any update, or UpdateUi receives an
 * empty list.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2VirtualKeyPadImp
{
    using LanneDex.CrossFire.Common.ClientInterfaceLayer;
    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BRAVEBEX.Intrusion.Common.ITV2Objects;
    using Timer = System.Timers.Timer;

    public class CommandOutputUiHandler : Interfaces.IVkOutputUiHandler
    {
        private readonly DataServiceObject _dataServiceObject;
        private List<ITV2OutputTypeEnum> supportedTypes = new List<ITV2OutputTypeEnum>
        {
            ITV2OutputTypeEnum.CommandOutput1,
            ITV2OutputTypeEnum.CommandOutput2,
            ITV2OutputTypeEnum.CommandOutput3,
            ITV2OutputTypeEnum.CommandOutput4
        };
        private Timer aTimer;

        public CommandOutputUiHandler(DataServiceObject dataServiceObject)
        {
            _dataServiceObject = dataServiceObject;
            // Any change to any Itv2IntrusionOutput, for any device, triggers a full query and an
            // UpdateUi.
            ClientServerConnection.Instance.RegisterTypeClientCallback(
                typeof(ObjectChangedEventArgs).FullName,
                new[] { typeof(Itv2IntrusionOutput).FullName },
                OnTimedEvent);
        }

        /// <summary>
        /// Filled by GetOutputs, or set by the caller. OnTimedEvent uses its OutputTypeName values
        /// as the filter for what it reports.
        /// </summary>
        private List<Interfaces.IOutput> _outputs = new List<Interfaces.IOutput>();
        public List<Interfaces.IOutput> Outputs
        {
            get => _outputs;
            set => _outputs = value;
        }

        private void OnTimedEvent(object sender, EventArgs eventArgs)
        {
            int deviceId = int.Parse(_dataServiceObject["ObjectID"].ToString());
            // The query matches only on the device's ObjectID, and PageSize int.MaxValue returns
            // all of the device's outputs in one page.
            var collectionCriteria = new CollectionCriteria(typeof(Itv2IntrusionOutput), null, null)
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { deviceId },
                PageNumber = 1,
                PageSize = int.MaxValue
            };
            var collOutputs =
                ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;
            var supportedTypes = new List<ITV2OutputTypeEnum>
        {
            ITV2OutputTypeEnum.CommandOutput1,
            ITV2OutputTypeEnum.CommandOutput2,
            ITV2OutputTypeEnum.CommandOutput3,
            ITV2OutputTypeEnum.CommandOutput4
        };
            var dataItems = collOutputs.Select(item => item as Itv2IntrusionOutput).ToList();
            // For each supported type in order, the query takes the first output with that type
            // and drops types that have no output. For example, outputs typed CommandOutput3,
            // CommandOutput1 and CommandOutput1 give [first CommandOutput1, CommandOutput3].
            List<Itv2IntrusionOutput> filteredOutputs = (from supportedtype in supportedTypes
                                                             where dataItems != null
                                                             select dataItems.Find(o => o.ITV2OutputType == supportedtype)).Where(output => output != null).ToList();

            var lstOutput = new List<Interfaces.IOutput>();
            if (filteredOutputs != null)
            {
                foreach (var item in filteredOutputs)
                {
                    var dso = (DataServiceObject)item;
                {
                    // An output is reported only if Outputs holds one with the same
                    // OutputTypeName. Types absent from the last GetOutputs are never sent.
                    if (dso is Itv2IntrusionOutput itv2Output && Outputs != null
                                                              && Outputs.Any(op => op.OutputTypeName == itv2Output.OutputTypeName))
                    {
                        lstOutput.Add(itv2Output);
                    }
                }
                }

                // The list is passed as the sender rather than this handler, so subscribers must
                // read the outputs from the sender argument.
                UpdateUi?.Invoke(lstOutput, EventArgs.Empty);
            }
        }

        public List<Interfaces.IOutput> GetOutputs()
        {
            var collectionCriteria = new CollectionCriteria(typeof(Itv2IntrusionOutput), null, null)
            {
                WhereClause = "DeviceID = ?",
                Arguments = new object[] { int.Parse(_dataServiceObject["ObjectID"].ToString()) },
                PageNumber = 1,
                PageSize = int.MaxValue
            };

            var collOutputs = ClientServerConnection.Instance.FindCollection(collectionCriteria) as DataServiceCollection;

            var supportedTypes = new List<ITV2OutputTypeEnum>
            {
                ITV2OutputTypeEnum.CommandOutput1,
                ITV2OutputTypeEnum.CommandOutput2,
                ITV2OutputTypeEnum.CommandOutput3,
                ITV2OutputTypeEnum.CommandOutput4
            };
            var dataItems = collOutputs.Select(item => item as Itv2IntrusionOutput).ToList();
            // The selection rule matches OnTimedEvent: at most one output per type, ordered
            // CommandOutput1 to CommandOutput4. The result replaces Outputs, which becomes the
            // filter for later updates.
            Outputs = (from supportedtype in supportedTypes
                       where dataItems != null
                       select dataItems.Find(o => o.ITV2OutputType == supportedtype)).Where(output => output != null).Cast<Interfaces.IOutput>().ToList();
            return Outputs;
        }

        public event EventHandler UpdateUi;

        public void Initialize()
        {
        }
    }
}
