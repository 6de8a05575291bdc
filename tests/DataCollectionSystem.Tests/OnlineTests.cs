/*
 * Exercises the live path from a scanned card to FIFO files, WAV files and a local InfluxDB
 * server, and the logging of failed InfluxDB writes. Influx posts statements such as DROP
 * DATABASE. Select returns the first row of a query, so polling can treat null as not yet written.
 * The online test swaps static settings of MainForm and DAQCard for its run and restores them in
 * finally, so other tests see the offline configuration again.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using CommonLib.Config;
using CommonLib.DAQ;
using CommonLib.LOG;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class OnlineTests
    {
        /// <summary>
        /// One shared client serves every request of the class.
        /// </summary>
        private static readonly HttpClient http = new HttpClient();

        private static void Influx(string q)
        {
            // .Result blocks the test thread, and EnsureSuccessStatusCode turns an HTTP error
            // status into an exception.
            http.PostAsync("http://127.0.0.1:8086/query?q=" + Uri.EscapeDataString(q), null).Result.EnsureSuccessStatusCode();
        }

        // The first row of a SELECT: [time, value, ...], or null while there is none.
        private static JToken Select(string db, string q)
        {
            string json = http.GetStringAsync("http://127.0.0.1:8086/query?db=" + db + "&q=" + Uri.EscapeDataString(q)).Result;
            // The series key is absent until the query matches points, so the indexer gives null
            // and ?[0] passes it on instead of throwing.
            return JObject.Parse(json)["results"][0]["series"]?[0]["values"][0];
        }

        private static string LastNetworkLog()
        {
            // Network entries are indexed per level, so Count−1 is the newest one still held.
            return LogStorage.Logs.Fetch((int)LogLevel.Network, LogStorage.Logs.Count(LogLevel.Network) - 1).Message;
        }

        // P11: a scanned online card streams the stand-in's tones (1000 Hz on channel 0, 2000 Hz on
        // channel 1, both 0.05 peak) into FIFO and WAV files and into InfluxDB.
        [Fact]
        public void OnlineCardWritesFilesAndInfluxDB()
        {
            var cfg = MainForm.configValue;
            var server = cfg.InflexDBServers;
            string db = server.DBName;
            int per = cfg.PerSampleTimeSecond, save = cfg.SaveSampleTimeSecond;
            server.DBName = "dcs_online_test";
            cfg.PerSampleTimeSecond = cfg.SaveSampleTimeSecond = 2;   // a WAV file every 2 s, not 60 s
            // Dropping the database first means every row found later was written by this run.
            Influx("DROP DATABASE dcs_online_test");
            MainForm.fluxDB.Init(server);
            MainForm.monitorDevices = JsonConvert.DeserializeObject<ListMonitorDevices>(File.ReadAllText("MonitorDevices.json"));
            DAQCard.bOffline = false;
            try
            {
                Assert.Equal(0, DAQCard.ScanDevice());
                DAQCard card = DAQCard.GetCard("127.0.0.1");
                // As MainForm.LoadDeviceConfig does; the setter is internal.
                typeof(DAQCard).GetProperty("Threashold").SetValue(card, cfg.cardInfos[0].threashold);
                card.Enable = true;
                string fifo = card.ListFIFOFile[0].SaveFileName;
                string wavDir = Path.GetDirectoryName(card.ListWavFile[0].SaveFileName);
                int wavs = Directory.GetFiles(wavDir, "*.wav").Length;
                string featureQuery = "SELECT mean(RMS), max(PV) FROM features WHERE device='127.0.0.1' AND channel='0'";
                string waveformQuery = "SELECT mean(amp) FROM waveform WHERE device='127.0.0.1' AND channel='1'";
                string spectrumQuery = "SELECT last(f1000), last(f2000) FROM spectrogram WHERE device='127.0.0.1' AND channel='{0}'";
                // Polls for up to 30 s until the FIFO file passes 3 × 256000 bytes, at least two
                // new WAV files exist and all four queries return a row.
                Assert.True(SpinWait.SpinUntil(() => new FileInfo(fifo).Length > 3 * 256000
                    && Directory.GetFiles(wavDir, "*.wav").Length >= wavs + 2
                    && new[] { featureQuery, waveformQuery, string.Format(spectrumQuery, 0), string.Format(spectrumQuery, 1) }.All(q => Select(server.DBName, q) != null), 30000));

                var features = Select(server.DBName, featureQuery);
                // Index 0 of a row is the time, so features[1] is the mean RMS and features[2] the
                // max PV; a 0.05 peak sine has RMS 0.05/√2 ≈ 0.0354, inside 0.034..0.037.
                Assert.InRange((double)features[1], 0.034, 0.037);
                Assert.InRange((double)features[2], 0.049, 0.051);
                Assert.InRange((double)Select(server.DBName, waveformQuery)[1], 0.034, 0.037);
                var ch0 = Select(server.DBName, string.Format(spectrumQuery, 0));
                var ch1 = Select(server.DBName, string.Format(spectrumQuery, 1));
                // Channel 0's 1000 Hz bin must exceed its 2000 Hz bin a hundredfold, and channel 1
                // the reverse, which shows each channel's spectrum is stored under its own tag.
                Assert.True((double)ch0[1] > 100 * (double)ch0[2]);
                Assert.True((double)ch1[2] > 100 * (double)ch1[1]);
            }
            finally
            {
                DAQCard.CloseAllDevices();
                DAQCard.bOffline = true;
                server.DBName = db;
                cfg.PerSampleTimeSecond = per;
                cfg.SaveSampleTimeSecond = save;
            }
        }

        // L12: a write that cannot reach the server, or that the server rejects, is logged and not
        // thrown.
        [Fact]
        public void FailedWritesAreLogged()
        {
            // Binding to port 0 and then stopping yields a free port that nothing listens on, so
            // the first write cannot connect.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var flux = new WriteFluxDB();
            int logged = LogStorage.Logs.Count(LogLevel.Network);

            flux.Init(new ConfigValue.InfluxDBServer { URL = "http://127.0.0.1:" + port, DBName = "dcs_l12" });
            flux.Wirte_waveform("127.0.0.1", "0", 1f);
            // The unreachable write adds two Network entries, the last of them naming the failed
            // write.
            Assert.Equal(logged + 2, LogStorage.Logs.Count(LogLevel.Network));
            Assert.Contains("InfluxDB write 失败", LastNetworkLog());

            // With no URL set, the write reaches the running server; once its database is dropped
            // the server answers 404, and that status is logged.
            flux.Init(new ConfigValue.InfluxDBServer { DBName = "dcs_l12" });
            Influx("DROP DATABASE dcs_l12");
            flux.Wirte_waveform("127.0.0.1", "0", 1f);
            Assert.Contains("InfluxDB write 失败: 404", LastNetworkLog());
        }
    }
}
