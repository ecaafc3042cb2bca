// ElleTia's UDP link to the BelreRen elevator systems (ES); 142's CommunicationManager is a
// different class. Ports come from AppConfigReader:
//   SSHeartBeatBroadcastUDPPort (8038) - heartbeats this server sends (broadcast or unicast) to the ES
//   ESHeartBeatUnicastUDPPort   (8039) - heartbeats the ES sends here        -> HeartBeatReceivedFromES
//   IncomingMessagesUDPPort     (8040) - data frames and acks the ES sends   -> DataReceivedFromES
//   OutgoingMessagesUDPPort     (8041) - data frames and acks sent to the ES
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace BRAVEBEX.Elevator.ServerComponent.ElleTia
{
    public static class CommunicationManager
    {
        private static readonly object _sync = new object();
        private static UdpClient _sender;
        private static UdpClient _heartBeatListener;
        private static UdpClient _dataListener;

        /// <summary>Raised with the sender's address for every datagram on the ES heartbeat port.</summary>
        public static event HandlerDataReceived HeartBeatReceivedFromES;

        /// <summary>Raised with the sender's address for every datagram on the incoming message port.</summary>
        public static event HandlerDataReceived DataReceivedFromES;

        /// <summary>Opens the sending socket and starts listening on the heartbeat and incoming ports.</summary>
        public static void InitializeCommunication()
        {
            lock (_sync)
            {
                UnInitializeCommunication();
                _sender = new UdpClient { EnableBroadcast = true };
                _heartBeatListener = Listen(AppConfigReader.ESHeartBeatUnicastUDPPort, true);
                _dataListener = Listen(AppConfigReader.IncomingMessagesUDPPort, false);
            }
        }

        /// <summary>Closes every socket; no event is raised afterwards.</summary>
        public static void UnInitializeCommunication()
        {
            lock (_sync)
            {
                foreach (UdpClient client in new[] { _heartBeatListener, _dataListener, _sender })
                {
                    if (client != null) client.Close();
                }
                _heartBeatListener = _dataListener = _sender = null;
            }
        }

        /// <summary>Sends a frame to the ES at the address, on the outgoing message port.</summary>
        public static void SendMessageToES(string ipAddress, byte[] message)
        {
            Send(ipAddress, AppConfigReader.OutgoingMessagesUDPPort, message);
        }

        /// <summary>Sends a heartbeat to the address (the broadcast address or one ES) on the server heartbeat port.</summary>
        public static void SendHeartBeatBroadcastMessage(string ipAddress, byte[] message)
        {
            Send(ipAddress, AppConfigReader.SSHeartBeatBroadcastUDPPort, message);
        }

        private static void Send(string ipAddress, int port, byte[] message)
        {
            UdpClient sender = _sender;
            if (sender == null || message == null) return;
            sender.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(ipAddress), port));
        }

        private static UdpClient Listen(int port, bool heartBeat)
        {
            var client = new UdpClient(new IPEndPoint(IPAddress.Any, port));
            Receive(client, heartBeat);
            return client;
        }

        private static void Receive(UdpClient client, bool heartBeat)
        {
            try
            {
                client.BeginReceive(result =>
                {
                    IPEndPoint from = null;
                    byte[] data;
                    try
                    {
                        data = client.EndReceive(result, ref from);
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    catch (SocketException)
                    {
                        // A refused earlier send is reported on the next receive: keep listening.
                        Receive(client, heartBeat);
                        return;
                    }

                    HandlerDataReceived handler = heartBeat ? HeartBeatReceivedFromES : DataReceivedFromES;
                    if (handler != null)
                    {
                        try
                        {
                            handler(from.Address.ToString(), data, data.Length);
                        }
                        catch (Exception ex)
                        {
                            Trace.WriteLine(string.Format(CultureInfo.InvariantCulture, "Exception: CommunicationManager.Receive().  Exception Details: {0}", ex.Message));
                        }
                    }
                    Receive(client, heartBeat);
                }, null);
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
