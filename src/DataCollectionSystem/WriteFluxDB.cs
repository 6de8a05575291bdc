using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using CommonLib.Config;
using CommonLib.Http;
using CommonLib.LOG;

namespace DataCollectionSystem
{
    /// <summary>
    /// 写InfluxDB (1.x). Each Write method posts one point in line protocol to /write of the server
    /// given to Init; the measurement is named after the method and tagged with device and channel,
    /// and the server stamps the time. A write that fails or that the server rejects is logged at
    /// Network level and never thrown.
    /// </summary>
    public class WriteFluxDB
    {
        /// <summary>
        /// The FFT bins Write_spectrogram writes: 100 to 8000 in steps of 100. With 32000 samples
        /// at 32000 Hz a bin index is its frequency in Hz. DAQCard.FillDict fills the values.
        /// </summary>
        public Dictionary<int, float> dictFFT = Enumerable.Range(1, 80).ToDictionary(i => i * 100, i => 0f);

        // Writes run on the card's read thread, so an unreachable server must not hold it long.
        private WebClient client = new WebClient { Timeout = TimeSpan.FromSeconds(5) };
        private ConfigValue.InfluxDBServer server;

        /// <summary>
        /// Keeps the server and creates its database if it does not exist yet.
        /// </summary>
        public void Init(ConfigValue.InfluxDBServer server)
        {
            this.server = server;
            Post("query", "q=" + Uri.EscapeDataString("CREATE DATABASE \"" + server.DBName + "\""), string.Empty);
        }

        public void Write_features(bool anomaly, int anomalyInt, float dc, float PV, float RMS, string device, string channel)
        {
            Write(string.Format(CultureInfo.InvariantCulture, "features,device={0},channel={1} anomaly={2},anomalyInt={3}i,dc={4},PV={5},RMS={6}",
                device, channel, anomaly ? "true" : "false", anomalyInt, dc, PV, RMS));
        }

        public void spike_events(float RMS, string device, string channel)
        {
            Write(string.Format(CultureInfo.InvariantCulture, "spike_events,device={0},channel={1} RMS={2}", device, channel, RMS));
        }

        /// <summary>
        /// One field per dictFFT bin, named f and the bin index, e.g. f1000.
        /// </summary>
        public void Write_spectrogram(string device, string channel)
        {
            var fields = string.Join(",", dictFFT.Select(kv => "f" + kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture)));
            Write(string.Format("spectrogram,device={0},channel={1} {2}", device, channel, fields));
        }

        public void Wirte_waveform(string device, string channel, float amp)
        {
            Write(string.Format(CultureInfo.InvariantCulture, "waveform,device={0},channel={1} amp={2}", device, channel, amp));
        }

        private void Write(string line)
        {
            Post("write", "db=" + Uri.EscapeDataString(server.DBName), line);
        }

        private void Post(string path, string query, string body)
        {
            try
            {
                string uri = string.Format("{0}/{1}?u={2}&p={3}&{4}", server.URL.TrimEnd('/'), path,
                    Uri.EscapeDataString(server.User), Uri.EscapeDataString(server.Password), query);
                var response = client.PostAsync(uri, new StringContent(body)).Result;
                if (!response.IsSuccessStatusCode)
                    LogStorage.Logs.Add(LogLevel.Network, string.Format("InfluxDB {0} 失败: {1} {2}", path, (int)response.StatusCode, response.Content.ReadAsStringAsync().Result));
            }
            catch (Exception ex)
            {
                LogStorage.Logs.Add(LogLevel.Network, string.Format("InfluxDB {0} 失败: {1}", path, ex.GetBaseException().Message));
            }
        }
    }
}
