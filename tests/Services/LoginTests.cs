/*
 * Drives the scan-code login and payment flow against a local HTTP server that answers each
 * endpoint path with a canned JSON reply. It then checks the order of the callbacks the login
 * object reports and the request bodies it sent. Each poll endpoint answers "code 1" on its first
 * request and "code 0" on its second, which matches the two scan entries and the two paid entries
 * in the expected list. A second test navigates the web login's view to callback URLs and checks
 * the token and player id taken from each one.
 */
using System;
using System.Collections.Generic;
using MUGame;
using ICODES.STUDIO.WWebView;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class LoginTests
    {
        [Fact]
        public void ScanLoginGetsACodeAndPollsUntilScannedThenPaysTheSameWay()
        {
            // The pre-increment makes the first login poll see polls == 1 and get the pending
            // "code 1" reply; the second sees 2 and gets "code 0" with token T1. payPolls works
            // the same way for the pay poll.
            int polls = 0;
            int payPolls = 0;
            using (LoopbackHttpServer server = new LoopbackHttpServer((path, body) =>
            {
                switch (path)
                {
                    case "/pc/qrcode.login.get": return "{\"pcLoginUuid\":\"U1\",\"timeout\":300}";
                    case "/pc/qrcode.login.poll": return ++polls < 2 ? "{\"code\":1}" : "{\"code\":0,\"token\":\"T1\"}";
                    case "/pc/qrcode.pay.get": return "{\"pcPayUuid\":\"P1\",\"timeout\":300}";
                    case "/pc/qrcode.pay.poll": return ++payPolls < 2 ? "{\"code\":1}" : "{\"code\":0}";
                }
                return "{}";
            }))
            {
                // Points the login's host at the loopback server; the finally block clears the
                // variable again even when an assertion fails.
                Environment.SetEnvironmentVariable(ServerAddress.HOST_VARIABLE, "127.0.0.1:" + server.Port);
                PCScanCodeLogin login = PCScanCodeLogin.GetInstance();
                List<string> got = new List<string>();
                try
                {
                    login.LuaCallback_GetCode = s => got.Add("code " + s);
                    // The token is stored only from the reply that carries T1, and the later
                    // pay-code request must send it, as the pay body assertions below check.
                    login.LuaCallback_GetScanResult = s => { got.Add("scan " + s); if (s.Contains("T1")) login.SetToken("T1", 86400); };
                    login.LuaCallback_GetPayCode = s => got.Add("pay " + s);
                    // The "code 0" payment result switches the pay timer off, ending the polling
                    // that SetTimerScanPay(true) starts below.
                    login.LuaCallback_GetPayResult = s => { got.Add("paid " + s); if (s == "{\"code\":0}") login.SetTimerScanPay(false); };

                    login.GetPCLoginCode();
                    // One frame runs between each request and setting the uuid it returned.
                    EngineLoop.RunFrame();
                    login.SetPcLoginUuid("U1");
                    // A hundred frames leave room for both login polls before the payment step
                    // starts.
                    EngineLoop.RunFrames(100);
                    login.GetPayCode("O1", 600, "gem", "g1", "60 gems", "{}", "http://cb");
                    EngineLoop.RunFrame();
                    login.SetPcPayUuid("P1", 300);
                    login.SetTimerScanPay(true);
                    EngineLoop.RunFrames(100);

                    Assert.Equal(new[]
                    {
                        "code {\"pcLoginUuid\":\"U1\",\"timeout\":300}",
                        "scan {\"code\":1}",
                        "scan {\"code\":0,\"token\":\"T1\"}",
                        "pay {\"pcPayUuid\":\"P1\",\"timeout\":300}",
                        "paid {\"code\":1}",
                        "paid {\"code\":0}",
                    }, got);
                    // Find returns the first request with this path, here the first poll; with no
                    // match it returns a default pair whose null Value fails the Contains checks.
                    KeyValuePair<string, string> poll = server.Requests.Find(r => r.Key == "/pc/qrcode.login.poll");
                    Assert.Contains("\"pcLoginUuid\":\"U1\"", poll.Value);
                    Assert.Contains("\"gameId\":\"YOUR_GAME_ID\"", poll.Value);
                    KeyValuePair<string, string> pay = server.Requests.Find(r => r.Key == "/pc/qrcode.pay.get");
                    Assert.Contains("\"token\":\"T1\"", pay.Value);
                    Assert.Contains("\"cpOrderId\":\"O1\"", pay.Value);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(ServerAddress.HOST_VARIABLE, null);
                    // Teardown order: clear the host, stop the polling coroutines, then destroy
                    // the singleton's object.
                    login.StopAllCoroutine();
                    UnityEngine.Object.DestroyImmediate(login.gameObject);
                }
            }
        }

        [Fact]
        public void WebLoginReadsTokenAndPlayerFromTheCallbackPageOnly()
        {
            PCWebLogin login = PCWebLogin.GetInstance();
            List<string> got = new List<string>();
            try
            {
                login.LuaCallback_LoginResult = (token, player) => got.Add(token + "/" + player);
                WWebView view = login.GetComponent<WWebView>();
                login.Login();
                // The sign parameter follows playerId here; the expected "AT9/42" shows it is left
                // out of the player id.
                view.Navigate("https://passport.login.example/twwebsdk/callback?accessToken=AT9&playerId=42&sign=x");
                // The player id may come last.
                view.Navigate("https://passport.login.example/twwebsdk/callback?accessToken=AT8&playerId=43");
                // Each navigation yields one result, in order, with the token and player id joined
                // by a slash.
                Assert.Equal(new[] { "AT9/42", "AT8/43" }, got);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(login.gameObject);
            }
        }
    }
}
