/*
 * Tests the signal code: WaveFile writing and reading, FFTRingArray fault detection, AutoRange
 * input switching, and DataProcess features with its anomaly rule on their history. Tone builds
 * one second of a sine at 32000 samples per second. The DataProcess test feeds these tones to
 * checkError one block at a time. The other tests use tiny arrays whose sums can be traced by hand
 * at each step.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CommonLib.DataStruct;
using CommonLib.WavFile;
using DataCollectionSystem.CommonLib.Data;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class SignalTests
    {
        private static double[] Tone(double hz, double amplitude)
        {
            // 32000 samples at rate 32000, so hz whole cycles and k/32000 seconds per sample.
            return Enumerable.Range(0, 32000).Select(k => amplitude * Math.Sin(2 * Math.PI * hz * k / 32000)).ToArray();
        }

        [Fact]
        public void FillBufferWritesTheKeptPartOfABatchToAWavFileThatReadWavReadsBack()
        {
            var wav = new WaveFile(len: 1000, freq: 32000);
            wav.Init_Write_Stream(0, 0);
            // With 2 kept out of every 4, a file is written once 4 points have arrived, and it
            // holds only the first 2.
            wav.SetPointCnt(2, 4);   // keep 2 points of every batch of 4
            string path = wav.SaveFileName;
            File.Delete(path);
            Thread.Sleep(20);

            wav.FillBuffer(new double[] { 1, -2 });
            // Two points are half a batch, so nothing has been written yet.
            Assert.False(File.Exists(path));
            wav.FillBuffer(new double[] { 3, 4 });

            var back = new WaveFile(len: 1000);
            Assert.True(back.readWav(path));
            Assert.True(back.GetWavePoints(out double[,] points));
            Assert.Equal(new double[] { 1, -2 }, points.Cast<double>());
            // Offset 24 of a WAV header holds the sample rate.
            Assert.Equal(32000, BitConverter.ToInt32(File.ReadAllBytes(path), 24));

            // The next batch, a block (20 ms) later within the same second, goes to a file of its own.
            string next = wav.SaveFileName;
            wav.FillBuffer(new double[] { 5, 6 });
            wav.FillBuffer(new double[] { 7, 8 });
            Assert.True(back.readWav(next));
            Assert.True(back.GetWavePoints(out points));
            Assert.Equal(new double[] { 5, 6 }, points.Cast<double>());
        }

        [Fact]
        public void AStereoWavHeaderCountsBothChannelsInItsByteRateAndBlockAlign()
        {
            var wav = new WaveFile(len: 1000, freq: 32000);
            Assert.True(wav.SetWavePoints(new double[,] { { 1, 2 }, { 3, 4 } }));
            string path = Path.GetFullPath("stereo.wav");
            File.Delete(path);
            Assert.True(wav.writeWav(path));
            byte[] bytes = File.ReadAllBytes(path);
            // Offsets 22, 28 and 32 hold channel count, byte rate and block align: two 16-bit
            // channels give 4 bytes per frame and 32000·4 bytes per second, and two frames add 8
            // bytes to the 44-byte header.
            Assert.Equal(2, BitConverter.ToInt16(bytes, 22));
            Assert.Equal(32000 * 4, BitConverter.ToInt32(bytes, 28));
            Assert.Equal(4, BitConverter.ToInt16(bytes, 32));
            Assert.Equal(44 + 8, bytes.Length);
        }

        [Fact]
        public void FftRingArrayReportsAFaultOnlyWhenAFullRingsAverageReachesAThreshold()
        {
            var node = new double[16000];
            node[1720] = 3;                // band power: squares of bins 1709..1729
            node[3900] = Math.Sqrt(201);   // first RMS: bins 3799..3999 over 201
            // A ring of 2 averages each feature over the last two results, and Threshold gives one
            // limit per feature.
            var ring = new FFTRingArray(2) { Threshold = new double[] { 5, 1, 2, 1, 1, 1 } };
            int faults = 0;
            ring.ErrorNotify += (s, e) => { faults++; Assert.Equal("出现故障!", ((ErrorArgs)e).ErrorMessage); };

            // 3² = 9 is the band power, and √201² / 201 = 1 under the root gives a first RMS of 1.
            Assert.Equal(new double[] { 9, 0, 1, 0, 0, 0 }, ring.AddData(node).Select(v => Math.Round(v, 9)));
            ring.AddData(new double[16000]);   // averages 4.5 and 0.5
            ring.AddData(node);                // the oldest is dropped: the same averages
            Assert.Equal(0, faults);
            ring.AddData(node);                // averages 9 (>= 5) and 1 (< 2)
            Assert.Equal(1, faults);
        }

        [Fact]
        public void AutoRangeSwitchesOnlyOnAUniformRmsHistoryOfInput0()
        {
            double[] loud = new double[1005], quiet = new double[1000], other = new double[1000];
            AutoRange.GenArray(loud, 0.5, 2, 10);   // ten cycles of 100 samples; the last 5 stay 0
            Assert.Equal(1, loud[25], 9);
            Assert.Equal(new double[5], loud.Skip(1000));
            // RMS over all 1005 samples: 1000 samples of a unit-peak sine have a square sum of
            // 500, so the result is √(500/1005).
            Assert.Equal(Math.Sqrt(500.0 / 1005), AutoRange.GetRMS(loud), 9);
            AutoRange.GenArray(quiet, 0.001, 1, 10);   // RMS 0.0007, below the 0.01 threshold

            var range = new AutoRange(2);
            // Each step adds one array per input and then asks which input's array to output.
            Func<double[], double[]> step = input0 => { range.AddData(0, input0); range.AddData(1, other); return range.GetOutPutData(); };
            Assert.Same(other, step(loud));    // history not full: input 1, as at start
            // The history now holds two loud RMS values of input 0, both above the threshold, and
            // input 0 is output.
            Assert.Same(loud, step(loud));
            Assert.Same(quiet, step(quiet));   // mixed history keeps input 0
            Assert.Same(other, step(quiet));
        }

        [Fact]
        public void DataProcessFeaturesOfAToneAndTheThreeSigmaRuleOnTheirHistory()
        {
            var dp = new DataProcess();
            dp.checkError("1#机组", Tone(1000, 1), out bool anomaly, out int count);
            Assert.Equal(0.5, dp.Time1.Single(), 3);           // mean square of a unit sine
            Assert.InRange(dp.Time2.Single(), 6, 6.3);          // 2000 crossings in 32000 samples: 6.25 %
            Assert.InRange(dp.spectral1.Single(), 990, 1010);   // centroid at the tone

            // Alternating blocks: every feature varies, none by more than its standard deviation.
            for (int block = 1; block < 70; block++)
            {
                // Even blocks are 1000 Hz at 1 and odd blocks 1100 Hz at 1.1, so every feature
                // alternates and builds a spread.
                dp.checkError("1#机组", block % 2 == 0 ? Tone(1000, 1) : Tone(1100, 1.1), out anomaly, out count);
                Assert.False(anomaly);
            }
            // Mel1 holds 60 entries after 70 blocks, so older history is dropped.
            Assert.Equal(60, dp.Mel1.Length);

            // Amplitude 3 gives a mean square of 9/2 = 4.5, far above the history's 0.5 and 1.1²/2
            // = 0.605.
            dp.checkError("1#机组", Tone(1000, 3), out anomaly, out count);   // louder only: energy out
            Assert.True(anomaly);
            Assert.Equal(1, count);
            Assert.Equal(4.5, dp.Time1.Last(), 3);
        }
    }
}
