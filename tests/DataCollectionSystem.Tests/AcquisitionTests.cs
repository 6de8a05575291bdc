/*
 * These are end-to-end tests of a replayed acquisition card. Each one loads the monitored devices,
 * scans, sets thresholds and enables the card. It then waits for side effects: display queues,
 * FIFO and WAV files, or fault log entries. Finally it disables the card and waits for the replay
 * loop to log its end. The tests read shared statics in MainForm and LogStorage directly, so each
 * one clears the queues or notes a log position before it acts.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CommonLib.DAQ;
using CommonLib.LOG;
using DataCollectionSystem.CommonLib.Data;
using Newtonsoft.Json;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class AcquisitionTests
    {
        // GenFakeData logs its run time once its loop has ended, after its last block; mark is the
        // ElementCount before, the number of the next entry.
        internal static bool ReplayEndedSince(uint mark)
        {
            // Scans Trace entries from newest to oldest. Reaching an entry numbered below mark
            // means nothing logged since then matched.
            for (int i = LogStorage.Logs.Count(LogLevel.Trace) - 1; i >= 0; i--)
            {
                LogElement entry = LogStorage.Logs.Fetch((int)LogLevel.Trace, i);
                if (entry.Number < mark)
                    return false;
                if (entry.Message.StartsWith("消耗时间"))
                    return true;
            }
            return false;
        }

        // The replayed card as MainForm sets it up after the scan, run until done(), then disabled
        // until its replay has ended.
        private static void Replay(double[][] threshold, Func<bool> done)
        {
            MainForm.monitorDevices = JsonConvert.DeserializeObject<ListMonitorDevices>(File.ReadAllText("MonitorDevices.json"));
            DAQCard.ScanDevice();
            DAQCard card = DAQCard.GetCard("192.168.1.200");
            // Set through reflection by its spelled name. A mismatch makes GetProperty return null
            // and SetValue throw.
            typeof(DAQCard).GetProperty("Threashold").SetValue(card, threshold);
            // Taken before enabling, so an end-of-replay entry left by an earlier test is not
            // counted.
            uint mark = LogStorage.Logs.ElementCount;
            card.Enable = true;
            // The finally block disables the card even when the wait times out, so a failing test
            // does not leave it running.
            try { Assert.True(SpinWait.SpinUntil(done, 20000)); }
            finally { card.Enable = false; }
            // Waits for the replay loop to stop, so the next Replay starts from an idle card.
            Assert.True(SpinWait.SpinUntil(() => ReplayEndedSince(mark), 5000));
        }

        private static string[] FaultsSince(int first)
        {
            int count = LogStorage.Logs.Count(LogLevel.MOTOR_Error);
            // Gives the messages of the MOTOR_Error entries from index first onward.
            return Enumerable.Range(first, count - first).Select(i => LogStorage.Logs.Fetch((int)LogLevel.MOTOR_Error, i).Message).ToArray();
        }

        [Fact]
        public void ReplayedBlockGoesToFifoAndWavFilesAndTheSelectedChannelsDisplayQueuesUntilDisabled()
        {
            foreach (var dir in new[] { "FIFO_Data", "WAV_Data" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var config = MainForm.configValue;
            // The configuration is shared, so both periods are saved here and restored in finally.
            int save = config.SaveSampleTimeSecond, per = config.PerSampleTimeSecond;
            config.SaveSampleTimeSecond = config.PerSampleTimeSecond = 1;
            // Card index 0 and channel index 1 appear as card1 and line2 in the folder names
            // checked below.
            MainForm.SelectCardID = 0;
            MainForm.SelectCardChannel = 1;
            MainForm.drawLinedataQueue.Clear();
            MainForm.PowerQueues.ForEach(q => q.Clear());
            try
            {
                Replay(config.cardInfos[0].threashold,
                    () => MainForm.PowerQueues[5].Count > 0 && Directory.Exists("WAV_Data/card1/line2") && Directory.GetFiles("WAV_Data/card1/line2").Any());
            }
            finally { config.SaveSampleTimeSecond = save; config.PerSampleTimeSecond = per; }

            double[] signal = FakeData.LoadDataFromTxt(@"Datasrc\N_Metal_N_Resonance_N.csv");
            var shown = (DisplayPointArray)MainForm.drawLinedataQueue.Dequeue();
            // The waveform queue receives the replayed block unchanged.
            Assert.Equal(signal, shown.Line1Display);
            Assert.InRange(shown.Line1FFTDisplay[100], 23.5, 24.5);   // the 100 Hz tone of amplitude 3: 3 * 32000 / 2 / 2000
            Assert.All(MainForm.PowerQueues, q => Assert.NotEmpty((double[])q.Peek()));
            // Each channel has exactly one FIFO file, longer than one 256000-byte block because
            // the pcap headers add to it.
            Assert.All(new[] { 1, 2 }, line => Assert.True(new FileInfo(Directory.GetFiles($"FIFO_Data/card1/line{line}").Single()).Length > 256000));
            byte[] wav = File.ReadAllBytes(Directory.GetFiles("WAV_Data/card1/line2").First());
            // Byte 24 of a 44-byte WAV header holds the sample rate.
            Assert.Equal(32000, BitConverter.ToInt32(wav, 24));
            // The 16-bit samples follow the header; exact equality requires the signal to hold
            // whole numbers that fit in a short.
            Assert.Equal(signal, Enumerable.Range(0, 32000).Select(i => (double)BitConverter.ToInt16(wav, 44 + 2 * i)));
        }

        [Fact]
        public void ChannelWhoseAveragedBandPowerReachesItsThresholdIsReportedAsFaulty()
        {
            int first = LogStorage.Logs.Count(LogLevel.MOTOR_Error);
            // Each row is copied, so lowering one threshold leaves the shared configuration
            // untouched.
            double[][] threshold = MainForm.configValue.cardInfos[0].threashold.Select(row => (double[])row.Clone()).ToArray();
            threshold[0][0] = 50;   // the 1720 Hz band power of the signal is about 61

            // Waits for at least two new fault entries, giving the second channel a chance to
            // report too.
            Replay(threshold, () => FaultsSince(first).Length >= 2);

            string[] faults = FaultsSince(first);
            Assert.Contains("1#采集卡1通道出现故障!", faults);
            Assert.DoesNotContain("1#采集卡2通道出现故障!", faults);
        }
    }
}
