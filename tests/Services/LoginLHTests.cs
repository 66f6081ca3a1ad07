/*
 * Runs PCScanCodeLoginLH against a loopback HTTP server and checks its QR login flow: making a
 * code, polling by uuid, uploading a mobile token and timing out. ServerAddress reads its host
 * from an environment variable. The test points that variable at the server's port and clears it
 * in finally, along with the login's coroutines and GameObject. Each Lua callback is replaced by a
 * delegate that records what it receives.
 */
using System;
using System.Collections.Generic;
using MUGame;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class LoginLHTests
    {
        [Fact]
        public void LHScanLoginMakesItsOwnCodePollsByUuidUploadsTheTokenAndGivesUpAfterAMinute()
        {
            int polls = 0;
            using (LoopbackHttpServer server = new LoopbackHttpServer((path, body) =>
            {
                switch (path)
                {
                    // The second poll returns token T1 and every other poll returns code 1, so the
                    // first scan result means waiting and the second means success.
                    case "/pc/qrcode/login/poll": return ++polls == 2 ? "{\"code\":0,\"token\":\"T1\"}" : "{\"code\":1}";
                    case "/pc/qrcode/login/upload": return "{\"code\":0}";
                }
                return "{}";
            }))
            {
                Environment.SetEnvironmentVariable(ServerAddress.HOST_VARIABLE, "127.0.0.1:" + server.Port);
                PCScanCodeLoginLH login = PCScanCodeLoginLH.GetInstance();
                List<string> got = new List<string>();
                try
                {
                    login.LuaCallback_GetCode = s => got.Add("code " + s);
                    // SetToken is called on the token reply, and the assertions below expect no
                    // further scan results after it.
                    login.LuaCallback_GetScanResult = s => { got.Add("scan " + s); if (s.Contains("T1")) login.SetToken("T1", 86400); };
                    login.LuaCallback_UploadTokenResult = s => got.Add("upload " + s);

                    login.GetPCLoginCode();
                    EngineLoop.RunFrame();
                    // GetPCLoginCode makes its own uuid with the lhrgqrcode prefix and a timeout
                    // of 300, and passes it to Lua as JSON after one frame.
                    Assert.Matches("^code \\{\"pcLoginUuid\":\"lhrgqrcode[^\"]+\",\"timeout\":300\\}$", got[0]);
                    login.SetPcLoginUuid("U1");
                    EngineLoop.RunFrames(100);
                    login.UploadMobileToken("U2", "acc", "T2", "{}");
                    EngineLoop.RunFrames(5);

                    // GetRange skips the code entry at index 0.
                    Assert.Equal(new[] { "scan {\"code\":1}", "scan {\"code\":0,\"token\":\"T1\"}", "upload {\"code\":0}" }, got.GetRange(1, got.Count - 1));
                    Assert.Contains("\"uuid\":\"U1\"", server.Requests.Find(r => r.Key == "/pc/qrcode/login/poll").Value);
                    string upload = server.Requests.Find(r => r.Key == "/pc/qrcode/login/upload").Value;
                    Assert.Contains("\"uuid\":\"U2\"", upload);
                    Assert.Contains("\"account\":\"acc\"", upload);
                    Assert.Contains("\"token\":\"T2\"", upload);

                    // A code nobody scans ends after 60 seconds with code 4000001.
                    got.Clear();
                    login.LuaCallback_GetScanResult = s => { got.Add(s); if (s.Contains("4000001")) login.SetTimerLoginResult(false); };
                    login.SetPcLoginUuid("U3");
                    // The frame count covers 61 seconds, one more than the timeout.
                    EngineLoop.RunFrames((int)(61f / EngineLoop.FrameTime));
                    Assert.Equal("{\"code\":4000001}", got[got.Count - 1]);
                    // The range bounds how many poll results can arrive over that minute.
                    Assert.InRange(got.Count, 50, 61);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(ServerAddress.HOST_VARIABLE, null);
                    login.StopAllCoroutine();
                    UnityEngine.Object.DestroyImmediate(login.gameObject);
                }
            }
        }
    }
}
