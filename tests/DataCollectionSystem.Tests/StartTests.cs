/*
 * Drives MainForm through reflection so xUnit can check its private controls and menu handlers.
 * Field reads private instance fields, Menu calls private click handlers, and PumpUntil runs the
 * WinForms message loop until a condition holds or time runs out. RelayBoard opens a loopback
 * listener and writes its address into the static MainForm.configValue. The start test calls
 * RelayBoard before building the form, so the settings already point at the listener by then.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class StartTests
    {
        internal static T Field<T>(object owner, string name)
        {
            // A wrong name makes GetField return null and GetValue throw, and a wrong T fails the
            // cast.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        internal static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            // Sleeps 10 ms between passes, so a 15000 ms limit allows at most about 1500 passes.
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // Checks once more after the loop, so a condition met just as time runs out still
            // counts.
            return done();
        }

        // Runs a menu item's click handler as the menu does.
        internal static void Menu(MainForm form, string handler)
        {
            // The form itself is passed as the sender.
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        // A listener on a free local port, where the settings point the relay board.
        internal static TcpListener RelayBoard()
        {
            // Port 0 lets the system pick a free port, and the real port is read from
            // LocalEndpoint after Start.
            var board = new TcpListener(IPAddress.Loopback, 0);
            board.Start();
            MainForm.configValue.IOCardIP = "127.0.0.1";
            MainForm.configValue.IOCardPort = (ushort)((IPEndPoint)board.LocalEndpoint).Port;
            return board;
        }

        [Fact]
        public void StartShowsTheDeviceTreeWithTheScannedCardAndTheLogTabs()
        {
            TcpListener relay = RelayBoard();
            var form = new MainForm();
            try
            {
                form.Show();
                TreeView tree = Field<TreeView>(form, "treeDevices");
                // Waits up to 15 seconds for the first child node's text to end with the scanned
                // card's host.
                Assert.True(PumpUntil(() => tree.Nodes[0].Nodes[0].Text.EndsWith("-192.168.1.200"), 15000));

                Assert.Equal("水电机组噪声在线监测系统", form.Text);
                Assert.Equal("1#机组-192.168.1.200", tree.Nodes[0].Nodes[0].Text);
                Assert.Equal(new[] { "通道1", "通道2" }, tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "All", "Error", "Warning", "Network", "故障报告" },
                    Field<TabControl>(form, "tabLog").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Contains(MainForm.ListDAQCards, card => card.HostName == "192.168.1.200");
            }
            finally
            {
                // Runs even when an assertion fails, so the form and the listener are always
                // released.
                form.Dispose();
                relay.Stop();
            }
        }
    }
}
