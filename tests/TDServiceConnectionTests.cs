using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using Zalterix.ZalterixDeviceService;

namespace Tests
{
    public class TDServiceFixture : IDisposable
    {
        public readonly int Port = StandIn.FreePort();
        readonly Process _server;

        public TDServiceFixture()
        {
            _server = StandIn.StartServer("TDService.exe", Port.ToString(), "Lab=52.1 -3.4 20.7");
        }

        public void Dispose()
        {
            StandIn.Stop(_server);
        }
    }

    public class TDServiceConnectionTests : IClassFixture<TDServiceFixture>, IDisposable
    {
        readonly TDServiceConnection _connection = new TDServiceConnection();
        readonly List<ZalterixMessage> _events = new List<ZalterixMessage>();
        readonly int _port;

        public TDServiceConnectionTests(TDServiceFixture service)
        {
            _port = service.Port;
            // Records the message of each raised event, in arrival order, for the assertions.
            _connection.MessageEvent += (sender, ea) => _events.Add(ea.Message);
        }

        public void Dispose()
        {
            // Runs after each test, including those that already closed the connection themselves.
            _connection.CloseTCPIPConnection();
        }

        void Open()
        {
            Assert.True(_connection.OpenTCPIPConnection("127.0.0.1", _port));
        }

        /// <summary>Pumps the WinForms timers until the condition holds or five seconds pass.</summary>
        static void PumpUntil(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end) Application.DoEvents();
        }

        [Fact]
        public void OpensAndClosesTheConnection()
        {
            // The overloads without a port use the Port property, so it is set before they are
            // called.
            _connection.Port = _port;
            Assert.True(_connection.OpenTCPIPConnection());
            Assert.True(_connection.OpenTCPIPConnection("127.0.0.1"));
            Assert.True(_connection.CloseTCPIPConnection());
            // After closing, a request returns the not-established error 0x00001001 instead of
            // throwing.
            Assert.StartsWith("Error: 0x00001001", _connection.Init("TKSpectro"));
        }

        [Fact]
        public void ConnectsAndDisconnectsTheDevice()
        {
            Open();
            Assert.Equal("TKSpectro", _connection.Connect("TKSpectro"));
            Assert.True(_connection.Connected);
            // Both flags are expected true as soon as Connect has returned.
            Assert.True(_connection.USBConnected);
            _connection.Disconnect();
            // Disconnect returns without waiting, so Connected turns false only once pumping
            // delivers the service's ConnectionState False event.
            PumpUntil(() => !_connection.Connected);
            Assert.False(_connection.Connected);
        }

        [Fact]
        public void InitAnswersWithTheName()
        {
            Open();
            Assert.Equal("Spectro 1", _connection.Init("Spectro 1"));
        }

        [Fact]
        public void SetPropertyIsReadBack()
        {
            Open();
            Assert.Equal("D65", _connection.SetProperty("Illuminant", "D65"));
            Assert.Equal("D65", _connection.GetProperty("Illuminant"));
            Assert.Equal("Weiß", _connection.SetProperty("Background", "Weiß"));
            Assert.Equal("Weiß", _connection.GetProperty("Background"));
        }

        [Fact]
        public void GetValuesReadsMeasuredValues()
        {
            Open();
            Assert.Equal("52.1 -3.4 20.7", _connection.GetValues("Lab"));
        }

        [Fact]
        public void EveryMessageReachesMessageEvent()
        {
            Open();
            _connection.Connect("TKSpectro");
            Assert.Equal(new[] { "ConnectionState True", "Connect TKSpectro" }, _events.Select(m => m.MessageName + " " + m.Data));
        }

        [Fact]
        public void SendMessageDoesNotWait()
        {
            Open();
            _connection.SendMessage("SetProperty", "Observer", "10");
            // SendMessage returns before any reply, so nothing is recorded until the loop is
            // pumped.
            Assert.Empty(_events);
            PumpUntil(() => _events.Count > 0);
            Assert.Equal("Observer", _events.Single().MessageName);
            // The property set by the unanswered SendMessage is still stored and can be read back.
            Assert.Equal("10", _connection.GetProperty("Observer"));
        }

        [Fact]
        public void RequestBeforeOpeningIsNotEstablished()
        {
            Assert.Equal("Error: 0x00001001" + Environment.NewLine + "Description: TCP/IP connection not established.",
                _connection.GetProperty("Illuminant"));
        }

        [Fact]
        public void RefusedConnectionGivesFalse()
        {
            // No service listens on this port, so the open must fail with false rather than throw.
            Assert.False(_connection.OpenTCPIPConnection("127.0.0.1", StandIn.FreePort()));
        }

        [Fact]
        public void SilentServiceTimesOut()
        {
            // Port 0 lets the system pick a free port. The listener accepts connections but never
            // answers.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                Assert.True(_connection.OpenTCPIPConnection("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port));
                _connection.TimeOutInterval = 1000;
                Stopwatch watch = Stopwatch.StartNew();
                // With TimeOutInterval at 1000, GetValues must give the time-out error 0x00001101,
                // and the whole call must take between 14 and 30 seconds.
                Assert.StartsWith("Error: 0x00001101" + Environment.NewLine + "Description: Time out.", _connection.GetValues("Lab"));
                Assert.InRange(watch.ElapsedMilliseconds, 14000, 30000);
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void ReplyFollowedByAnEventInOneReadIsTheAnswer()
        {
            TcpListener service = new TcpListener(IPAddress.Loopback, 0);
            service.Start();
            try
            {
                Assert.True(_connection.OpenTCPIPConnection("127.0.0.1", ((IPEndPoint)service.LocalEndpoint).Port));
                // Reads the request once, then writes the reply and an event in a single write, so
                // the client may receive both in one read. The reply, not the event, must be taken
                // as the answer.
                Task.Run(() =>
                {
                    NetworkStream stream = service.AcceptTcpClient().GetStream();
                    stream.Read(new byte[4096], 0, 4096);
                    byte[] answer = new ZalterixEncoder().encode(new ZalterixMessage("GetValues", "Lab", "52.1 -3.4 20.7"))
                        .Concat(new ZalterixEncoder().encode(new ZalterixMessage("Event", "ConnectionState", "True"))).ToArray();
                    stream.Write(answer, 0, answer.Length);
                });
                Assert.Equal("52.1 -3.4 20.7", _connection.GetValues("Lab"));
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void ClosingFromAnEventEndsTheWaitAsNotEstablished()
        {
            Open();
            // This second handler closes the connection on the first event, which arrives before
            // the Connect reply, so Connect ends with the not-established error.
            _connection.MessageEvent += (sender, ea) => _connection.CloseTCPIPConnection();
            Assert.StartsWith("Error: 0x00001001", _connection.Connect("TKSpectro"));
        }

        [Fact]
        public void RequestWhileAnotherWaitsIsBusyAndLogged()
        {
            Open();
            string busy = null;
            // A request made from inside the event raised during Connect's wait must return the
            // busy error 0x00001002, while Connect itself still succeeds.
            _connection.MessageEvent += (sender, ea) =>
            {
                if (ea.Message.MessageName == "ConnectionState") busy = _connection.GetProperty("Illuminant");
            };
            Assert.Equal("TKSpectro", _connection.Connect("TKSpectro"));
            Assert.Equal("Error: 0x00001002" + Environment.NewLine + "Description: TCP/IP connection busy.", busy);
            EventLog log = new EventLog("TDServiceLog");
            // Takes the newest entry in TDServiceLog, assuming nothing else wrote to that log
            // since the busy request.
            string entry = log.Entries[log.Entries.Count - 1].Message;
            Assert.Contains("Name: Illuminant", entry);
            Assert.Contains("TCP/IP connection busy.", entry);
        }
    }
}
