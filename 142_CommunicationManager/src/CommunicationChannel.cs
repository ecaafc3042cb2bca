using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using TransportLibrary.v2;
using ProtocolInterface;
using System.Threading.Tasks;

namespace CommunicationManager
{
    /// <summary>
    /// This class is the representation of a channel over which the comunication with device will happen.
    /// It will have 4 queues, Receive, Transmit, Command and ProcessedCommand.
    /// The receive queues will be filled by CommunicationManager. However its ProtocolLayer should let the CommunicationManager know
    /// if an individual response is complete / part of a huge command.
    /// The CommunicationChannel will treat each response in the receive queue as the response to one of the commands sent previously.
    /// Whenenver some data is received, it will create an event to inform that to its owner.
    /// The Transmit queues will have messages. The transmit queue will only process one message at a time. Only after the response for a command is obtained,
    /// it will proceed with next message in the transmit queue.
    /// </summary>
    public class CommunicationChannel
    {
        /// <summary>
        /// The key on which lock should be done for the collection property named LastPendingData
        /// </summary>
        private readonly object _lockOnLastPendingData = new object();

        /// <summary>
        /// The key on which lock should be done for the collection property named ProtocolLayerContext
        /// </summary>
        private readonly object _lockForProtocolLayerContext = new object();

        /// <summary>
        /// The private variable backing the collection property LastPendingData
        /// </summary>
        private byte[] _lastPendingData;

        /// <summary>
        /// The private variable backing the collection property ReceiveQueue
        /// </summary>
        private readonly Queue<byte[]> _receiveQueue;

        /// <summary>
        /// Holds if channel is yielded from transmitting, waiting for execution.
        /// </summary>
        private bool _inYield = true;
        
        /// <summary>
        /// Identifies the panel in every DataReceived and ConnectionChanged event this channel
        /// raises; it is set once in the constructor.
        /// </summary>
        private readonly Guid _panelId;
        /// <summary>
        /// Gate shared by the command worker and blocking mode. It is created signalled, so the
        /// first WaitOne by either side passes at once, and whichever side holds it must Set it
        /// again before the other side can transmit.
        /// </summary>
        private readonly AutoResetEvent _transmitSignal;

        /// <summary>
        /// Queue created for holding commands.
        /// </summary>
        public Queue<CommandInstance> CommandQueue;
        /// <summary>
        /// Queue created for holding processed commands. Maximum capacity is 50. 
        /// </summary>
        public Queue<CommandInstance> ProcessedCommandQueue;
        /// <summary>
        /// list created for holding processed Recent Messages. Maximum capacity is 10.
        /// </summary>
        public List<MessageWithState> ProcessedMessageList;
        /// <summary>
        /// Queue created for storing Command Messages to be transmitted.
        /// </summary>
        public Queue<MessageWithState> TransmitQueue;

        /// <summary>
        /// Gets the id of the panel for the channel
        /// </summary>
        public Guid PanelId
        {
            get { return _panelId; }
        }

        /// <summary>
        /// Task factory for the concurrent execution of command and message queue processing
        /// </summary>
        public TaskScheduler TaskSchedulerHighPriority
        {
            get; set;
        }

        /// <summary>
        /// The instance which should be used to communicate with the device
        /// </summary>
        public ClientConnection TransportLayerInstance
        {
            get;
            private set;
        }

        /// <summary>
        /// value indicating if the channel is ready to communicate with the device
        /// </summary>
        public bool IsReadyToCommunicate { get; set; }


        /// <summary>
        /// Placeholder containing the data which needs to be remembered between two method executions for ITransportLayer and HeaderPayloadTrailer pair respectively
        /// </summary>
        public object TransportLayerContext
        {
            get;
            set;
        }

        /// <summary>
        /// value indicating the reference to the protocol layer which will have the logic for converting the commands to messages and vice versa
        /// </summary>
        public IProtocolLayer ProtocolLayer
        {
            get;
            set;
        }

        /// <summary>
        /// Placeholder containing the data which needs to be remembered between two method executions for IProtocolLayer
        /// </summary>
        public object ProtocolLayerContext
        {
            get;
            set;
        }

        /// <summary>
        /// A channel will be in blocking-mode while transmitting a high-priority command from a blocking thread. 
        /// The command will be executed in then context of the calling thread.
        /// </summary>
        public bool IsChannelInBlockingMode { get; private set; }

        /// <summary>
        /// value indicating the ChannelId which will be unique for each channel of all connection type
        /// </summary>
        public Guid ChannelId { get; set; }

        /// <summary>
        /// The event which the communication channel will use to provide the response packets.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceivedEvent;

        /// <summary>
        /// This function should be used by the communication to raise the DataReceivedEvent
        /// </summary>
        /// <param name="values">Dictionary of values received from the device</param>
        protected void OnDataReceived(Dictionary<string, object> values)
        {
            EventHandler<DataReceivedEventArgs> handler = DataReceivedEvent;
            if (handler != null)
            {
                handler(this, new DataReceivedEventArgs() { DeviceId = _panelId, ChannelId = ChannelId, Values = values });
            }

        }

        /// <summary>
        /// Event raised when the command execution state changes
        /// </summary> 
        public event EventHandler<CommandExecutionEventArgs> CommandExecutionStateChanged;

        /// <summary>
        /// This function should be used by the communication to raise the CommandExecutionStateChanged event
        /// </summary>
        /// <param name="commandInstance">Command on which execution state changed</param>
        protected void OnCommandExecutionStateChanged(CommandInstance commandInstance)
        {
            EventHandler<CommandExecutionEventArgs> handler = CommandExecutionStateChanged;
            if (handler != null)
            {
                handler(this, new CommandExecutionEventArgs() { Command = commandInstance.ProtocolCommand, CommandId = commandInstance.CommandInstanceId, State = commandInstance.State });
            }
        }

        /// <summary>
        /// Event raised when an exception occurs in communication channel
        /// </summary>
        public event EventHandler<CommunicationManagerExceptionEventArgs> ErrorOccurred;

        /// <summary>
        /// This function should be used by the communication to raise the ErrorOccurred event
        /// </summary>
        /// <param name="communicationManagerException">Exception which occured in communication</param>
        protected void OnError(CommunicationManagerException communicationManagerException)
        {
            EventHandler<CommunicationManagerExceptionEventArgs> handler = ErrorOccurred;
            if (handler != null)
            {
                handler(this, new CommunicationManagerExceptionEventArgs() { Exception = communicationManagerException });
            }
        }

        /// <summary>
        /// Event raised when device communication state changes
        /// </summary>
        public event EventHandler<ConnectionChangedEventArgs> ConnectionChanged;

        /// <summary>
        /// This function should be used by the communication to raise the ConnectionChanged event
        /// </summary>
        protected void OnConnectionChanged()
        {
            EventHandler<ConnectionChangedEventArgs> handler = ConnectionChanged;
            if (handler != null)
            {
                handler(this, new ConnectionChangedEventArgs() { DeviceId = _panelId, ChannelId = ChannelId, IsConnected = IsReadyToCommunicate });
            }
        }

        /// <summary>
        /// Built only from inside this assembly. The transport is attached later by Start, so
        /// TransportLayerInstance stays null until Start has run.
        /// </summary>
        internal CommunicationChannel(Guid panelId)
        {
            _panelId = panelId;
            // Starts signalled so the first command, or the first BeginBlockingTransmitMode call,
            // does not wait on an idle channel.
            _transmitSignal = new AutoResetEvent(true);
            _receiveQueue = new Queue<byte[]>();
            TransmitQueue = new Queue<MessageWithState>();
            CommandQueue = new Queue<CommandInstance>();
            // The 50 is only the initial capacity. The 50-entry limit is enforced in
            // DequeueWaitingCommand by dropping the oldest entry.
            ProcessedCommandQueue = new Queue<CommandInstance>(50);
            // The 10 is only the initial capacity. AddMessageToHistoryList keeps the list at 10 by
            // dropping index 0.
            ProcessedMessageList = new List<MessageWithState>(10);
        }

        /// <summary>
        /// Handles one packet from the receive queue per run. If more packets are queued, it
        /// schedules another run on the high-priority scheduler, so packets are parsed in arrival
        /// order.
        /// </summary>
        private void ReceiverWorker()
        {
            if (!IsReadyToCommunicate)
                return;

            // Works on a copy of the context reference, because ParseData takes it by ref.
            // UpdateProtocolLayerContext only stores the result back while the stored context is
            // still null.
            object protocolContext = ProtocolLayerContext;

             byte[] responseBytes = null;

             lock (_receiveQueue)
            {
                if (_receiveQueue.Count > 0)
                {
                    responseBytes = _receiveQueue.Dequeue();
                }
            }
            
            if (responseBytes == null)
            {
               
                // This count is read without the lock. It only lets a run that found nothing
                // re-schedule itself if data has arrived since.
                if ( _receiveQueue.Count > 0)
                {
                    Task.Factory.StartNew(ReceiverWorker,
                                                                CancellationToken.None,
                                                                TaskCreationOptions.None,
                                                                CommunicationManager.TaskSchedulerHighPriority);
                }
                return;
            }
 
            IList<IProtocolMessage> responses = null;
            byte [] ackPacket =null;

            // ParseData reports whether the packet was an Ack, a Nack or a Response. It can also
            // hand back parsed messages and a packet to send in reply.
            var messageType =   ProtocolLayer.ParseData(responseBytes, ref protocolContext, out responses,out ackPacket);
            UpdateProtocolLayerContext(protocolContext);

            
            switch (messageType)
            {
                case ProtocolMessageType.Ack:
                    // The Ack applies to the message at the head of the transmit queue. A head
                    // that is still READY is polled briefly, because the transmit worker may not
                    // yet have marked it WAITING_FOR_ACK.
                    MessageWithState ackedMessage = RetrieveFirstWaitingForAckMessageFromTransmitQueue();
                    if (ackedMessage != null && ackedMessage.State == MessageState.WAITING_FOR_ACK)
                    {
                        // Dequeuing here changes the state to SUCCESS. That ends the retry loop in
                        // WaitAndRetransmitMessage, which checks the state on every pass.
                        DequeueTransmitQueue(MessageState.SUCCESS);
                        Logger.Log($"Receive Worker - Ack Recvd. DeQueuing first message in TxQ is { ackedMessage.ProtocolMessage.GetType()} and in state {ackedMessage.State},Command Id:{ackedMessage.CommandId},Msg Id:{ackedMessage.MessageId}");
                    }
                    else
                    {
                        Logger.Log($"Receive Worker - Ack Recvd. No TxQ message is waiting for Ack / Nack.");
                    }
                    break;
                case ProtocolMessageType.Nack:
                    MessageWithState nackedMessage = RetrieveFirstWaitingForAckMessageFromTransmitQueue();
                    if (nackedMessage != null && nackedMessage.State == MessageState.WAITING_FOR_ACK)
                    {

                        // A Nack fails the head message, discards the rest of the command's
                        // messages and aborts the command at the head of the command queue.
                        AbortProcessingCurrentMessageAndCommand(MessageState.FAILURE);
                        Logger.Log($"Receive Worker - Nack Recvd. Aborting current InProgress Command and clearing the TxQ. Message that was waiting in TxQ is {nackedMessage.ProtocolMessage.GetType()} and in state {nackedMessage.State},Command Id:{nackedMessage.CommandId},Msg Id:{nackedMessage.MessageId}");
                    }
                    else
                    {
                        Logger.Log($"Receive Worker - Nack Recvd. No TxQ message is waiting for Ack / Nack.");
                    }
                    break;
                // A plain response changes no transmit state. Its payload is handled by the
                // responses loop below.
                case ProtocolMessageType.Response:
                    break;
            }

            if (responses != null && responses.Count > 0 )
            {
                foreach (var response in responses)
                {
                    // Each message parses the whole packet. The type name is added under the key
                    // "Type" so subscribers can tell messages apart within one event.
                    var values = response.ParseData(responseBytes, ref protocolContext);
                    UpdateProtocolLayerContext(protocolContext);
                    if (values != null)
                    {
                        Logger.Log($"Receive Worker - message recvd and is { response.GetType()}, Packet :{Logger.ConvertByteArrayToString(responseBytes)}");
                        values.Add("Type", response.GetType().FullName);
                        OnDataReceived(values);
                    }
                }
                
            }

            // A reply packet requested by the protocol layer is sent at once. A send failure is
            // only logged.
            if (ackPacket != null && ackPacket.Length >0)
            {
                try
                {
                    Logger.Log($"Receive Worker - Sending next message as specified by IProtocolLayer:ParseData {Logger.ConvertByteArrayToString(ackPacket)}");
                    TransportLayerInstance.SendData(ackPacket);
                }
                catch (Exception e)
                {                    
                    Logger.Log($"Tx Data Packet Error in ReceiverWorker(): {e.Message}");                   
                }
            }
            responseBytes = null;

            // Re-checked under the lock so a packet enqueued during this run still gets a worker.
            lock (_receiveQueue)
            {
                if (_receiveQueue.Count > 0)
                {
                    Task.Factory.StartNew(ReceiverWorker,
                                                                CancellationToken.None,
                                                                TaskCreationOptions.None,
                                                                CommunicationManager.TaskSchedulerHighPriority);
                }
            }

        }

        /// <summary>
        /// The order matters: the head message is moved to history with the given state before the
        /// remaining messages are cleared and the command is aborted.
        /// </summary>
        private void AbortProcessingCurrentMessageAndCommand(MessageState messageState)
        {
            DequeueTransmitQueue(messageState);
            TransmitQueue.Clear();
            DequeueWaitingCommand(CommandProcessingState.ABORTED);
        }

        
        /// <summary>
        /// Waits up to 15 × 10 ms, about 150 ms, for the head to leave READY. It returns the head
        /// even if that head is still READY, and returns null only when the queue is empty.
        /// </summary>
        private MessageWithState RetrieveFirstWaitingForAckMessageFromTransmitQueue()
        {
            MessageWithState message = null;
            if (TransmitQueue.Count > 0)
            {
                message = TransmitQueue.Peek();
            }

            int retryCount = 15;
            while (message != null && message.State == MessageState.READY && retryCount-- > 0)
            {
                Thread.Sleep(10);
                if (TransmitQueue.Count > 0)
                {
                    message = TransmitQueue.Peek();
                }
            }

            return message;

        }
        /// <summary>
        /// On an empty queue this does nothing. Otherwise the message gets its final state and goes
        /// into the 10-entry history.
        /// </summary>
        private void DequeueTransmitQueue(MessageState newState)
        {
            MessageWithState message = null;
            lock (TransmitQueue)
            {
                if (TransmitQueue.Count > 0)
                {
                    message = TransmitQueue.Dequeue();
                }
            }

            if (message != null)
            {
                Logger.Log($"Dequeuing last processed Message from TxQ : {message.ProtocolMessage.GetType()}, Id: {message.MessageId}, Status: {newState}");
                message.State = newState;
                AddMessageToHistoryList(message);
            }
        }

        /// <summary>
        /// Processes one step of the head command. The channel yields the transmit gate when idle,
        /// so blocking mode can take it, and takes the gate back before sending.
        /// </summary>
        private void StepAsyncProcessCommand()
        {
            if (!IsReadyToCommunicate)
                return;
            object protocolContext = ProtocolLayerContext;

            // With no commands left, the gate is released so blocking-mode callers can transmit.
            if (CommandQueue.Count <= 0)
            {
                _inYield = true;
                _transmitSignal.Set();
                Thread.Sleep(10);
                return;
            }
            if (_inYield)
            {
                // Blocks this worker while a blocking-mode caller holds the gate.
                _transmitSignal.WaitOne();
                _inYield = false;
            }
                

            // The head is only peeked here. It is removed in DequeueWaitingCommand once all of its
            // messages have left the transmit queue.
            CommandInstance instance = CommandQueue.Peek();
            if (CommandProcessingState.READY == instance.State)
            {
                Logger.Log($"Transmit Worker - Processing first command in Command Queue. type: {instance.ProtocolCommand.GetType()},state: {instance.State}, Cmd Id: {instance.CommandInstanceId}");
                // Each message takes the command's Parameter before it is queued. The whole
                // sequence is queued before any of it is sent.
                foreach (IProtocolMessage iProtocolMessage in instance.ProtocolCommand.GetMessageSequence())
                {
                    iProtocolMessage.Parameter = instance.ProtocolCommand.Parameter;
                    QueueMessage(iProtocolMessage,instance.CommandInstanceId);
                }

                lock (CommandQueue)
                {
                    if (CommandQueue.Count > 0)
                    {
                        CommandQueue.Peek().State = CommandProcessingState.IN_PROGRESS;
                    }
                }
                //State change event
                OnCommandExecutionStateChanged(instance);

                // Runs synchronously, including ack waits and retries, so this step returns only
                // once the transmit queue has drained or the command has been aborted.
                ProcessMessages(protocolContext);
                UpdateProtocolLayerContext(protocolContext);

            }
            
            // A command counts as PROCESSED once its messages are all gone, even if they ended in
            // FAILURE or TIMED_OUT. In those cases the abort path has normally dequeued the
            // command already.
            if (CommandProcessingState.IN_PROGRESS == instance.State && TransmitQueue.Count == 0)
            {
                DequeueWaitingCommand(CommandProcessingState.PROCESSED);
                _transmitSignal.Set();
                _inYield = true;
                lock (CommandQueue)
                {
                    if (CommandQueue.Count > 0)
                    {
                        Task.Factory.StartNew(StepAsyncProcessCommand,
                                                                                 CancellationToken.None,
                                                                                 TaskCreationOptions.None,
                                                                                 CommunicationManager.TaskSchedulerHighPriority);
                    }

                }
            }
            else 
            {
                // Reached when the command is not finished yet, or was already removed by an
                // abort. The worker re-schedules itself while commands remain.
                _inYield = false;

                if (CommandQueue.Count == 0)
                {
                    _transmitSignal.Set();
                    _inYield = true;
                    Thread.Sleep(10);
                }

                lock (CommandQueue)
                {
                    if (CommandQueue.Count > 0)
                    {
                        Task.Factory.StartNew(StepAsyncProcessCommand,
                                                                                     CancellationToken.None,
                                                                                     TaskCreationOptions.None,
                                                                                     CommunicationManager.TaskSchedulerHighPriority);
                    }
                }
            }
        }

        /// <summary>
        /// Only the first non-null context is stored. Later contexts returned by the protocol layer
        /// are not written back once one is stored.
        /// </summary>
        private void UpdateProtocolLayerContext(object protocolContext)
        {
            if (ProtocolLayerContext == null)
            {
                lock (_lockForProtocolLayerContext)
                {
                    ProtocolLayerContext = protocolContext;
                }
            }
        }

        /// <summary>
        /// Sends the head message and waits on it before moving on, so at most one message is in
        /// flight. A head that is not READY is polled every 10 ms.
        /// </summary>
        private void ProcessMessages(object protocolContext)
        {
            while (TransmitQueue.Count > 0)
            {
                MessageWithState messageToTransmit = TransmitQueue.Peek();
                //check the state of message
                if (MessageState.READY == messageToTransmit.State)
                {
                    Logger.Log($"Transmit Worker - Sending first message in TxQ. type: {messageToTransmit.ProtocolMessage.GetType()}, state: {messageToTransmit.State}, Cmd Id :{messageToTransmit.CommandId}, Msg Id: {messageToTransmit.MessageId}");
                    //IProtocolMessage ProtocolLayer has the logic of creating data (i.e. converting the command / message in to the byte[])
                    byte[] data = messageToTransmit.ProtocolMessage.PrepareData(ref protocolContext);
                    Logger.Log($"Tx Data Packet: {Logger.ConvertByteArrayToString(data)}");

                    try
                    {
                        // A failed send is only logged. A message that needs an ack still enters
                        // the wait-and-retry loop and may be resent.
                        TransportLayerInstance.SendData(data);
                    }
                    catch (Exception e)
                    {                        
                        Logger.Log($"Tx Data Packet Error in ProcessMessages(): {e.Message}");                        
                    }

                    if (messageToTransmit.ProtocolMessage.IsAckNeeded)
                    {
                        lock (TransmitQueue)
                        {
                            messageToTransmit.State = MessageState.WAITING_FOR_ACK;
                        }
                    }

                    else 
                    {
                        Logger.Log($"Transmit Worker - Dequeuing non ack needed message in TxQ. type: {messageToTransmit.ProtocolMessage.GetType()},state: {messageToTransmit.State}");
                        DequeueTransmitQueue(MessageState.SUCCESS);
                    }

                    if (messageToTransmit.State == MessageState.WAITING_FOR_ACK)
                    {
                        WaitAndRetransmitMessage(messageToTransmit, data);
                    }

                }
                else
                {
                    Logger.Log($"Transmit Worker - Waiting message in TxQ. type: {messageToTransmit.ProtocolMessage.GetType()},state: {messageToTransmit.State} Cmd Id: {messageToTransmit.CommandId}, Msg Id: {messageToTransmit.MessageId}");
                    Thread.Sleep(10);
                }

            }
        }

        /// <summary>
        /// Each pass sleeps TimeOut and then resends. For example, RetryCount 3 and TimeOut 500
        /// allows about 1.5 s before a TIMED_OUT abort, and the packet is sent 4 times in total. A
        /// RetryCount of 0 means no wait at all.
        /// </summary>
        private void WaitAndRetransmitMessage(MessageWithState message, byte[] data)
        {
            var counter = 0;
            while (counter < message.ProtocolMessage.RetryCount && message.State == MessageState.WAITING_FOR_ACK)
            {
                try
                {
                    Thread.Sleep(message.ProtocolMessage.TimeOut);
                    Logger.Log($"Resending Tx Data Packet due to Timeout: {Logger.ConvertByteArrayToString(data)}");

                    TransportLayerInstance.SendData(data);                    
                }
                catch (Exception e)
                {
                    Logger.Log($"Tx Data Packet Error in WaitAndRetransmitMessage(): {e.Message}");
                }
                finally
                {
                    counter++;
                }
            }

            // When the loop ends because the counter ran out while still waiting, the command is
            // aborted. An Ack or Nack arriving during the last sleep changes the state and skips
            // this.
            if (counter == message.ProtocolMessage.RetryCount && message.State == MessageState.WAITING_FOR_ACK)
            {
                Logger.Log($"Removing message from TxQ due to Timeout and clearing TxQ: {message.ProtocolMessage.GetType()}");
                AbortProcessingCurrentMessageAndCommand(MessageState.TIMED_OUT);
            }
        }

        /// <summary>
        /// Does nothing if the command queue is empty. It keeps the 50 most recent finished commands and
        /// raises the state event after leaving the lock.
        /// </summary>
        private void DequeueWaitingCommand(CommandProcessingState newState)
        {
            CommandInstance instance;
            lock (CommandQueue)
            {
              if (CommandQueue.Count == 0)
              {
                  return;
              }
              instance = CommandQueue.Dequeue();
              instance.State = newState;
              if (ProcessedCommandQueue.Count == 50)
              {
                  ProcessedCommandQueue.Dequeue();
              }
              ProcessedCommandQueue.Enqueue(instance);              
            }
            Logger.Log($"Dequeuing processed command from Command Queue. type: {instance.ProtocolCommand.GetType()}, Id: {instance.CommandInstanceId}");
            OnCommandExecutionStateChanged(instance);

        }

        private void AddMessageToHistoryList(MessageWithState lastMessage)
        {
            lock (ProcessedMessageList)
            {
                if (ProcessedMessageList.Count == 10)
                {
                    ProcessedMessageList.RemoveAt(0);
                }
                ProcessedMessageList.Add(lastMessage);
            }
        }

        /// <summary>
        /// New messages start as READY with a fresh MessageId. The CommandId ties them back to the
        /// command for logs and history.
        /// </summary>
        public void QueueMessage(IProtocolMessage message, Guid commandId)
        {
            //State management will be used for waiting for Ack, timeout, retries                        
            lock (TransmitQueue)
            {
                TransmitQueue.Enqueue(new MessageWithState
                {
                    ProtocolMessage = message,
                    State = MessageState.READY,
                    CommandId = commandId,
                    MessageId = Guid.NewGuid()
                });                
            }
        }

         /// <summary>
        /// This function is used to connect with the device
        /// </summary>
        /// <param name="transportLayer">Instance of the transport layer that is to be used for this connection type</param>
        internal Guid Start(ClientConnection transportLayer)
        {
            // The message text is passed as the parameter-name argument.
            if (transportLayer == null)
            {
                throw new ArgumentNullException(string.Format("Transport layer instance cannot be null"));
            }
            TransportLayerInstance = transportLayer;
            if (TransportLayerInstance != null)
            {
                ChannelId = Guid.NewGuid();
                // Handlers are attached before Connect, so a connect event raised right away is
                // not missed.
                TransportLayerInstance.ConnectionStatusChanged += ConnectionStatusChanged;
                TransportLayerInstance.ErrorOccured += ErrorOccured;
                TransportLayerInstance.DataReceived += DataReceived;
                TransportLayerInstance.Connect();
            }

            return ChannelId;
        }

        /// <summary>
        /// Appends the new bytes to the unparsed remainder, so a packet split across reads can be
        /// joined. Only the first numberOfBytes of readBytes are valid.
        /// </summary>
        private void DataReceived(ClientConnection connection, byte[] readBytes, int numberOfBytes)
        {
            try
            {
                lock (_lockOnLastPendingData)
                {
                    if (_lastPendingData != null)
                    {
                        var dataToCopy = new byte[_lastPendingData.Length];
                        Array.Copy(_lastPendingData, dataToCopy, _lastPendingData.Length);
                        _lastPendingData = new byte[dataToCopy.Length + numberOfBytes];
                        Array.Copy(dataToCopy, 0, _lastPendingData, 0, dataToCopy.Length);
                        Array.Copy(readBytes, 0, _lastPendingData, dataToCopy.Length, numberOfBytes);
                    }
                    else
                    {
                        _lastPendingData = new byte[numberOfBytes];
                        Array.Copy(readBytes, _lastPendingData, numberOfBytes);
                    }
                    
                    // Started while the buffer lock is held, but the task takes the same lock, so
                    // it runs after this append has finished.
                    Task.Factory.StartNew(ProcessPendingData,
                                                        CancellationToken.None,
                                                        TaskCreationOptions.None,
                                                        CommunicationManager.TaskSchedulerHighPriority);
                }
            }
            catch (Exception transmissionLibraryException)
            {
                OnError(new CommunicationManagerException("TransportLayer instance can't be empty", transmissionLibraryException)
                {
                    AdditionalExceptionInfo = transmissionLibraryException.Message
                });
            }
        }

        private void ErrorOccured(Communication communication, TransportLibraryException exception)
        {
            OnError(new CommunicationManagerException("Exception from transport layer for this channel", exception)
            {
                AdditionalExceptionInfo = exception.Message
            });
        }

        /// <summary>
        /// On a disconnect or error, all buffered bytes and every queue are dropped. Pending
        /// commands are removed without a state event.
        /// </summary>
        private void ConnectionStatusChanged(Communication communication, ConnectionState connectionStatus)
        {
            switch (connectionStatus)
            {
                case ConnectionState.Connected:
                    IsReadyToCommunicate = true;
                    break;
                case ConnectionState.Disconnected:
                case ConnectionState.Error:
                    if (_lastPendingData != null)
                    {
                        lock (_lockOnLastPendingData)
                        {
                            Array.Clear(_lastPendingData, 0, _lastPendingData.Length);
                            _lastPendingData = null;
                        }
                    }
                    if (_receiveQueue != null)
                    {
                        lock (_receiveQueue)
                        {
                            _receiveQueue.Clear();
                        }
                    }
                    if (TransmitQueue != null)
                    {
                        lock (TransmitQueue)
                        {
                            TransmitQueue.Clear();
                        }
                    }
                    if (CommandQueue != null)
                    {
                        lock (CommandQueue)
                        {
                            CommandQueue.Clear();
                        }
                    }
                    IsReadyToCommunicate = false;
                    break;

            }

            OnConnectionChanged();
        }

        internal void QueueCommand(IProtocolCommand command)
        {
            Logger.Log($"Enqueuing new command to the command queue. type: {command.GetType()}");
            lock (CommandQueue)
            {
                CommandQueue.Enqueue(new CommandInstance { ProtocolCommand = command, State = CommandProcessingState.READY, CommandInstanceId = Guid.NewGuid() });
                // Starts a worker only on the transition from empty to one command. Later commands
                // are picked up by the running worker re-scheduling itself.
                if (1 == CommandQueue.Count)
                {
                    Task.Factory.StartNew(StepAsyncProcessCommand,
                                                         CancellationToken.None,
                                                         TaskCreationOptions.None,
                                                         CommunicationManager.TaskSchedulerHighPriority);
                }
            }
        }

        /// <summary>
        /// Execution mode Blocking is cuncurrent with Non Blocking 
        /// </summary>
        internal bool BeginBlockingTransmitMode()
        {
            // Waits until the command worker yields the gate. Re-entry while already in blocking
            // mode returns false without waiting.
            if (!IsChannelInBlockingMode)
                return IsChannelInBlockingMode = _transmitSignal.WaitOne();

            return false;
        }

        /// <summary>
        /// Return back execution mode to Non Blocking mode
        /// </summary>
        internal void EndBlockingTransmitMode()
        {
            if (IsChannelInBlockingMode)
            {
                _transmitSignal.Set();
                IsChannelInBlockingMode = false;
            }
        }

        private void SendAck(byte[] ackData)
        {
            try
            {
                Logger.Log($"Sending Ack Packet: {Logger.ConvertByteArrayToString(ackData)}");
                TransportLayerInstance.SendData(ackData);
            }
            catch (Exception e)
            {                
                Logger.Log($"Tx Data Packet Error in SendAck(): {e.Message}");                
            }
        }

        /// <summary>
        /// Checks the buffered bytes for a complete packet. Validated bytes are cut from the front
        /// of the buffer, and the packet is queued for ReceiverWorker. Any leftover bytes are checked
        /// again, and an incomplete remainder waits for more data.
        /// </summary>
        private void ProcessPendingData()
        {
            try
            {
                if (!IsReadyToCommunicate)
                    return;
                try
                {
                    lock (_lockOnLastPendingData)
                    {
                        if (_lastPendingData != null && _lastPendingData.Length != 0)
                        {
                            byte[] ackPacket;
                            byte[] dataToProcess = null;

                            object protocolContext = ProtocolLayerContext;


                            var newDataLength = _lastPendingData.Length;
                            var responseData = new byte[newDataLength];
                            Array.Copy(_lastPendingData, responseData, _lastPendingData.Length);

                            // Returns how many leading bytes form a checked packet. sendAck and
                            // ackPacket say whether to acknowledge.
                            var numberOfBytesValidated = ProtocolLayer.CheckHealthOfPacketAndSendAck(responseData, newDataLength,
                                                                                  out ackPacket,
                                                                                  out bool sendAck,
                                                                                  ref protocolContext);

                            UpdateProtocolLayerContext(protocolContext);

                            // The whole buffer is one valid packet: acknowledge it, queue it and
                            // empty the buffer.
                            if (ackPacket != null && sendAck && numberOfBytesValidated == newDataLength && ackPacket.Length > 0)
                            {
                                SendAck(ackPacket);

                                dataToProcess = new byte[numberOfBytesValidated];
                                Array.Copy(responseData, dataToProcess, responseData.Length);
                                //clear data
                                if (_lastPendingData.Length == responseData.Length)
                                {
                                    Array.Clear(_lastPendingData, 0, _lastPendingData.Length);
                                    _lastPendingData = null;
                                }
                                else
                                {
                                    var remainingLength = _lastPendingData.Length - numberOfBytesValidated;
                                    var dataToCopy = new byte[_lastPendingData.Length];
                                    Array.Copy(_lastPendingData, dataToCopy, _lastPendingData.Length);
                                    _lastPendingData = new byte[remainingLength];
                                    Array.Copy(dataToCopy, numberOfBytesValidated, _lastPendingData, 0, remainingLength);
                                }
                            }
                            else if (numberOfBytesValidated <= newDataLength && numberOfBytesValidated > 0)
                            {
                                if (ackPacket != null && sendAck && ackPacket.Length > 0)
                                {
                                    SendAck(ackPacket);
                                }

                                dataToProcess = new byte[numberOfBytesValidated];
                                Array.Copy(responseData, 0, dataToProcess, 0, numberOfBytesValidated);

                                //clear data
                                var remainingLength = _lastPendingData.Length - numberOfBytesValidated;
                                var dataToCopy = new byte[_lastPendingData.Length];
                                Array.Copy(_lastPendingData, dataToCopy, _lastPendingData.Length);
                                _lastPendingData = new byte[remainingLength];
                                Array.Copy(dataToCopy, numberOfBytesValidated, _lastPendingData, 0, remainingLength);
                            }

                            if (dataToProcess != null && dataToProcess.Length != 0)
                            {
                                //Queue Received Data
                                lock (_receiveQueue)
                                {
                                    _receiveQueue.Enqueue(dataToProcess);

                                    Task.Factory.StartNew(ReceiverWorker,
                                                           CancellationToken.None,
                                                           TaskCreationOptions.None,
                                                           CommunicationManager.TaskSchedulerHighPriority);
                                }
                            }

                            // The remaining bytes may already hold another complete packet.
                            if (numberOfBytesValidated > 0 && numberOfBytesValidated <= newDataLength && _lastPendingData != null && _lastPendingData.Length != 0)
                            {
                                Task.Factory.StartNew(ProcessPendingData,
                                                       CancellationToken.None,
                                                       TaskCreationOptions.None,
                                                       CommunicationManager.TaskSchedulerHighPriority);
                            }
                        }
                        else
                        {
                            Thread.Sleep(10);
                        }
                    }
                }
                catch (InvalidDataException e)
                {
                    Logger.Log($"Invalid data received from panel. {e.Message}");
                    Logger.Log("Reinitializing connection...");
                    // Invalid data drops everything buffered so that parsing restarts with the
                    // next bytes received.
                    _lastPendingData = null;
                }
                catch (Exception e)
                {                  
                    Logger.Log($"Communication Channel - ProcessPendingData(inside while) - {e.Message}");
                }
            }
            catch (Exception e)
            {
                Logger.Log($"Communication Channel- ProcessPendingData(outside while) - {e.Message}");
            }
        }

        /// <summary>
        /// Sends every message of the command at once through DispatchMessage, with no queueing,
        /// acks or retries.
        /// </summary>
        internal void DispatchCommand(IProtocolCommand command)
        {
            foreach (IProtocolMessage iProtocolMessage in command.GetMessageSequence())
            {
                iProtocolMessage.Parameter = command.Parameter;
                DispatchMessage(iProtocolMessage);
            }
        }

        /// <summary>
        /// Sends the message directly, bypassing the transmit queue and without waiting for any
        /// reply. Errors are only logged.
        /// </summary>
        public void DispatchMessage(IProtocolMessage message)
        {
            try
            {
                // The Block Mode only sends messages and ignores any response that comes for them

                object protocolContext = ProtocolLayerContext;
                //IProtocolMessage ProtocolLayer has the logic of creating data (i.e. converting the command / message in to the byte[])
                var data = message.PrepareData(ref protocolContext);

                Logger.Log($"Communication Channel- Sending message in BlockingMode. type: {message.GetType()},data :{Logger.ConvertByteArrayToString(data)}");
                TransportLayerInstance.SendData(data);

                UpdateProtocolLayerContext(protocolContext);

            }
            catch (Exception e)
            {
                Logger.Log($"Tx Data Packet Error in DispatchMessage(): {e.Message}" );                
            }
        }
    }
}
