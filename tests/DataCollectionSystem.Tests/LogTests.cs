/*
 * Checks LogCollection, the ring buffer of log entries; LogView, the grid that shows it; and file
 * logging set up through CLog4NetParser. The ring tests use capacity 3, so four or five adds force
 * a wrap. ElementCount keeps counting every add, while Fetch sees only what the ring still holds.
 * The view test shows that a view keeps rows it has already shown after the ring drops them. It
 * also shows that a view appends only entries of its Level, with -1 taking every level.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonLib.LOG;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class LogTests
    {
        [Fact]
        public void LogViewShowsOnlyItsLevelAndKeepsUpAfterTheRingWraps()
        {
            var logs = new LogCollection(3);
            var errors = new LogView { Logs = logs, Level = (int)LogLevel.Error };
            var all = new LogView { Logs = logs, Level = -1 };
            logs.Add(LogLevel.Error, "e1");
            logs.Add(LogLevel.Trace, "t1");
            // Refreshing before the wrap is what lets e1 and t1 appear later: after the three
            // further adds the ring holds only e2, e3 and e4.
            errors.RefreshLogs();
            all.RefreshLogs();
            logs.Add(LogLevel.Error, "e2");
            logs.Add(LogLevel.Error, "e3");
            logs.Add(LogLevel.Error, "e4");
            errors.RefreshLogs();
            all.RefreshLogs();

            // Cell 1 of each grid row holds the message text.
            string[] Messages(LogView view) => view.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
            Assert.Equal(new[] { "e1", "e2", "e3", "e4" }, Messages(errors));
            Assert.Equal(new[] { "e1", "t1", "e2", "e3", "e4" }, Messages(all));
        }

        [Fact]
        public void RingKeepsTheNewestInOrderAndCountsPerLevel()
        {
            var logs = new LogCollection(3);
            foreach (var message in new[] { "a", "b", "c", "d" })
                logs.Add(LogLevel.Trace, message);
            logs.Add(LogLevel.Warning, "w");

            // Five adds into three slots leave c, d and w, and index 0 is the oldest entry still
            // kept.
            Assert.Equal(new[] { "c", "d", "w" }, Enumerable.Range(0, 3).Select(i => logs.Fetch(-1, i).Message));
            // Level -1 counts every kept entry.
            Assert.Equal(3, logs.Count((LogLevel)(-1)));
            Assert.Equal(3, logs.Count(LogLevel.Trace));
            Assert.Equal(1, logs.Count(LogLevel.Warning));
            Assert.Equal(0, logs.Count(LogLevel.Error));
            Assert.Equal(5u, logs.ElementCount);

            using (var writer = new StreamWriter(new MemoryStream()))
            {
                logs.WriteToStream(writer);
                writer.Flush();
                writer.BaseStream.Position = 0;
                var lines = new StreamReader(writer.BaseStream).ReadToEnd().Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
                // Compares only the first comma-separated field of each written line, one line per
                // kept entry.
                Assert.Equal(new[] { "3", "4", "2" }, lines.Select(l => l.Split(',')[0]));
                Assert.EndsWith(",w", lines[1].TrimEnd('\r'));
            }
        }

        [Fact]
        public void EntriesLandInTheLogFileThatGetFileNameNames()
        {
            CLog4NetParser.Setup("DataCollectionSystem");
            string file = CLog4NetParser.GetFileName();
            LogStorage.Logs.Add(LogLevel.Error, "日志文件测试");

            Assert.Contains("Log", file);
            string text;
            // FileShare.ReadWrite lets the file be read while the logger may still hold it open
            // for writing.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                text = new StreamReader(stream).ReadToEnd();
            Assert.Contains("[Error],", text);
            Assert.Contains("日志文件测试", text);
        }
    }
}
