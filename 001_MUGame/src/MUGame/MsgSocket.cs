/*
 * Keeps one TCP link and turns its byte stream into framed messages. Connect starts an async
 * connect. Update first waits for that task and reports its result through the connect callback.
 * After that, Update drains readable data into mPending and lets Split cut out whole frames,
 * handing each to the message callback. Send writes one frame at once. A failed send or receive,
 * or the peer closing, goes through Lost, which closes the socket and then raises the disconnect
 * callback; Close by itself raises no callback.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// One TCP link to a game server, polled from the main thread. A message on the wire is a frame:
    /// body length (4 bytes, big-endian), command (4 bytes, big-endian), body.
    /// </summary>
    public class MsgSocket
    {
        public const int HEAD_SIZE = 8;

        private Socket mSocket;
        private Task mConnectTask;
        private string mIp = string.Empty;
        private int mPort;
        /// <summary>
        /// Reused scratch for each Receive call, up to 64 KiB at a time; its bytes are copied into
        /// mPending before the next read.
        /// </summary>
        private byte[] mRecvBuffer = new byte[64 * 1024];
        /// <summary>
        /// Bytes received but not yet split into whole frames; a partial frame stays here across
        /// Update calls until the rest arrives.
        /// </summary>
        private List<byte> mPending = new List<byte>();

        private Action<int> mOnConnectResult;
        private Action mOnDisConnect;
        private Action<uint, byte[]> mOnMessage;

        public MsgSocket(Action<int> onConnectResult, Action onDisConnect, Action<uint, byte[]> onMessage)
        {
            mOnConnectResult = onConnectResult;
            mOnDisConnect = onDisConnect;
            mOnMessage = onMessage;
        }

        public bool IsConnected
        {
            // While a connect task is held, the link counts as not connected, even once the task
            // has finished, until Update has reported the result.
            get { return mSocket != null && mConnectTask == null && mSocket.Connected; }
        }

        /// <summary>Starts connecting; the result comes from Update as a connect result (0 = connected).</summary>
        public void Connect(string ip, int port)
        {
            // Close runs first so an earlier socket, pending connect or leftover bytes cannot mix
            // with the new link; no disconnect callback is raised for the old one.
            Close();
            mIp = ip;
            mPort = port;
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Disables Nagle batching so small frames go out without delay.
            mSocket.NoDelay = true;
            mConnectTask = mSocket.ConnectAsync(ip, port);
        }

        public void Reconnect()
        {
            // Reuses the ip and port last given to Connect; before any Connect, mIp is empty.
            Connect(mIp, mPort);
        }

        public void Close()
        {
            if (mSocket != null)
            {
                // Shutdown can throw when the peer is already gone; that exception is ignored so
                // the socket still gets closed.
                try
                {
                    if (mSocket.Connected)
                    {
                        mSocket.Shutdown(SocketShutdown.Both);
                    }
                }
                catch (SocketException)
                {
                }
                mSocket.Close();
                mSocket = null;
            }
            mConnectTask = null;
            // A leftover half frame would otherwise be read as the start of the next link's
            // stream.
            mPending.Clear();
        }

        public bool Send(uint cmd, byte[] buffer)
        {
            if (!IsConnected)
            {
                Debug.LogError("MsgSocket not connected, message " + cmd + " not sent");
                return false;
            }
            // A null buffer sends a header-only frame of length 0. For example, cmd 5 with 3 body
            // bytes gives an 11-byte frame: 00 00 00 03, then 00 00 00 05, then the body.
            int len = buffer == null ? 0 : buffer.Length;
            byte[] frame = new byte[HEAD_SIZE + len];
            BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(frame, 0, 4), len);
            BinaryPrimitives.WriteUInt32BigEndian(new Span<byte>(frame, 4, 4), cmd);
            if (len > 0)
            {
                Buffer.BlockCopy(buffer, 0, frame, HEAD_SIZE, len);
            }
            try
            {
                mSocket.Send(frame);
                return true;
            }
            catch (SocketException e)
            {
                Debug.LogError("MsgSocket send failed: " + e.Message);
                Lost();
                return false;
            }
        }

        /// <summary>Reports a finished connect, reads what has arrived and hands over each whole message.</summary>
        public void Update()
        {
            if (mConnectTask != null)
            {
                if (!mConnectTask.IsCompleted)
                {
                    return;
                }
                int result = 0;
                // A result of 0 means connected. On failure the result is the SocketError code, or
                // -1 when the fault is not a SocketException, and the socket is dropped so
                // IsConnected stays false.
                if (mConnectTask.IsFaulted)
                {
                    SocketException se = mConnectTask.Exception.GetBaseException() as SocketException;
                    result = se != null ? (int)se.SocketErrorCode : -1;
                    mSocket.Close();
                    mSocket = null;
                }
                mConnectTask = null;
                // Update returns after reporting, so reading starts on the next Update; the
                // callback may call Connect again.
                mOnConnectResult(result);
                return;
            }
            if (mSocket == null)
            {
                return;
            }
            try
            {
                // mSocket is checked again because a message callback run by Split may close the
                // link. Poll with a timeout of 0 does not wait.
                while (mSocket != null && mSocket.Poll(0, SelectMode.SelectRead))
                {
                    int n = mSocket.Receive(mRecvBuffer);
                    // Poll also reports readable when the peer has closed; Receive then returns 0,
                    // which is treated as a lost link.
                    if (n <= 0)
                    {
                        Lost();
                        return;
                    }
                    for (int i = 0; i < n; i++)
                    {
                        mPending.Add(mRecvBuffer[i]);
                    }
                    Split();
                }
            }
            catch (SocketException)
            {
                Lost();
            }
        }

        private void Split()
        {
            while (mPending.Count >= HEAD_SIZE)
            {
                byte[] head = mPending.GetRange(0, HEAD_SIZE).ToArray();
                int len = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(head, 0, 4));
                uint cmd = BinaryPrimitives.ReadUInt32BigEndian(new ReadOnlySpan<byte>(head, 4, 4));
                // A frame waits until its whole body is here. For example, with len 10 it needs 18
                // bytes, so 14 pending bytes take nothing.
                if (mPending.Count < HEAD_SIZE + len)
                {
                    return;
                }
                byte[] body = mPending.GetRange(HEAD_SIZE, len).ToArray();
                // The frame is removed before the callback runs. A callback that closes the link
                // clears mPending, which ends the loop without taking anything twice.
                mPending.RemoveRange(0, HEAD_SIZE + len);
                mOnMessage(cmd, body);
            }
        }

        private void Lost()
        {
            Close();
            // Close runs first, so the disconnect callback sees IsConnected as false and may call
            // Reconnect.
            mOnDisConnect();
        }
    }
}
