#region

using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

#endregion

namespace Seldavik.Api.Mgc.Core
{
    /// <summary>
    /// Text command transport to the MGCplus device: one TCP connection to the command port, one reply
    /// line per command (terminated by CR LF, the terminator is stripped), binary blocks read by
    /// byte count from the same receive stream.
    /// </summary>
    internal partial class CommunicationManager : IDisposable
    {
        #region consts

        /// <summary>
        /// Terminator of every command and every text reply.
        /// </summary>
        private const string TERMINATOR = "\r\n";

        /// <summary>
        /// Time in ms to wait for a connection or a reply.
        /// </summary>
        private const int TIMEOUT_IN_MS = 5000;

        #endregion

        #region fields

        private readonly MgcDevice _mgcDevice;
        private static readonly ILogger _logger = LogManager.CreateLogger(typeof(CommunicationManager).FullName);
        private readonly LogContext _logContextDevMGCCommunication = new LogContext();
        private TcpClient _tcpClient;
        private NetworkStream _networkStream;
        private Stream _receiveQueue;
        private readonly object _transportLock = new object();

        #endregion

        /// <summary>
        /// Creates the communication manager of a MGCplus device; Connect opens the connection.
        /// </summary>
        internal CommunicationManager(MgcDevice mgcDevice)
        {
            _mgcDevice = mgcDevice;
        }

        /// <summary>
        /// True while the TCP connection to the device is open.
        /// </summary>
        internal bool IsNetworkConnectionAlive
        {
            get { return _tcpClient != null && _tcpClient.Connected; }
        }

        /// <summary>
        /// Opens the TCP connection to the command port of the device.
        /// </summary>
        /// <exception cref="ConnectionFailedException">The device could not be reached.</exception>
        internal void Connect(string ipAddress, int port)
        {
            lock (_transportLock)
            {
                Disconnect();
                try
                {
                    _tcpClient = new TcpClient();
                    IAsyncResult connecting = _tcpClient.BeginConnect(ipAddress, port, null, null);
                    if (!connecting.AsyncWaitHandle.WaitOne(TIMEOUT_IN_MS))
                        throw new TimeoutException("No answer from " + ipAddress + ":" + port);
                    _tcpClient.EndConnect(connecting);
                    _tcpClient.NoDelay = true;
                    _tcpClient.ReceiveTimeout = TIMEOUT_IN_MS;
                    _tcpClient.SendTimeout = TIMEOUT_IN_MS;
                    _networkStream = _tcpClient.GetStream();
                    _receiveQueue = new BufferedStream(_networkStream);
                }
                catch (Exception e)
                {
                    Disconnect();
                    throw new ConnectionFailedException("Cannot connect to MGCplus device at " + ipAddress + ":" + port, e);
                }
            }
        }

        /// <summary>
        /// Closes the connection; nothing happens if it is not open.
        /// </summary>
        internal void Disconnect()
        {
            lock (_transportLock)
            {
                if (_receiveQueue != null)
                    _receiveQueue.Dispose();
                if (_tcpClient != null)
                    _tcpClient.Close();
                _receiveQueue = null;
                _networkStream = null;
                _tcpClient = null;
            }
        }

        /// <summary>
        /// Sends a command and returns its reply line without the terminator.
        /// </summary>
        /// <exception cref="CommunicationFailedException">The connection failed or timed out.</exception>
        internal string SendMessage(string message)
        {
            lock (_transportLock)
            {
                SendMessageWithoutReply(message);
                return ReceiveReply();
            }
        }

        /// <summary>
        /// Sends a command whose reply is a binary block and returns its first numberOfBytes bytes;
        /// further bytes of the block stay in the receive queue for ReadBytesFromQueue.
        /// </summary>
        internal byte[] SendMessage(string message, int numberOfBytes)
        {
            lock (_transportLock)
            {
                SendMessageWithoutReply(message);
                return ReadBytesFromQueue(numberOfBytes);
            }
        }

        /// <summary>
        /// Sends a command; its reply is left for ReceiveReply.
        /// </summary>
        internal void SendMessageWithoutReply(string message)
        {
            lock (_transportLock)
            {
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(message + TERMINATOR);
                    GetReceiveQueue();
                    _networkStream.Write(bytes, 0, bytes.Length);
                }
                catch (IOException e)
                {
                    throw new CommunicationFailedException("Sending '" + message + "' to the MGCplus device failed", e);
                }
            }
        }

        /// <summary>
        /// Reads the next reply line, without its terminator.
        /// </summary>
        internal string ReceiveReply()
        {
            lock (_transportLock)
            {
                List<byte> line = new List<byte>();
                int b;
                while ((b = ReadByte()) != '\n')
                    line.Add((byte)b);
                return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
            }
        }

        /// <summary>
        /// Reads exactly numberOfBytes bytes from the receive queue.
        /// </summary>
        internal byte[] ReadBytesFromQueue(int numberOfBytes)
        {
            lock (_transportLock)
            {
                byte[] bytes = new byte[numberOfBytes];
                for (int i = 0; i < numberOfBytes; i++)
                    bytes[i] = (byte)ReadByte();
                return bytes;
            }
        }

        private int ReadByte()
        {
            int b;
            try
            {
                b = GetReceiveQueue().ReadByte();
            }
            catch (IOException e)
            {
                throw new CommunicationFailedException("No reply from the MGCplus device", e);
            }
            if (b < 0)
                throw new CommunicationFailedException("The MGCplus device closed the connection");
            return b;
        }

        private Stream GetReceiveQueue()
        {
            if (_receiveQueue == null)
                throw new CommunicationFailedException("The MGCplus device is not connected");
            return _receiveQueue;
        }
    }
}
