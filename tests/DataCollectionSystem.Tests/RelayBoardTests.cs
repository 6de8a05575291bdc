/*
 * Tests IOCard, the TCP client for the relay board, and the main window's exit path that drives
 * it. ReceiveUntilClosed accepts one connection and collects everything the card sends until the
 * card closes the socket. A test can therefore compare the exact frame sequence after Disconnect.
 * The tests cover the relay frames, an idle receive loop after the peer closes, a refused connect
 * reported as 0 with a reason, and the CRC and hex helpers. They also cover a window close that
 * acts only after a Yes answer.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonLib.DAQ;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class RelayBoardTests
    {
        /// <summary>
        /// Accepts one connection and returns every byte it sends until it is closed.
        /// </summary>
        private static Task<byte[]> ReceiveUntilClosed(TcpListener board)
        {
            return Task.Run(() =>
            {
                using (TcpClient client = board.AcceptTcpClient())
                using (var all = new MemoryStream())
                {
                    // The 40 s read timeout makes CopyTo throw, instead of hanging, if the card
                    // never closes the socket.
                    client.ReceiveTimeout = 40000;
                    client.GetStream().CopyTo(all);
                    return all.ToArray();
                }
            });
        }

        [Fact]
        public void ConnectSendsTheRelayFramesAndARefusedConnectReportsTheReason()
        {
            var board = new TcpListener(IPAddress.Loopback, 0);
            board.Start();
            int port = ((IPEndPoint)board.LocalEndpoint).Port;
            Task<byte[]> received = ReceiveUntilClosed(board);
            var card = new IOCard();
            IntEvetArgs connected = null;
            // EventConnect reports the outcome: Value 1 with message OK on success, and Value 0
            // with a reason on failure, as the asserts below check.
            card.EventConnect += (s, e) => connected = (IntEvetArgs)e;

            card.Connect("127.0.0.1", (ushort)port);
            card.RelayCtrlOn(2);
            card.RelayCtrlOff(4);
            card.Disconnect();

            Assert.Equal(1, connected.Value);
            Assert.Equal("OK", connected.Message);
            Assert.True(received.Wait(10000));
            // Relay 2 on, then relay 4 off, in send order, matched as hex against RelayON[2]
            // followed by RelayOff[4].
            Assert.Equal(card.RelayON[2] + card.RelayOff[4], IOCard.bytesToHex(received.Result));

            // The board closing the connection ends the receive loop instead of spinning a core.
            card.Connect("127.0.0.1", (ushort)port);
            board.AcceptTcpClient().Close();
            Task.Delay(500).Wait();
            // The whole process may use at most 400 ms of CPU time in one second; a loop spinning
            // on the closed socket would take about 1000 ms of one core.
            TimeSpan cpu = Process.GetCurrentProcess().TotalProcessorTime;
            Task.Delay(1000).Wait();
            Assert.InRange((Process.GetCurrentProcess().TotalProcessorTime - cpu).TotalMilliseconds, 0, 400);
            card.Disconnect();

            board.Stop();
            // With the listener stopped, the connect is refused and reported through the same
            // handler.
            card.Connect("127.0.0.1", (ushort)port);
            Assert.Equal(0, connected.Value);
            Assert.False(string.IsNullOrEmpty(connected.Message));
        }

        [Fact]
        public void CrcIsTheModbusCrcLowByteFirstInFourDigits()
        {
            // Spaces are dropped and the CRC 0x0A84 is appended low byte first, as 84 0A.
            Assert.Equal("010300000001840A", IOCard.CRCForModbus("01 03 00 00 00 01"));
            // The CRC of 00 04 is 0x7300, sent as 00 73.
            Assert.Equal("00040073", IOCard.CRCForModbus("0x00 0x04"));
            // A single digit is padded, so 0 becomes 0x00.
            Assert.Equal(new byte[] { 0xAB, 0x0C, 0x00 }, IOCard.hexStringToByteArray("ab 0c 0"));
        }

        [Fact]
        public void ClosingTheWindowAsksAndOnlyYesSwitchesTheRelaysOffAndDisconnects()
        {
            TcpListener board = StartTests.RelayBoard();
            Task<byte[]> received = ReceiveUntilClosed(board);

            var form = new MainForm();
            string asked = null;
            DialogResult reply = DialogResult.No;
            // Answers the exit question (a modal message box) the way the user does.
            var answer = new Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                    if (open != form && open.Modal)
                    {
                        // Mono's message box keeps its text in msgbox_text.
                        asked = open.Text + "|" + open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                        // Setting DialogResult on a modal form closes it with that answer.
                        open.DialogResult = reply;
                    }
            };
            try
            {
                form.Show();
                var connect = StartTests.Field<ToolStripMenuItem>(form, "联机CToolStripMenuItem");
                StartTests.PumpUntil(() => connect.Enabled, 15000);
                Assert.NotEmpty(MainForm.ListDAQCards);
                StartTests.Menu(form, "联机CToolStripMenuItem_Click");

                // Two fault events close together power-cycle the cards once, then 联机 again, also
                // when a busy thread pool starts the power cycle late.
                DAQCard faulty = MainForm.ListDAQCards[0];
                // 64 tasks block thread-pool threads until Set, so work queued by DoReConnectAll
                // starts late.
                var busy = new System.Threading.ManualResetEventSlim();
                for (int n = 0; n < 64; n++)
                    Task.Run(() => busy.Wait());
                // Two calls back to back; afterwards the first card must be a new, enabled
                // instance.
                faulty.DoReConnectAll();
                faulty.DoReConnectAll();
                busy.Set();
                Assert.True(StartTests.PumpUntil(() => MainForm.ListDAQCards.Count > 0 && MainForm.ListDAQCards[0] != faulty && MainForm.ListDAQCards[0].Enable, 45000));

                answer.Start();
                form.Close();
                // With No as the answer, the form stays visible and the card stays enabled.
                Assert.Equal("提示|您确定要退出程序吗？", asked);
                Assert.True(form.Visible);
                Assert.True(MainForm.ListDAQCards[0].Enable);

                reply = DialogResult.Yes;
                form.Close();
                Assert.True(received.Wait(10000));
                IOCard relay = form.RelayCard;
                string on = string.Concat(relay.RelayON), off = string.Concat(relay.RelayOff);
                // Every relay on and then every relay off, twice, over the one connection accepted
                // by ReceiveUntilClosed.
                Assert.Equal(on + off + on + off, IOCard.bytesToHex(received.Result));
                Assert.False(MainForm.ListDAQCards[0].Enable);
            }
            finally
            {
                answer.Dispose();
                form.Dispose();
                board.Stop();
            }
        }
    }
}
