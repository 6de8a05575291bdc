/*
 * UI tests for the recorded-history viewer and the batch-export dialog. Each test records
 * synthetic one-second blocks through FIFO_IO_FILE, renames the files after start times, and
 * drives the forms by finding controls by name and clicking buttons. It then polls with
 * StartTests.PumpUntil for the CSV under excelExport and compares its rows with the recorded
 * samples. The constructor and Dispose both clear the card and export folders.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonLib.IO.File;
using Xunit;
using ZedGraph;

namespace DataCollectionSystem.Tests
{
    public class HistoryExportTests : IDisposable
    {
        // Board index 7 records under FIFO_Data\card8\line1, which no other test uses.
        static readonly string CardDir = Path.Combine(Environment.CurrentDirectory, "FIFO_Data", "card8");
        static readonly string LineDir = Path.Combine(CardDir, "line1");
        static readonly string ExportDir = Path.Combine(Environment.CurrentDirectory, "excelExport");
        static readonly DateTime T0 = new DateTime(2024, 5, 6, 10, 20, 30);

        public HistoryExportTests()
        {
            // Clearing here too removes whatever an aborted earlier run left behind.
            Dispose();
        }

        public void Dispose()
        {
            if (Directory.Exists(CardDir))
                Directory.Delete(CardDir, true);
            if (Directory.Exists(ExportDir))
                Directory.Delete(ExportDir, true);
        }

        /// <summary>
        /// The yyyy-MM-dd-HHmmss stem makes name order match time order.
        /// </summary>
        static string Name(DateTime start) => "FIFO" + start.ToString("yyyy-MM-dd-HHmmss");

        /// <summary>
        /// Records one 32000-sample block per second through FIFO_IO_FILE, as a card does, and
        /// gives the file the name of the given start time.
        /// </summary>
        static double[] Record(DateTime start, int seconds, double level)
        {
            double[] samples = new double[seconds * 32000];
            for (int i = 0; i < samples.Length; i++)
                samples[i] = level + 3 * Math.Sin(i * 0.002);
            var writer = new FIFO_IO_FILE();
            writer.Init_Write_Stream(7, 0);
            for (int s = 0; s < seconds; s++)
            {
                byte[] block = new byte[256000];
                // The offset is in bytes: second s starts at sample s * 32000, which is byte s *
                // 256000.
                Buffer.BlockCopy(samples, s * 256000, block, 0, block.Length);
                writer.Write_FIFO_Data(block);
            }
            writer.CloseFile();
            // The viewer reads the start time from this name; LineDir exists once the writer has
            // recorded there.
            File.Move(Path.GetFullPath(writer.SaveFileName), Path.Combine(LineDir, Name(start) + ".cap"));
            return samples;
        }

        /// <summary>
        /// Searches all nested controls; a missing name throws because the result array is empty.
        /// </summary>
        static T Find<T>(Control form, string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        /// <summary>
        /// The rows of the single CSV under excelExport once the export has closed it.
        /// </summary>
        static string[] ExportedRows(int samples)
        {
            // Declared outside the lambda so the failure message can report the last row count.
            string[] rows = new string[0];
            Assert.True(StartTests.PumpUntil(() =>
            {
                string[] files = Directory.Exists(ExportDir) ? Directory.GetFiles(ExportDir, "*.csv") : new string[0];
                // Waits until exactly one CSV exists, so a second file fails the wait.
                if (files.Length != 1)
                    return false;
                try
                {
                    // Shared with no one, the file opens only once the writer has closed it.
                    using (var fs = new FileStream(files[0], FileMode.Open, FileAccess.Read, FileShare.None))
                        rows = new StreamReader(fs).ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
                catch (IOException)
                {
                    // The file is still locked by the writer, so the next poll tries again.
                    return false;
                }
                // One header row plus one row per sample.
                return rows.Length == samples + 1;
            }, 120000), $"{rows.Length} rows exported");
            return rows;
        }

        static void AssertRows(string[] rows, IEnumerable<double> expected)
        {
            // The header ends with a comma; TrimEnd drops the CR, because the text was split on LF
            // only.
            Assert.Equal("ID,PointValue,", rows[0].TrimEnd('\r'));
            int id = 1;
            foreach (double value in expected)
            {
                string[] cells = rows[id].Split(',');
                // IDs start at 1 and run across every exported row.
                Assert.Equal(id.ToString(), cells[0]);
                // The values pass through text, so they are compared to within 1e-12.
                Assert.Equal(value, double.Parse(cells[1], CultureInfo.InvariantCulture), 1e-12);
                id++;
            }
        }

        static TreeNode FileNode(NewShow_FIFO_Line_Form form, DateTime start)
        {
            // The card8 node's first child is its line folder, whose children are the files by
            // name.
            TreeNode line = Find<TreeView>(form, "treeView1").Nodes.Cast<TreeNode>().Single(n => n.Text == "card8").Nodes[0];
            return line.Nodes.Cast<TreeNode>().Single(n => n.Text == Name(start));
        }

        [Fact]
        public void ExportWritesTheChosenSecondsOfARecording()
        {
            // Files one minute before and after bracket the one under test.
            double[] recorded = Record(T0, 3, 0);
            Record(T0.AddMinutes(1), 1, 1);
            Record(T0.AddMinutes(-1), 1, 2);
            using (var form = new NewShow_FIFO_Line_Form())
            {
                form.Show();
                TreeNode node = FileNode(form, T0);
                // The files are listed by name, that is by their start time.
                Assert.Equal(new[] { Name(T0.AddMinutes(-1)), Name(T0), Name(T0.AddMinutes(1)) },
                    node.Parent.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Selecting the file fills 10:20:30 to 10:20:31; the user moves on one second.
                Find<TreeView>(form, "treeView1").SelectedNode = node;
                var start = Find<NumericUpDown>(form, "numericUpDownSecondStart");
                var end = Find<NumericUpDown>(form, "numericUpDownSecondEnd");
                Assert.Equal(new[] { 10m, 20m, 30m, 31m },
                    new[] { Find<NumericUpDown>(form, "numericUpDownHourStart").Value, Find<NumericUpDown>(form, "numericUpDownMinutsStart").Value, start.Value, end.Value });
                start.Value = 31;
                end.Value = 32;
                Find<Button>(form, "BtnExport").PerformClick();

                // Second 31 is the file's second block, samples 32000 to 63999.
                AssertRows(ExportedRows(32000), recorded.Skip(32000).Take(32000));

                // A range of no seconds exports no rows.
                Directory.Delete(ExportDir, true);
                end.Value = 31;
                Find<Button>(form, "BtnExport").PerformClick();
                // Zero samples leaves only the header row.
                ExportedRows(0);
            }
        }

        [Fact]
        public void ViewDrawsTheRecordingAlsoAfterAnExportPastItsEnd()
        {
            double[] recorded = Record(T0, 2, 0);
            using (var form = new NewShow_FIFO_Line_Form())
            {
                form.Show();
                Find<TreeView>(form, "treeView1").SelectedNode = FileNode(form, T0);
                // Five seconds asked of a two-second file: the export stops at the file's end.
                Find<NumericUpDown>(form, "numericUpDownSecondEnd").Value = 35;
                Find<Button>(form, "BtnExport").PerformClick();
                // Only the file's 64000 samples are exported, even though more seconds were asked
                // for.
                AssertRows(ExportedRows(64000), recorded);

                // 查看波形 plots every 100th sample of the file.
                Find<Button>(form, "button1").PerformClick();
                IPointList points = Find<ZedGraphControl>(form, "zedGraphControl1").GraphPane.CurveList[0].Points;
                // 64000 samples taken every 100th gives 640 points.
                Assert.True(StartTests.PumpUntil(() => points.Count == 640, 120000), $"{points.Count} points drawn");
                // Pauses, then checks again that no later redraw has changed the count.
                Thread.Sleep(300);
                Assert.Equal(640, points.Count);
                // Point k is sample k * 100 of the file.
                for (int k = 0; k < 640; k++)
                    Assert.Equal(recorded[k * 100], points[k].Y);
            }
        }

        [Fact]
        public void BatchExportAppendsTheChosenFilesUnderOneRunningId()
        {
            // Levels 0, 10 and 20 make each file's rows distinct.
            double[] first = Record(T0, 1, 0);
            double[] second = Record(T0.AddMinutes(1), 2, 10);
            Record(T0.AddMinutes(2), 1, 20);
            // A copy whose name does not end in a number is listed but left out of the range.
            File.Copy(Path.Combine(LineDir, Name(T0) + ".cap"), Path.Combine(LineDir, Name(T0) + "-copy.cap"));
            // The range starts at the first recording.
            using (var dialog = new DlgBatchExportForm { StartFileName = Name(T0) })
            {
                // Set as BtnBatchExport_Click sets it.
                typeof(DlgBatchExportForm).GetProperty("FileDirectory").SetValue(dialog, LineDir);
                dialog.Show();
                // Ending at the second recording leaves the third out.
                Find<ComboBox>(dialog, "cmbEndFile").SelectedItem = Name(T0.AddMinutes(1));
                Find<Button>(dialog, "BtnOK").PerformClick();
                // The export is run straight from the dialog's chosen files, without the viewer
                // form.
                NewShow_FIFO_Line_Form.BatchExportDataToExcel(dialog.fileinfos);
            }
            // IDs run on from the first file into the second: 32000 + 64000 rows.
            AssertRows(ExportedRows(96000), first.Concat(second));
        }

        [Fact]
        public void XlsExportCreatesTheExportFolder()
        {
            // The constructor removed excelExport, so this write must create it; the file name
            // ends in _7.
            ExcelHelper.SaveDataTableToExcel2(new[] { 1.5, 2.5 }, null, T0, 7);
            string[] rows = File.ReadAllLines(Directory.GetFiles(ExportDir, "*_7.xls").Single());
            // The .xls is tab-separated text; its fourth line holds the index 1, T0's text, the
            // value 2.5 and an empty cell.
            Assert.Equal(new[] { "1", T0.ToString(), "2.5", "" }, rows[3].Split('\t'));
        }

        [Fact]
        public void BatchExportOpensAgainAfterACancel()
        {
            Record(T0, 1, 0);
            using (var form = new NewShow_FIFO_Line_Form())
            using (var cancel = new System.Windows.Forms.Timer { Interval = 100 })
            {
                form.Show();
                Find<TreeView>(form, "treeView1").SelectedNode = FileNode(form, T0);
                cancel.Tick += (s, e) => Application.OpenForms.OfType<DlgBatchExportForm>().ToList().ForEach(d => Find<Button>(d, "BtnCancel").PerformClick());
                cancel.Start();
                Find<Button>(form, "BtnBatchExport").PerformClick();
                // The button is enabled again once the cancelled dialog has closed.
                Assert.True(Find<Button>(form, "BtnBatchExport").Enabled);
            }
        }
    }
}
