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
            File.WriteAllText(Path.Combine(DataDir, "firstGame.xml"), "<root><clue FirstGame=\"1\" /></root>");
            Host.Start();
            Assert.False(Consts.IS_FIRST_GAME);
            Assert.Contains("LoginWindow", Show());
        }

        [Fact]
        public void StartSendsItsLogLinesToTheLogServer()
        {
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
                    while (!seen.ToString().Contains("openwindow is LoginWindow"))
                    {
                        byte[] head = Read(stream, 8);
                        seen.AppendLine(Encoding.UTF8.GetString(Read(stream, System.BitConverter.ToInt32(head, 0))));
                    }
                }
            }
            finally { server.Stop(); }
        }

        static byte[] Read(Stream stream, int count)
        {
            var buffer = new byte[count];
            stream.ReadExactly(buffer, 0, count);
            return buffer;
        }
    }
}
