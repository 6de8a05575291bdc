/*
 * Checks MainForm's test-action menu handler. The test writes a synthetic tone WAV into the music
 * folder and runs the handler, then expects a second file that matches the source byte for byte.
 * It rewrites the source at a higher amplitude and runs the handler again. The copy must then stay
 * unchanged, and exactly one error entry naming the copy must be added to the shared LogStorage.
 */
using System;
using System.IO;
using CommonLib.LOG;
using Xunit;

namespace DataCollectionSystem.Tests
{
    public class TestActionTests
    {
        /// <summary>
        /// A 16-bit mono PCM WAV at 32000 Hz holding a 100 Hz tone of the given amplitude.
        /// </summary>
        private static void WriteTone(string file, short amplitude)
        {
            // 640 samples at 32000 Hz last 20 ms, which is exactly two cycles of 100 Hz.
            const int rate = 32000, count = 640;
            using (var writer = new BinaryWriter(File.Create(file)))
            {
                // The RIFF size is 36 header bytes plus the data, 36 + 1280 = 1316.
                writer.Write(new[] { 'R', 'I', 'F', 'F' }); writer.Write(36 + count * 2);
                writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' }); writer.Write(16);
                // Format 1 is PCM with one channel, and the byte rate is 32000 × 2 = 64000.
                writer.Write((short)1); writer.Write((short)1); writer.Write(rate); writer.Write(rate * 2);
                writer.Write((short)2); writer.Write((short)16);
                writer.Write(new[] { 'd', 'a', 't', 'a' }); writer.Write(count * 2);
                for (int i = 0; i < count; i++)
                    writer.Write((short)(amplitude * Math.Sin(2 * Math.PI * 100 * i / rate)));
            }
        }

        [Fact]
        public void TestActionCopiesTheWaveAndLeavesAnExistingCopyAlone()
        {
            // MONO_IOMAP=all maps C:\Users\Administrator\Music below the working folder.
            string music = Path.GetFullPath("C:/Users/Administrator/Music");
            Directory.CreateDirectory(music);
            string source = Path.Combine(music, "100Hz.wav"), copy = Path.Combine(music, "100Hz2.wav");
            // Removes any copy from an earlier run so the first call has to create it.
            File.Delete(copy);
            WriteTone(source, 10000);
            using (var form = new MainForm())
            {
                StartTests.Menu(form, "testActionToolStripMenuItem_Click");
                // Same rate and format, so the copy is byte for byte the source.
                Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(copy));
                byte[] first = File.ReadAllBytes(copy);

                // A louder tone makes the source differ, so any overwrite of the copy would be
                // detected.
                WriteTone(source, 20000);
                // The log is shared and static, so the count is taken just before the call that is
                // checked.
                int errors = LogStorage.Logs.Count(LogLevel.Error);
                StartTests.Menu(form, "testActionToolStripMenuItem_Click");

                Assert.Equal(first, File.ReadAllBytes(copy));
                Assert.Equal(errors + 1, LogStorage.Logs.Count(LogLevel.Error));
                Assert.Contains("100Hz2.wav", LogStorage.Logs.Fetch((int)LogLevel.Error, errors).Message);
            }
        }
    }
}
