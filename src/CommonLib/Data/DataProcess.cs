using CommonLib.DAQ;
using System;
using System.Collections.Generic;
using System.Linq;
using NWaves.FeatureExtractors;
using NWaves.FeatureExtractors.Multi;
using NWaves.FeatureExtractors.Options;
using NWaves.Windows;

namespace DataCollectionSystem.CommonLib.Data
{
    /// <summary>
    /// 多源融合特征值 of one output channel. Each block of 32000 samples (one second) gives one value
    /// of six features, computed with NWaves and averaged over the block's frames; each array holds
    /// that feature's last HistoryLength values, oldest first.
    /// </summary>
    public class DataProcess
    {
        private const int SamplingRate = VK70xNMC.SAMPLING_RATE;
        private const int HistoryLength = 60;
        // The anomaly rule needs this many earlier blocks before it judges one.
        private const int MinHistory = 10;

        public double[] Mel1, Mel2, Time1, Time2, spectral1, spectral2;

        private readonly List<double>[] histories = Enumerable.Range(0, 6).Select(i => new List<double>()).ToArray();

        private readonly MfccExtractor mfcc = new MfccExtractor(new MfccOptions { SamplingRate = SamplingRate, FeatureCount = 3 });
        private readonly TimeDomainFeaturesExtractor timeFeatures = new TimeDomainFeaturesExtractor(new MultiFeatureOptions { SamplingRate = SamplingRate, FeatureList = "energy, zcr" });
        private readonly SpectralFeaturesExtractor spectralFeatures = new SpectralFeaturesExtractor(new MultiFeatureOptions { SamplingRate = SamplingRate, FeatureList = "centroid, entropy", Window = WindowType.Hann });

        /// <summary>
        /// 光谱异常检测: a feature is out when its value lies more than three standard deviations from
        /// the mean of its history. count is the number of features out, anomaly whether any is.
        /// </summary>
        public void checkError(string MonitorKind, double[] voltages, out bool anomaly, out int count)
        {
            float[] samples = voltages.Select(v => (float)v).ToArray();
            var mel = mfcc.ComputeFrom(samples);
            var time = timeFeatures.ComputeFrom(samples);
            var spectral = spectralFeatures.ComputeFrom(samples);
            double[] values =
            {
                mel.Average(v => v[1]), mel.Average(v => v[2]),
                time.Average(v => v[0]), time.Average(v => v[1]) * 100,
                spectral.Average(v => v[0]), spectral.Average(v => v[1])
            };

            count = 0;
            for (int i = 0; i < values.Length; i++)
            {
                var history = histories[i];
                if (history.Count >= MinHistory)
                {
                    double mean = history.Average();
                    double sd = Math.Sqrt(history.Average(v => (v - mean) * (v - mean)));
                    if (Math.Abs(values[i] - mean) > 3 * sd) count++;
                }
                history.Add(values[i]);
                if (history.Count > HistoryLength) history.RemoveAt(0);
            }
            anomaly = count > 0;

            // New arrays each block, since the display queues keep the ones handed out before.
            Mel1 = histories[0].ToArray();
            Mel2 = histories[1].ToArray();
            Time1 = histories[2].ToArray();
            Time2 = histories[3].ToArray();
            spectral1 = histories[4].ToArray();
            spectral2 = histories[5].ToArray();
        }
    }
}
