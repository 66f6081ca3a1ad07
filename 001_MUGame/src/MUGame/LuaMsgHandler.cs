using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Lua's link to the game server, with the cross-server link beside it. Connection events call the callback
    /// table's functions of the same names (OnConnect, OnDisConnect, OnFailedConnect and their OnCross* twins);
    /// each message that arrives is queued and, while isActive, handed to OnGetSocketBytes(callBackTable, cmd,
    /// bytes) when NetMod pumps the handler.
    /// </summary>
    public class LuaMsgHandler
    {
        private static LuaMsgHandler instance;

        public bool isActive = true;
        public LuaFunction OnGetSocketBytes;
        public int ReconnectMaxTime = 3;

        private LuaTable mCallBackTable;
        private MsgSocket mSocket;
        private MsgSocket mCrossSocket;
        private Queue<KeyValuePair<uint, byte[]>> mMsgQueue = new Queue<KeyValuePair<uint, byte[]>>();
        private int mReconnectLeft;
        private int mCrossReconnectLeft;

        public static LuaMsgHandler GetInstance()
        {
            if (instance == null)
            {
                instance = new LuaMsgHandler();
            }
            return instance;
        }

        public LuaMsgHandler()
        {
            mSocket = new MsgSocket(OnConnectResult, OnDisConnect, AddMsg);
            mCrossSocket = new MsgSocket(OnCrossConnectResult, OnCrossDisConnect, AddMsg);
        }

        public void Init(LuaTable callBackTable)
        {
            mCallBackTable = callBackTable;
        }

        public void Connect(string ip, int port)
        {
            mReconnectLeft = 0;
            mSocket.Connect(ip, port);
        }

        /// <summary>Connects again to the last address, trying up to ReconnectMaxTime times.</summary>
        public void Reconnect()
        {
            mReconnectLeft = ReconnectMaxTime - 1;
            mSocket.Reconnect();
        }

        public void DisConnect()
        {
            mSocket.Close();
        }

        public void OnConnect()
        {
            CallTable("OnConnect");
        }

        public void OnDisConnect()
        {
            CallTable("OnDisConnect");
        }

        public void OnFailedConnect()
        {
            CallTable("OnFailedConnect");
        }

        /// <summary>0 is a connection; anything else a failure, retried while reconnect tries are left.</summary>
        public void OnConnectResult(int result)
        {
            if (result == 0)
            {
                OnConnect();
            }
            else if (mReconnectLeft > 0)
            {
                mReconnectLeft--;
                mSocket.Reconnect();
            }
            else
            {
                Debug.LogError("LuaMsgHandler connect failed: " + result);
                OnFailedConnect();
            }
        }

        public void CrossConnect(string ip, int port)
        {
            mCrossReconnectLeft = 0;
            mCrossSocket.Connect(ip, port);
        }

        public void CrossReconnect()
        {
            mCrossReconnectLeft = ReconnectMaxTime - 1;
            mCrossSocket.Reconnect();
        }

        public void CrossDisConnect()
        {
            mCrossSocket.Close();
        }

        public void OnCrossConnect()
        {
            CallTable("OnCrossConnect");
        }

        public void OnCrossDisConnect()
        {
            CallTable("OnCrossDisConnect");
        }

        public void OnCrossFailedConnect()
        {
            CallTable("OnCrossFailedConnect");
        }

        public void OnCrossConnectResult(int result)
        {
            if (result == 0)
            {
                OnCrossConnect();
            }
            else if (mCrossReconnectLeft > 0)
            {
                mCrossReconnectLeft--;
                mCrossSocket.Reconnect();
            }
            else
            {
                Debug.LogError("LuaMsgHandler cross connect failed: " + result);
                OnCrossFailedConnect();
            }
        }

        /// <summary>Hands one message to Lua.</summary>
        public void CallMsg(uint cmd, byte[] buffer)
        {
            if (OnGetSocketBytes != null)
            {
                OnGetSocketBytes.Call(mCallBackTable, cmd, new LuaByteBuffer(buffer));
            }
        }

        /// <summary>Sends through the cross-server link while it is up, otherwise through the game server link.</summary>
        public void SendMessage(uint cmd, byte[] buffer)
        {
            if (mCrossSocket.IsConnected)
            {
                mCrossSocket.Send(cmd, buffer);
            }
            else
            {
                mSocket.Send(cmd, buffer);
            }
        }

        /// <summary>Per frame (NetMod): connection events, then the queued messages while isActive.</summary>
        public void Update()
        {
            mSocket.Update();
            mCrossSocket.Update();
            while (isActive && mMsgQueue.Count > 0)
            {
                KeyValuePair<uint, byte[]> msg = mMsgQueue.Dequeue();
                CallMsg(msg.Key, msg.Value);
            }
        }

        private void AddMsg(uint cmd, byte[] buffer)
        {
            mMsgQueue.Enqueue(new KeyValuePair<uint, byte[]>(cmd, buffer));
        }

        private void CallTable(string name)
        {
            if (mCallBackTable == null)
            {
                return;
            }
            LuaFunction func = mCallBackTable.GetLuaFunction(name);
            if (func != null)
            {
                func.Call(mCallBackTable);
            }
        }
    }
}
