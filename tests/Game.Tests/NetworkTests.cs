/*
 * Runs a local GameServer on two free ports and points the client at it through the
 * GAME_SERVER_HTTP and GAME_SERVER_TCP environment variables. The tests check that answers reach
 * only the handlers registered for their action ids. The constructor does this setup and loads the
 * Login scene; each test registers handlers with Listen, sends with sendMsg, then pumps frames
 * with Until until the expected answer or log line appears. Dispose removes the network manager
 * before disposing the server and the base fixture.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkTests : GameTest
    {
        readonly GameServer m_Server;
        /// <summary>
        /// Every response a Listen handler receives, in arrival order.
        /// </summary>
        readonly List<ResponseMsgBase> m_Received = new List<ResponseMsgBase>();

        static int FreePort()
        {
            // Binding port 0 lets the system pick a free loopback port, and the listener is
            // stopped at once so the server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public NetworkTests()
        {
            // Both ports are chosen before the server starts, and both variables are set before
            // the Login scene loads.
            int http = FreePort(), tcp = FreePort();
            m_Server = new GameServer(http, tcp);
            Environment.SetEnvironmentVariable("GAME_SERVER_HTTP", "http://127.0.0.1:" + http);
            Environment.SetEnvironmentVariable("GAME_SERVER_TCP", "127.0.0.1:" + tcp);
            Host.LoadScene("Login");
            Host.Frame();
        }

        public override void Dispose()
        {
            // The client connection is removed before the server is disposed.
            Net.NetManager.Instance.OnRemove();
            m_Server.Dispose();
            base.Dispose();
        }

        static NetworkMsgManager Messages => NetworkMsgManager.Instance;

        void Listen(int actionId)
        {
            Messages.RegParseFun(m => m_Received.Add(m), actionId);
        }

        /// <summary>Runs frames until done holds, or ten seconds have passed.</summary>
        static void Until(Func<bool> done)
        {
            // Until does not fail on timeout: it returns after ten seconds and leaves the assert
            // that follows to report what was missing. The 10 ms sleep gives network I/O time to
            // progress between frames.
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                Host.Frame();
                Thread.Sleep(10);
            }
        }

        [Fact]
        public void AFriendListRequestIsAnsweredByHttpAndReachesItsHandler()
        {
            Listen(2001);
            var request = new RequestMsgFriendList();
            request.setUserId("u1");
            Messages.sendMsg(request);
            // Only 2001 is listened for, so the single answer must be the friend list response
            // with that action id.
            Until(() => m_Received.Count >= 1);

            ResponseMsgBase answer = Assert.Single(m_Received);
            Assert.IsType<ResponseMsgFriendList>(answer);
            Assert.Equal(2001, answer.getActionId());
        }

        [Fact]
        public void AfterLoginOtherRequestsGoOverTheSocket()
        {
            Util.Singleton<LoginManager>.Instance.startLogin();
            // startLogin has to leave the socket connected before the requests below are sent.
            Assert.True(Net.NetManager.Instance.IsConnected());
            Listen(3001);
            Listen(5000);
            Listen(110);

            var guild = new RequestMsgGuild();
            guild.setType(1);
            guild.setUserId("u1");
            Messages.sendMsg(guild);
            var unknown = new RequestMsgBase();
            unknown.setType(1);
            unknown.setActionId(5000);
            unknown.setData("{}");
            // 5000 is sent as a bare base message; the log line "Error: recMsg:5000" checked below
            // shows its answer never reached the handler registered for it.
            Messages.sendMsg(unknown);
            var heart = new RequestMsgBase();
            heart.setType(1);
            heart.setActionId(110);
            heart.setData("{}");
            Messages.sendMsg(heart);
            // The server answers in order and 110 is never queued, so once it is in the log
            // every answer that can reach a handler has had its frames.
            Until(() => m_Received.Count >= 1 && Host.Log.Contains("Error: recMsg:110"));
            // Two more frames let any answer already read be dispatched before the count is
            // checked.
            Host.Frames(2);

            // Of the three listened ids, only the guild request produces a handler call.
            ResponseMsgBase answer = Assert.Single(m_Received);
            Assert.IsType<ResponseMsgGuildList>(answer);
            Assert.Contains("Error: recMsg:5000", Host.Log);
        }

        [Fact]
        public void ADetachedHandlerGetsNothing()
        {
            Listen(2001);
            // Detaching right after Listen means the answer is only logged as an error, and
            // m_Received stays empty.
            Messages.DetachParseFun(2001);
            Messages.sendMsg(new RequestMsgFriendList());
            Until(() => Host.Log.Contains("Error: recMsg:2001"));
            Host.Frames(2);
            Assert.Contains("Error: recMsg:2001", Host.Log);
            Assert.Empty(m_Received);
        }
    }
}
