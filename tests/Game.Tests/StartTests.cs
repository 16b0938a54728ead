/*
 * Checks start-up and log reporting. A first start writes every save file and the log, and a
 * second start reads firstGame back. Log lines reach a TCP server as frames: an 8-byte header with
 * the body length at offset 0 and the log type at offset 4, then the UTF-8 body. One test drives
 * LogReport by reflection against a slow server to check that a line cut off mid-send goes out
 * again whole on the next connection. The last test checks that bad wait and drag commands are
 * rejected and later commands still run.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void StartShowsTheTitleScreenAndKeepsItsSavesForTheNextStart()
        {
            Host.Start();
            Run("wait 2");
            string shown = Show();
            Assert.StartsWith("scene main", shown);
            Assert.Contains("LoginWindow", shown);
            Assert.Contains("m_openGameBtn [button]", shown);
            foreach (string save in new[] { "personalGameInfo", "personalAchievementInfo", "playerInfoData", "starMapInfo", "starUnLockInfo", "firstGame", "UnlockIllimited", "GarbageImageUnLock" })
                Assert.True(File.Exists(Path.Combine(DataDir, save + ".xml")), save);
            string log = File.ReadAllText(Path.Combine(DataDir, "log", "log.txt"));
            Assert.Contains("openwindow is LoginWindow", log);

            Assert.True(Consts.IS_FIRST_GAME);
            // Writing firstGame by hand between starts turns IS_FIRST_GAME off, so the flag comes
            // from the save at start.
            File.WriteAllText(Path.Combine(DataDir, "firstGame.xml"), "<root><clue FirstGame=\"1\" /></root>");
            Host.Start();
            Assert.False(Consts.IS_FIRST_GAME);
            Assert.Contains("LoginWindow", Show());
        }

        [Fact]
        public void StartSendsItsLogLinesToTheLogServer()
        {
            // Listens on loopback at the port that the started game's log reporting connects to.
            var server = new TcpListener(IPAddress.Loopback, 10086);
            server.Start();
            try
            {
                Host.Start();
                var accept = server.AcceptTcpClientAsync();
                Assert.True(accept.Wait(10000), "LogReport never connected");
                using (TcpClient client = accept.Result)
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    var seen = new StringBuilder();
                    // Reads one frame at a time until the LoginWindow line arrives. ReceiveTimeout
                    // makes a stalled stream fail the read instead of hanging.
                    while (!seen.ToString().Contains("openwindow is LoginWindow"))
                    {
                        byte[] head = Read(stream, 8);
                        seen.AppendLine(Encoding.UTF8.GetString(Read(stream, System.BitConverter.ToInt32(head, 0))));
                    }
                }
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void LogReportSendsAHalfSentLineWholeOnItsNextConnection()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint for
            // Init.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Server.ReceiveBufferSize = 8192; // a server that takes little at a time: a long line goes out in part
            server.Start();
            // LogReport is looked up by name in the assembly that holds LogWrapper, and only its
            // public Init, SendLog and Stop are called.
            System.Type type = typeof(LogWrapper).Assembly.GetType("LogReport");
            object report = System.Activator.CreateInstance(type);
            System.Action<string, object[]> call = (name, args) => type.GetMethod(name).Invoke(report, args);
            // 16 << 20 = 16,777,216 characters, far more than the 8192-byte receive buffer.
            string line = new string('x', 16 << 20);
            try
            {
                call("Init", new object[] { "127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port });
                call("SendLog", new object[] { LogWrapper.LOG_TYPE_INFO, line });
                call("SendLog", new object[] { LogWrapper.LOG_TYPE_INFO, "next line" });
                var accept = server.AcceptTcpClientAsync();
                Assert.True(accept.Wait(10000), "LogReport never connected");
                using (TcpClient first = accept.Result)
                {
                    first.ReceiveTimeout = 10000;
                    // Only the header is read, and it carries the full length. Closing then drops
                    // the rest of the body.
                    Assert.Equal(line.Length, System.BitConverter.ToInt32(Read(first.GetStream(), 8), 0));
                } // the connection breaks with most of the line unsent
                // On its next connection LogReport must resend the line from its header, ahead of
                // "next line".
                accept = server.AcceptTcpClientAsync();
                Assert.True(accept.Wait(10000), "LogReport never connected again");
                using (TcpClient second = accept.Result)
                {
                    second.ReceiveTimeout = 10000;
                    NetworkStream stream = second.GetStream();
                    byte[] head = Read(stream, 8);
                    Assert.Equal(line.Length, System.BitConverter.ToInt32(head, 0));
                    Assert.Equal(LogWrapper.LOG_TYPE_INFO, System.BitConverter.ToInt32(head, 4));
                    System.Threading.Thread.Sleep(500); // the server's buffer is full meanwhile: LogReport waits on this connection
                    Assert.Equal(line, Encoding.UTF8.GetString(Read(stream, line.Length)));
                    Assert.Equal("next line", Encoding.UTF8.GetString(Read(stream, System.BitConverter.ToInt32(Read(stream, 8), 0))));
                }
            }
            finally
            {
                // Runs even after a failed assertion, so LogReport does not keep reconnecting.
                call("Stop", new object[0]);
                server.Stop();
            }
        }

        [Fact]
        public void AWaitOrDragWithAWordForItsNumberIsRejectedAndThePlayerGoesOn()
        {
            Host.Start();
            Run("wait two", "drag m_openGameBtn left 0");
            // Each rejected command prints the "commands:" usage once, so two rejections split the
            // output into three parts.
            Assert.Equal(2, Output.ToString().Split("commands:").Length - 1);
            Run("wait 2");
            Assert.Contains("m_openGameBtn [button]", Show());
        }

        /// <summary>
        /// ReadExactly blocks until count bytes arrive. It throws if the stream ends first, and a
        /// read that times out also fails.
        /// </summary>
        static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }
    }
}
