/*
 * Drives the LuaMsgHandler singleton against a real TcpListener on loopback, using a Lua net table
 * whose callbacks append tokens to net.log. The tests move the network forward by calling
 * NetMod.Instance.Update repeatedly, then compare the log text. Dispose disconnects and uses
 * reflection to clear the handler's private static instance, so each test builds a fresh
 * singleton.
 */
using System;
using System.Buffers.Binary;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LuaInterface;
using MUGame;
using Xunit;

namespace Tests.Services
{
    public class MsgHandlerTests : IDisposable
    {
        private readonly LuaState m_Lua = new LuaState();

        public MsgHandlerTests()
        {
            LuaBinder.Bind(m_Lua);
            // The message callback logs the command, the byte count and the payload's third byte.
            // Lua strings are 1-based, so bytes:byte(3) is the third byte.
            m_Lua.DoString(@"
                net = { log = '' }
                function net:OnConnect() self.log = self.log .. 'connect;' end
                function net:OnFailedConnect() self.log = self.log .. 'failed;' end
                function net:OnDisConnect() self.log = self.log .. 'lost;' end
                handler = MUGame.LuaMsgHandler.GetInstance()
                handler:Init(net)
                handler.OnGetSocketBytes = function(self, cmd, bytes)
                    self.log = self.log .. 'msg ' .. cmd .. ' ' .. #bytes .. ' ' .. bytes:byte(3) .. ';'
                end");
        }

        public void Dispose()
        {
            LuaMsgHandler.GetInstance().DisConnect();
            typeof(LuaMsgHandler).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            m_Lua.Dispose();
        }

        /// <summary>
        /// Polls for up to 5 seconds in 5 ms steps and returns silently on timeout. The assertion
        /// that follows then reports the failure.
        /// </summary>
        private void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < end)
            {
                NetMod.Instance.Update();
                System.Threading.Thread.Sleep(5);
            }
        }

        private string Log
        {
            // The indexer resolves the dotted path, reading the log field of the net table.
            get { return (string)m_Lua["net.log"]; }
        }

        [Fact]
        public void LuaConnectsSendsACommandAndGetsTheServersMessage()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                m_Lua.DoString("handler:Connect('127.0.0.1', " + port + ")");
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    PumpUntil(() => Log.Contains("connect;"));
                    // The C# escape passes \0 through to Lua, which reads it as a zero byte. The
                    // payload is therefore 5 bytes: a, b, 0, c, d.
                    m_Lua.DoString("handler:SendMessage(1001, 'ab\\0cd')");
                    NetworkStream s = peer.GetStream();
                    s.ReadTimeout = 5000;
                    // A frame is a 4-byte big-endian payload length, then a 4-byte big-endian
                    // command, then the payload: 4 + 4 + 5 = 13 bytes.
                    byte[] frame = new byte[13];
                    int got = 0;
                    // Read may return fewer bytes than asked for, so the loop keeps reading until
                    // all 13 have arrived.
                    while (got < frame.Length)
                    {
                        got += s.Read(frame, got, frame.Length - got);
                    }
                    // The length field counts only the payload, not the 8-byte header.
                    Assert.Equal(5, BinaryPrimitives.ReadInt32BigEndian(frame));
                    Assert.Equal(1001u, BinaryPrimitives.ReadUInt32BigEndian(new ReadOnlySpan<byte>(frame, 4, 4)));
                    Assert.Equal(new byte[] { 97, 98, 0, 99, 100 }, frame[8..]);

                    // With isActive false, the test expects an arriving message not to reach
                    // OnGetSocketBytes during about 20 pumps.
                    m_Lua.DoString("handler.isActive = false");
                    // Length 3, then command bytes 0,0,7,210 (7*256 + 210 = 2002), then payload 1,
                    // 2, 250. This yields the log token msg 2002 3 250.
                    s.Write(new byte[] { 0, 0, 0, 3, 0, 0, 7, 210, 1, 2, 250 });
                    for (int i = 0; i < 20; i++)
                    {
                        NetMod.Instance.Update();
                        System.Threading.Thread.Sleep(5);
                    }
                    Assert.DoesNotContain("msg", Log);
                    m_Lua.DoString("handler.isActive = true");
                    PumpUntil(() => Log.Contains("msg"));
                    Assert.Equal("connect;msg 2002 3 250;", Log);

                    // Closing the peer's side should surface as OnDisConnect, which logs lost;.
                    peer.Close();
                    PumpUntil(() => Log.Contains("lost;"));
                    Assert.EndsWith("lost;", Log);
                }
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void AClosedPortEndsInFailedConnectAfterTheReconnectTries()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Stopping the listener at once leaves a known port with nothing listening, so the
            // connect must fail.
            listener.Stop();
            m_Lua.DoString("handler:Connect('127.0.0.1', " + port + ")");
            PumpUntil(() => Log.Contains("failed;"));
            // The test expects this reconnect run, with ReconnectMaxTime 2, to add exactly one
            // more failed; token.
            m_Lua.DoString("handler.ReconnectMaxTime = 2; handler:Reconnect()");
            PumpUntil(() => Log == "failed;failed;");
            Assert.Equal("failed;failed;", Log);
        }
    }
}
