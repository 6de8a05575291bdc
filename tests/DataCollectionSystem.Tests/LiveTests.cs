/*
 * Drives the main window end to end against the relay board from StartTests.RelayBoard. It waits
 * for the device tree to list a card, selects channel 1, then connects, disconnects and re-records
 * through the menu handlers. Recorded adds up the sizes of every .cap file under FIFO_Data, so
 * progress is measured as growth of that total. Deleting the folder first makes that total start
 * at zero. The finally block disconnects and waits for the drawing thread before disposing the
 * form, so later tests do not inherit a running card or thread.
 */
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CommonLib.DAQ;
using CommonLib.LOG;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class LiveTests
    {
        /// <summary>
        /// Returns 0 while the folder is absent, instead of letting GetFiles throw.
        /// </summary>
        private static long Recorded()
        {
            return Directory.Exists("FIFO_Data") ? Directory.GetFiles("FIFO_Data", "*.cap", SearchOption.AllDirectories).Sum(f => new FileInfo(f).Length) : 0;
        }

        [Fact]
        public void SelectedChannelConnectDisconnectAndRecordAgain()
        {
            if (Directory.Exists("FIFO_Data")) Directory.Delete("FIFO_Data", true);
            TcpListener relay = StartTests.RelayBoard();
            var form = new MainForm();
            try
            {
                form.Show();
                TreeView tree = StartTests.Field<TreeView>(form, "treeDevices");
                Assert.True(StartTests.PumpUntil(() => tree.Nodes[0].Nodes[0].Text.EndsWith("-192.168.1.200"), 15000));
                // The second child of the first card node is channel 1, as the next two asserts
                // confirm through MainForm's static selection.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[1];
                Assert.Equal(MainForm.ListDAQCards[0].CardNO, MainForm.SelectCardID);
                Assert.Equal(1, MainForm.SelectCardChannel);

                StartTests.Menu(form, "联机CToolStripMenuItem_Click");
                Assert.True(StartTests.PumpUntil(() => Recorded() > 3 * 256000, 20000));
                Assert.True(MainForm.ListDAQCards[0].Enable);

                // Marks the log position so ReplayEndedSince only looks at entries written after
                // the disconnect.
                uint mark = LogStorage.Logs.ElementCount;
                StartTests.Menu(form, "断开DToolStripMenuItem_Click");
                Assert.False(MainForm.ListDAQCards[0].Enable);
                Assert.True(StartTests.PumpUntil(() => AcquisitionTests.ReplayEndedSince(mark), 5000));
                long stopped = Recorded();
                // Pumps messages for 500 ms with no condition, so any late write would show as a
                // change in size.
                StartTests.PumpUntil(() => false, 500);
                Assert.Equal(stopped, Recorded());

                StartTests.Menu(form, "重新记录测试数据ToolStripMenuItem1_Click");
                Assert.True(StartTests.PumpUntil(() => Recorded() > stopped + 3 * 256000, 20000));
                Assert.True(MainForm.ListDAQCards[0].Enable);
                Assert.Equal(4, Directory.GetFiles("FIFO_Data", "*.cap", SearchOption.AllDirectories).Length);
            }
            finally
            {
                StartTests.Menu(form, "断开DToolStripMenuItem_Click");
                // threadDraw is read by reflection, and a null field counts as finished.
                Thread draw = StartTests.Field<Thread>(form, "threadDraw");
                StartTests.PumpUntil(() => draw == null || !draw.IsAlive, 5000);
                form.Dispose();
                relay.Stop();
            }
        }
    }
}
