using System.Collections.Generic;
using CommonLib.Config;

namespace DataCollectionSystem
{
    public class WriteFluxDB
    {
        public Dictionary<int, float> dictFFT = new Dictionary<int, float>();
        public void Init(ConfigValue.InflexDBServer server) { }
        public void Write_features(bool anomaly, int anomalyInt, float dc, float PV, float RMS, string device, string channel) { }
        public void spike_events(float RMS, string device, string channel) { }
        public void Write_spectrogram(string device, string channel) { }
        public void Wirte_waveform(string device, string channel, float amp) { }
    }
}
