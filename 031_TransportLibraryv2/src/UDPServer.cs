/*
 * Receives UDP datagrams on a single socket, either bound to a local address and port or joined to
 * a multicast group, and passes them on per sender. Start binds the socket and posts an
 * asynchronous receive; OnDataReceived completes it, posts the next receive into a fresh buffer,
 * and maps the sender's endpoint to a UDPClient that shares the server socket, creating it and
 * raising ClientCreated the first time that endpoint appears. Each datagram is then raised through
 * DataReceived with that per-sender client as its source. Both events must be subscribed before
 * the first datagram arrives, and Stop closes the socket, which ends the receive loop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace TransportLibrary.v2
{
    internal sealed class UDPServer : Server
    {
        /// <summary>
        /// In multicast mode this also picks the interface used to join the group.
        /// </summary>
        private readonly IPAddress _localIPaddress;
        private readonly int _hostPortNumber;
        private readonly IPAddress _multicastIPAddress;
        private readonly int _multicastPortNumber;
        private Socket _socket;
        private int _receiveBufferCapacity;
        private byte[] _receiveBuffer;
        /// <summary>
        /// Filled with the sender of each datagram by EndReceiveFrom, then passed by ref into the
        /// next receive.
        /// </summary>
        private EndPoint _remoteEndPoint;
        private bool _isMulticast = false;
        /// <summary>
        /// IPEndPoint compares by address and port, so every datagram from one sender maps to the
        /// same UDPClient.
        /// </summary>
        private ConcurrentDictionary<EndPoint, UDPClient> _dictEPClient;
        private MulticastOption _multicastOption;

        /// <summary>
        /// UDPServer to act as host
        /// </summary>
        /// <param name="localIpAddress">Local IP Address where UDP server should bind to</param>
        /// <param name="localPort">Local Port where UDP Server should listen for incoming datagram</param>
        /// <param name="receiveBufferCapacity">buffer size of UDP server</param>
        public UDPServer(string localIpAddress, int localPort, int receiveBufferCapacity = 1024)
        {
            // An address that IPAddress.Parse rejects throws a FormatException, which is wrapped
            // and rethrown.
            try
            {
                _localIPaddress = IPAddress.Parse(localIpAddress);
                _hostPortNumber = localPort;
                _receiveBufferCapacity = receiveBufferCapacity;
                _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                _receiveBuffer = new byte[_receiveBufferCapacity];
                _dictEPClient = new ConcurrentDictionary<EndPoint, UDPClient>();
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in UDPServer.UDPServer()", e);
            }
        }

        /// <summary>
        /// UDPServer that receives datagrams sent to a multicast group
        /// </summary>
        /// <param name="localIpAddress"></param>
        /// <param name="multicastIpAddress"></param>
        /// <param name="multicastPort"></param>
        /// <param name="receiveBufferCapacity"></param>
        public UDPServer(string localIpAddress, string multicastIpAddress, int multicastPort, int receiveBufferCapacity = 1024)
        {
            // Only the multicast port is stored; Start binds the socket to that port on the local
            // address.
            try
            {
                _localIPaddress = IPAddress.Parse(localIpAddress);
                _multicastIPAddress = IPAddress.Parse(multicastIpAddress);
                _multicastPortNumber = multicastPort;
                _receiveBufferCapacity = receiveBufferCapacity;
                _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                _receiveBuffer = new byte[_receiveBufferCapacity];
                _dictEPClient = new ConcurrentDictionary<EndPoint, UDPClient>();
                _isMulticast = true;
            }
            catch (Exception e)
            {
                throw new TransportLibraryException("Exception caught in UDPServer.UDPServer()", e);
            }
        }

        /// <summary>
        /// Starts a UDP Server
        /// </summary>
        /// <returns></returns>
        public override bool Start()
        {
            bool success = false;
            try
            {
                if (!_isMulticast)
                {
                    System.Net.EndPoint localEp = new IPEndPoint(_localIPaddress, _hostPortNumber);
                    _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    // Setting ReuseAddress before Bind lets other sockets bind the same address
                    // and port.
                    _socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                    // unchecked is needed because 0x80000000 lies outside the int range; the bits
                    // are combined as uint into the control code that stops ICMP port-unreachable
                    // replies from failing later receives.
                    int IOC_IN = unchecked((Int32)0x80000000);
                    uint IOC_VENDOR = 0x18000000;
                    uint SIO_UDP_CONNRESET = (uint)IOC_IN | IOC_VENDOR | 12;
                    // The control code is Windows-only (elsewhere IOControl throws), so it is set
                    // on Windows alone.
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        _socket.IOControl((int)SIO_UDP_CONNRESET, new Byte[] { Convert.ToByte(false) }, null);
                    // A port of 0 lets the OS choose the port.
                    _socket.Bind(localEp);
                    _socket.BeginReceiveFrom(_receiveBuffer, 0, _receiveBufferCapacity, SocketFlags.None, ref _remoteEndPoint, new AsyncCallback(OnDataReceived), null);
                }
                else
                {
                    System.Net.EndPoint localEp = new IPEndPoint(_localIPaddress, _multicastPortNumber);
                    _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    _socket.Bind(localEp);
                    // Passing the local address makes the group join happen on that interface
                    // rather than one chosen by the OS.
                    _multicastOption = new MulticastOption(_multicastIPAddress, _localIPaddress);
                    _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership, _multicastOption);
                    _socket.BeginReceiveFrom(_receiveBuffer, 0, _receiveBufferCapacity, SocketFlags.None, ref _remoteEndPoint, new AsyncCallback(OnDataReceived), null);
                }
                success = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPServer.Start()", e));
                }
            }
            return success;
        }

        /// <summary>
        /// Closes the socket
        /// </summary>
        /// <returns></returns>
        public override bool Stop()
        {
            // Returns false when Shutdown or Close throws; the socket is still closed by the
            // finally block.
            bool success = false;
            try
            {
                if (_socket != null)
                {
                    // Shutdown on the unconnected server socket can throw; the socket is still
                    // closed and the error reported.
                    try
                    {
                        _socket.Shutdown(SocketShutdown.Both);
                        if (_socket.Connected)
                        {
                            _socket.Disconnect(false);
                        }
                    }
                    finally
                    {
                        _socket.Close();
                    }
                }
                // Skipped if Shutdown threw; otherwise, after a later Start, datagrams from known
                // senders produce new clients and ClientCreated again.
                _dictEPClient.Clear();
                success = true;
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPServer.Stop()", e));
                }
            }
            return success;
        }

        /// <summary>
        /// Data received callback function
        /// </summary>
        /// <param name="ar">Result of the Asynchronous operation</param>
        private void OnDataReceived(IAsyncResult ar)
        {
            try
            {
                // Returning here skips EndReceiveFrom and posts no further receive, so nothing
                // more is read until Start runs again.
                if (ClientCreated == null || DataReceived == null)
                {
                    if (ErrorOccured != null)
                    {
                        ErrorOccured(this, new TransportLibraryException("Error : Either ClientCreated or DataReceived is not subscribed to."));
                    }
                    return;
                }

                if (_socket != null)
                {
                    int numBytes = _socket.EndReceiveFrom(ar, ref _remoteEndPoint);
                    EndPoint senderEndPoint = _remoteEndPoint;
                    if (_receiveBuffer != null)
                    {
                        // The filled buffer is kept in copy, and a new one is posted at once, so
                        // processing this datagram overlaps the next receive.
                        byte[] copy = _receiveBuffer;
                        _receiveBuffer = new byte[_receiveBufferCapacity];
                        // _remoteEndPoint is passed by ref to the next receive, so the sender was
                        // copied from it above.
                        _socket.BeginReceiveFrom(_receiveBuffer, 0, _receiveBufferCapacity, SocketFlags.None, ref _remoteEndPoint, new AsyncCallback(OnDataReceived), null);
                        // A zero-length datagram re-arms the receive but creates no client and
                        // raises no event.
                        if (numBytes > 0)
                        {
                            // Trims the array to the datagram size, so a 200-byte datagram arrives
                            // as a 200-element array even though the buffer holds 1024 bytes.
                            Array.Resize(ref copy, numBytes);
                            UDPClient client;
                            IPEndPoint remoteIpEndPoint = (IPEndPoint)senderEndPoint;
                            // The lookup, insert and ClientCreated call run as one step, so
                            // overlapping callbacks can't create two clients for the same sender.
                            lock (_dictEPClient)
                            {
                                if (!_dictEPClient.ContainsKey(senderEndPoint))
                                {
                                    // The client shares the server socket and the sender's
                                    // endpoint, so replies sent through it leave from the server's
                                    // bound port.
                                    client = new UDPClient(_socket, remoteIpEndPoint);
                                    _dictEPClient[remoteIpEndPoint] = client;
                                    ClientCreated(client);
                                }
                                else
                                {
                                    client = _dictEPClient[senderEndPoint];
                                }
                            }
                            if (DataReceived != null)
                            {
                                // The per-sender client, not the server, is passed as the source,
                                // which lets subscribers reply to the right endpoint.
                                DataReceived(client, copy, numBytes);
                            }
                        }
                    }
                }
            }
            catch (ObjectDisposedException e)
            {
                // Closing the socket in Stop completes the pending receive, and EndReceiveFrom
                // then throws ObjectDisposedException, which is reported here and posts no further
                // receive.
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPServer.OnDataReceived()", e.InnerException));
                }
            }
            catch (Exception e)
            {
                if (ErrorOccured != null)
                {
                    ErrorOccured(this, new TransportLibraryException("Exception caught in UDPServer.OnDataReceived()", e.InnerException));
                }
            }
        }
    }
}
